/*
 * Checks that a table grows its cell array as cells are requested and makes room for colspans. It
 * also checks that the document index nests entries by level in its XML and marks final entries,
 * and that the default index styles hold six entries with per-level settings.
 */
using System.Xml;
using SyneTia.Core;
using Xunit;

namespace Sytaria.Tests.Core
{
    public class TableTests
    {
        [Fact]
        public void AGrowableTableCoversItsCellsAndColspans()
        {
            SDBTable table = new SDBTable();
            // Before any cell is requested there is no array at all.
            Assert.Null(table.Cells);
            table.Cell(0, 0).Text = "Age";
            SDBCell wide = table.Cell(0, 1);
            wide.Text = "Total";
            wide.Colspan = 3;
            table.Cell(2, 0).Text = "18-25";
            SDBCell[,] cells = table.Cells;
            // Rows 0 to 2 give 3 rows. The cell at column 1 with colspan 3 reaches column 3, so
            // there are 4 columns, even though the colspan was set after Cell returned.
            Assert.Equal(3, cells.GetLength(0));
            Assert.Equal(4, cells.GetLength(1));
            Assert.Equal("Total", cells[0, 1].Text);
            Assert.Equal("18-25", cells[2, 0].Text);
            // Cell hands back the same object that the array holds, so edits made through it are
            // kept.
            Assert.Same(table.Cell(2, 0), cells[2, 0]);
            // Cell (1, 3) was never requested yet exists, so every slot of the grown array is
            // filled.
            Assert.NotNull(cells[1, 3]);
        }

        [Fact]
        public void TheIndexNestsEntriesByLevelAndMarksTheFinalOnes()
        {
            SDBDocumentIndex index = new SDBDocumentIndex(null);
            // The level argument places each entry under the last entry of the level above: Table
            // 1 under Folder A, and both folders under Study.
            index.Add(0, "Study", 1);
            index.Add(1, "Folder A", 1);
            index.Add(2, "Table 1", 2, new[] { "n=10" });
            index.Add(1, "Folder B", 3);
            XmlDocument doc = index.ToXmlDocument();
            XmlElement root = doc.DocumentElement;
            Assert.Equal("False", root.GetAttribute("final"));
            Assert.Equal(2, root.SelectNodes("IndexEntry").Count);
            XmlElement table = (XmlElement)root.SelectSingleNode("IndexEntry/IndexEntry");
            Assert.Equal("Table 1", table["Title"].InnerText);
            Assert.Equal("2", table.GetAttribute("page"));
            Assert.Equal("n=10", table.SelectSingleNode("Values/Value").InnerText);
            // Folder B, added last with nothing under it, is final; the root, which has entries
            // under it, is not.
            Assert.Equal("True", ((XmlElement)root.SelectNodes("IndexEntry")[1]).GetAttribute("final"));
        }

        [Fact]
        public void TheIndexStartsFromOneDefaultStylePerLevel()
        {
            SDBIndexStylesData styles = new SDBIndexStylesData();
            // Style 0 is expected bold, and style 2 has an indent of 2.
            styles.InitFromDefault();
            Assert.Equal(6, styles.Count);
            Assert.True(((Sytaria.SDBGraphics.SDBTextWithStyle)styles[0]).fontData.bold);
            Assert.Equal(2, ((Sytaria.SDBGraphics.SDBTextWithStyle)styles[2]).indent);
        }
    }
}
