/*
 * Checks that font, colour and line settings written to XML load back with the same values. It
 * also checks that a font loaded from an element with no values gets size 8 and family Arial.
 * Finally, it checks that a rollback after nested transactions returns to the values held at the
 * first StartTransaction. Every round trip goes through Save, whose returned node is handed to the
 * matching Load.
 */
using System.IO;
using System.Xml;
using Sytaria.SDBGraphics;
using Xunit;

namespace Sytaria.Tests.Core
{
    // Fonts, colours and lines are saved as attributes of a style element and loaded back.
    public class GraphicsDataTests
    {
        /// <summary>
        /// Wraps whatever the callback writes in a root Style element and parses the text back into
        /// a node. The writer must be disposed at the end of the using block before the text is
        /// read, because XmlWriter holds output in a buffer until it is flushed or closed. The
        /// Style element itself is returned.
        /// </summary>
        static XmlNode Save(System.Action<XmlWriter> write)
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("Style");
                write(writer);
                writer.WriteEndElement();
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text.ToString());
            return doc.DocumentElement;
        }

        [Fact]
        public void FontColourAndLineSurviveSaveAndLoad()
        {
            SDBFontData font = new SDBFontData();
            font.bold = true;
            font.family = "Courier New";
            font.size = 12;
            font.color.R = 200;
            SDBFontData fontBack = new SDBFontData();
            fontBack.Load(Save(w => font.ToXML(w)));
            Assert.True(fontBack.bold);
            // Italic was never set, so false here comes from the default surviving the round trip.
            Assert.False(fontBack.italic);
            Assert.Equal("Courier New", fontBack.family);
            Assert.Equal(12, fontBack.size);
            Assert.Equal(200, fontBack.color.R);

            SDBColorData back = new SDBColorData(1, 2, 3);
            SDBColorData backRead = new SDBColorData();
            // The colour is written and read under the same name, Back; the loader is given that
            // name to find its values.
            backRead.Load(Save(w => back.ToXML(w, "Back")), "Back");
            Assert.Equal("1,2,3", backRead.R + "," + backRead.G + "," + backRead.B);

            SDBLineData line = new SDBLineData("Border");
            line.width = 3;
            line.color.B = 90;
            SDBLineData lineBack = new SDBLineData("Border");
            // FirstChild: the line's output is read from the first node under Style rather than
            // from Style itself.
            lineBack.Load(Save(w => line.ToXML(w)).FirstChild);
            Assert.Equal(3, lineBack.width);
            Assert.Equal(90, lineBack.color.B);
        }

        [Fact]
        public void AFontWithNoSizeOrFamilyLoadsTheDefaults()
        {
            SDBFontData font = new SDBFontData();
            // The empty callback leaves a bare Style element with no attributes, so every value
            // falls back.
            font.Load(Save(w => { }));
            Assert.Equal(8, font.size);
            Assert.Equal("Arial", font.family);
        }

        [Fact]
        public void RollbackRestoresTheStateAtTheOutermostStart()
        {
            SDBFontData font = new SDBFontData();
            font.size = 10;
            font.StartTransaction();
            font.size = 14;
            font.color.G = 50;
            font.StartTransaction();
            font.size = 20;
            // Two starts, then one rollback: size 10 and green 0 are the values from the first
            // start, not size 14 from the second.
            font.Rollback();
            Assert.Equal(10, font.size);
            Assert.Equal(0, font.color.G);

            SDBLineData line = new SDBLineData("L");
            line.StartTransaction();
            line.width = 4;
            line.Commit();
            // After Commit, this Rollback must leave the committed width of 4 in place.
            line.Rollback();
            Assert.Equal(4, line.width);
        }
    }
}
