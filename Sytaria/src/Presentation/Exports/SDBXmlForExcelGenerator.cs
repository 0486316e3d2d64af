/*
 * Writes tables as SpreadsheetML workbooks, one file per table. Export builds each table's logical
 * pages, then writes one Styles section through WriteStyles and one worksheet for each page that
 * has content. A worksheet holds column definitions and title rows from WriteVHeader, then rows
 * per horizontal header cell from WriteHHeader and DrawLineContent. The style pass and the sheet
 * pass both call SetPage and BuildSpans on the shared table, so Export sets the current page again
 * before writing each sheet.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Presentation;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Presentation.Exports
{
    /// <summary>
    /// Keeps no fields of its own; all state lives in the writer and the table settings passed to
    /// each call.
    /// </summary>
    public class SDBXmlForExcelGenerator
    {

        #region Constructors

        public SDBXmlForExcelGenerator()
        {
        }

        #endregion

        #region Workbook

        /// <summary>
        /// Leaves the Workbook element open. EndWorkBook must close it after the styles and all
        /// sheets have been written inside it.
        /// </summary>
        private void StartWorkBook(XmlWriter writer)
        {
            writer.WriteStartDocument();
            // <workbook>
            writer.WriteStartElement("Workbook");
            // The ss prefix declared here is the one used later by attributes such as ss:Name,
            // ss:MergeAcross and ss:Type.
            writer.WriteAttributeString("xmlns", "urn:schemas-microsoft-com:office:spreadsheet");
            writer.WriteAttributeString("xmlns:o", "urn:schemas-microsoft-com:office:office");
            writer.WriteAttributeString("xmlns:x", "urn:schemas-microsoft-com:office:excel");
            writer.WriteAttributeString("xmlns:ss", "urn:schemas-microsoft-com:office:spreadsheet");
            writer.WriteAttributeString("xmlns:html", "http://www.w3.org/TR/REC-html40");
        }

        private void EndWorkBook(XmlWriter writer)
        {
            // </workbook>
            writer.WriteEndElement();
            // WriteEndDocument also closes any element still left open, so the document ends
            // well-formed even if a sheet was left unbalanced.
            writer.WriteEndDocument();
        }

        private void StartSheet(XmlWriter writer, SDBPrinterPage page)
        {
            // <worksheet>
            writer.WriteStartElement("Worksheet");
            // Example: pageIndex 0, vPart.index 1 and hPart.index 0 give "P1-V2-H1~" followed by
            // the page object's hash code, so pages that share the same indices still get
            // differing names unless their hash codes match.
            writer.WriteAttributeString("ss:Name", "P" + (page.pageIndex + 1).ToString() + "-V" + (page.vPart.index + 1).ToString() + "-H" + (page.hPart.index + 1).ToString() + "~" + page.GetHashCode().ToString());
            // <table>
            writer.WriteStartElement("Table");
        }

        /// <summary>
        /// Closes the Table opened by StartSheet, adds an empty WorksheetOptions element, then
        /// closes the Worksheet, so it must follow exactly one StartSheet.
        /// </summary>
        private void EndSheet(XmlWriter writer)
        {
            // </Table>
            writer.WriteEndElement();
            // <WorksheetOptions>
            writer.WriteStartElement("WorksheetOptions");
            writer.WriteAttributeString("xmlns", @"urn:schemas-microsoft-com:office:excel");
            // </WorksheetOptions>
            writer.WriteEndElement();
            // </worksheet>
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one file per table. The first keeps the given name and later ones add "~1", "~2"
        /// and so on before the extension. Files are written in the folder of fileName, or
        /// relative to the current directory when it has none. An exception is logged, not rethrown, and
        /// it stops all remaining tables.
        /// </summary>
        public void Export(ArrayList tables, string fileName)
        {
            // Declared outside the try so the finally block can close a file left open when an
            // exception stops the loop.
            XmlTextWriter writer = null;
            try
            {
                int index = 0;
                // GetDirectoryName returns null for a root path, and the ?? "" keeps Path.Combine
                // from failing then. Example: "out\t.xml" gives name "out\t" and ext ".xml", so
                // the second table goes to "out\t~1.xml".
                string name = Path.Combine(Path.GetDirectoryName(fileName) ?? "", Path.GetFileNameWithoutExtension(fileName));
                string ext = Path.GetExtension(fileName);
                foreach (SDBTableSettings table in tables)
                {
                    // UnicodeEncoding writes UTF-16 text, and the XML declaration states that
                    // encoding.
                    writer = new XmlTextWriter(name + (index > 0 ? "~" + index.ToString() : "") + ext, new UnicodeEncoding());
                    writer.Formatting = Formatting.Indented;
                    // Logical pages and MD/ND bounds must be ready before WriteStyles, which walks
                    // table.logicalPages and writes the MD and ND styles.
                    table.BuildLogicalPages();
                    table.data.MD.UpdateBounds();
                    table.data.ND.UpdateBounds();
                    StartWorkBook(writer);
                    WriteStyles(writer, table);
                    foreach (SDBPrinterPage page in table.logicalPages)
                    {
                        // The style pass left the table on its last page, so each page is made
                        // current again before its header parts are rebuilt.
                        table.SetPage(page.pageIndex);
                        page.vPart.UpdateElementaryTables(page.pageIndex);
                        page.BuildSpans();
                        ArrayList[] lines = page.vPart.GetLines(page.pageIndex);
                        // A page with no vertical lines or no horizontal cells gets no worksheet
                        // at all, so a workbook can end up with none.
                        if (lines.Length > 0 && page.hPart.allCells.Count > 0)
                        {
                            StartSheet(writer, page);
                            // WriteVHeader returns vPart.nbCols, one less than the number of
                            // columns it declared; WriteHHeader adds that one back when spanning
                            // rows.
                            int width = WriteVHeader(writer, lines, page.pageIndex, page);
                            if (width > 0)
                                WriteHHeader(writer, page, width);
                            EndSheet(writer);
                        }
                    }
                    EndWorkBook(writer);
                    writer.Close();
                    // Cleared after closing so the finally block does not close the same writer a
                    // second time.
                    writer = null;
                    index++;
                }
            }
            catch (Exception e)
            {
                // The exception ends the whole export: tables after the failing one are not
                // written, and the partial file is closed in finally.
                Logger.Error(e.ToString());
            }
            finally
            {
                if (null != writer)
                    writer.Close();
            }
        }

        #endregion

        #region VHeader

        /// <summary>
        /// Writes one empty Column element; WriteVHeader calls it once per sheet column before any
        /// row.
        /// </summary>
        private void AddColumn(XmlWriter writer)
        {
            writer.WriteStartElement("Column");
            writer.WriteEndElement();
        }

        private void StartRow(XmlWriter writer)
        {
            // <Row>
            writer.WriteStartElement("Row");
        }

        private void EndRow(XmlWriter writer)
        {
            // </Row>
            writer.WriteEndElement();
        }

        // Ecriture d'une cellule dans la feuille   
        private void WriteCell(XmlWriter writer, int colspan, int rowspan, string text)
        {
            writer.WriteStartElement("Cell");
            if (colspan > 1)
                writer.WriteAttributeString("ss:MergeAcross", (colspan - 1).ToString());
            if (rowspan > 1)
                writer.WriteAttributeString("ss:MergeDown", (rowspan - 1).ToString());
            writer.WriteStartElement("Data");
            // Every cell written here is typed as text, whatever the string holds.
            writer.WriteAttributeString("ss:Type", "String");
            writer.WriteString(text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public int WriteVHeader(XmlWriter writer, ArrayList[] lines, int pageIndex, SDBPrinterPage page)
        {
            // One column more than the vertical part reports; the extra column is the leading one
            // left empty on vertical header rows.
            int width = page.vPart.nbCols + 1;
            for (int c = 0; c < width; c++) AddColumn(writer);
            // Study title, weighting and universe rows are each written only when their text is
            // not empty, each merged across the full width.
            if (page.table.request.study.title.Length > 0)
            {
                StartRow(writer);
                WriteCell(writer, width, 1, page.table.request.study.title);
                EndRow(writer);
            }

            if (page.table.request.weighting.Length > 0)
            {
                StartRow(writer);

                WriteCell(writer, width, 1, page.table.request.weighting);
                EndRow(writer);
            }

            if (page.table.request.universe.Length > 0)
            {
                StartRow(writer);
                WriteCell(writer, width, 1, page.table.request.universe);
                EndRow(writer);
            }

            StartRow(writer);
            // The page header row shows the text of the page cell for the current page, taken from
            // the table's pHeader cells by page index.
            WriteCell(writer, width, 1, ((SDBTableCellData)page.table.data.pHeader.allCells[page.pageIndex]).ToString());
            EndRow(writer);

            StartRow(writer);
            WriteCell(writer, width, 1, page.vPart.title);
            EndRow(writer);
            StartRow(writer);
            WriteCell(writer, width, 1, page.hPart.title);
            EndRow(writer);

            for (int i = 0; i < lines.Length; i++)
            {
                ArrayList arr = lines[i];
                // Lines hidden by the vertical part, or with no cells, produce no row at all.
                if (page.vPart.visible(i) && arr.Count > 0)
                {
                    StartRow(writer);
                    AddEmptyCell(writer);
                    // j is the 1-based column position of the next cell: column 1 holds the empty
                    // cell, so the first header cell is at 2. Example: colspans 2 then 1 put the
                    // cells at 2 and 4.
                    int j = 2;
                    foreach (SDBTableCell cell in arr)
                    {
                        cell.DrawToXMLForExcel(writer, j, page.vPart);
                        j += cell.colspan;
                    }
                    EndRow(writer);
                }
            }
            // Returns nbCols rather than width, and Export skips WriteHHeader when this is 0.
            return page.vPart.nbCols;
        }

        private void AddEmptyCell(XmlWriter writer)
        {
            writer.WriteStartElement("Cell");
            writer.WriteEndElement();
        }

        #endregion

        #region HHeader

        private void WriteHHeader(XmlWriter writer, SDBPrinterPage page, int width)
        {
            foreach (SDBTableCell hCell in page.hPart.allCells)
            {
                // A cell passes when it is visible and either empty cells are shown or it is
                // marked not empty for this page; a null empty array fails the test unless
                // displayEmpty is set.
                if (hCell.visible && (page.hPart.displayEmpty || hCell.data.empty != null && !hCell.data.empty[page.pageIndex]))
                {
                    if (hCell.data.final)
                    {
                        // A final cell produces one row for each line of its rowspan, and each row
                        // carries the data values for that line.
                        for (int i = 0; i < hCell.rowspan; i++)
                        {
                            StartRow(writer);
                            DrawLineContent(writer, page, hCell, i);
                            EndRow(writer);
                        }
                    }
                    else
                        if (page.hPart.visible(hCell.data.stage))
                    {
                        StartRow(writer);
                        // A grouping cell becomes a single row spanning width + 1 columns, the
                        // full sheet width. The colspan is stored on the cell and stays changed
                        // after this call.
                        hCell.colspan = width + 1;
                        hCell.DrawToXMLForExcel(writer, 0, page.hPart);
                        EndRow(writer);
                    }
                }
            }
        }

        private void DrawLineContent(XmlWriter writer, SDBPrinterPage page, SDBTableCell hCell, int index)
        {
            // Borders are packed as top = 1 and bottom = 2. Example: a cell with rowspan 3 that is
            // neither first nor last gives 1, 0 and 2 for its rows, while rowspan 1 always gives
            // 3.
            int topBorder = ((hCell.first || index == 0) ? 1 : 0);
            int bottomBorder = (hCell.last || index + 1 == hCell.rowspan ? 1 : 0);
            int border = topBorder + 2 * bottomBorder;
            // The label cell is written only on the first line of a multi-line horizontal cell;
            // later lines start directly with data.
            if (index == 0)
                hCell.DrawToXMLForExcel(writer, 0, page.hPart);
            int j = 2;
            // The cube is indexed by page cell, vertical cell, horizontal cell, and a slot from 0
            // to 2 that holds the value and two companion values.
            double[,,,] data = page.table.request.cube;
            double[,,] tests = page.table.data.tests;
            double[,,] vDCells = page.table.data.vDynaCells;
            double[,,] hDCells = page.table.data.hDynaCells;
            // Without a cube, every column of every visible vertical cell still gets an empty
            // cell, so the row keeps its width.
            if (data != null)
            {
                SDBTableCellData pCellData = (SDBTableCellData)page.table.data.pHeader.allCells[page.pageIndex];
                SDBModelItem mi = pCellData.MI;
                int pageCellIndex = pCellData.cellIndex;
                try
                {
                    foreach (SDBTableCell vCell in page.vPart.allCells)
                    {
                        // Skipped vertical cells do not advance j, so the written data columns
                        // stay contiguous.
                        if (!vCell.visible || !vCell.data.final || (!page.vPart.displayEmpty && vCell.data.empty[page.pageIndex]))
                            continue;
                        int leftBorder = (vCell.first ? 1 : 0);
                        int rightBorder = (vCell.last ? 1 : 0);
                        // Packs left = 1 and right = 2, the same way as the row border above.
                        int cellBorder = leftBorder + 2 * rightBorder;
                        if (!vCell.data.dynamic && !hCell.data.dynamic)
                        {
                            // A non-null result means the three items form a mean, whose decimals
                            // then apply to both the value and its companion.
                            SDBModelItem meanItem = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, mi);
                            double baseValue = data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2];
                            // A base of 0 becomes NaN, and a value of 0 below does the same.
                            baseValue = (baseValue == 0 ? double.NaN : baseValue);
                            if (meanItem != null) // Is MNV
                                hCell.DrawMeanToXmlForExcel(writer, index, j, cellBorder, border, page.table.data.MD, 0, meanItem.decimals, meanItem.decimals, hCell.rowspan, vCell.colspan, data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0], data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1], tests == null ? double.NaN : tests[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex], baseValue);
                            else
                            {
                                // Not Mean Items
                                double value = data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0];
                                value = (value == 0 ? double.NaN : value);
                                // The flag is true only when both cells have an LMI with lbase 0.
                                // Slot 1 is passed only for a vertical LMI with lbase above 0 and
                                // slot 2 only for a horizontal one, each when isMiMaMd returns
                                // null; otherwise NaN.
                                hCell.DrawDataToXmlForExcel(writer,
                                    vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0,
                                    index, j, cellBorder, border, page.table.data.ND, 0,
                                    vCell.data.LMI != null ? vCell.data.LMI.decimals : 0,
                                    hCell.data.LMI != null ? hCell.data.LMI.decimals : 0,
                                    hCell.rowspan, vCell.colspan, value,
                                    vCell.data.LMI != null && vCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null ?
                                                        data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1] :
                                                        double.NaN,
                                    tests == null ? double.NaN : tests[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex],
                                    hCell.data.LMI != null && hCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, mi) == null ?
                                                        data[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2] :
                                                        double.NaN);
                            }
                        }
                        else
                            if (hCell.data.dynamic)
                            hCell.DrawDataToXmlForExcel(writer,
                                      vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0,
                                      index, j, border, cellBorder, page.table.data.ND, hCell.data.LMI.decimals, 0, 0,
                                      hCell.rowspan, vCell.colspan, hDCells[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN);
                        else
                            if (vCell.data.dynamic)
                            vCell.DrawDataToXmlForExcel(writer, vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, index, j, border, cellBorder, page.table.data.ND, vCell.data.LMI.decimals, 0, 0, hCell.rowspan, vCell.colspan, vDCells[pageCellIndex, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN);
                        // Advances past every column of the vertical cell, in step with the j
                        // counting in WriteVHeader.
                        j += vCell.colspan;
                    }
                }
                catch (Exception e)
                {
                    // A failure ends the data cells for this line only; WriteHHeader still closes
                    // the row, and later rows are still written.
                    Logger.Error(e.ToString());
                }
            }
            else
            {
                // This branch walks visibleCells, whereas the branch above walks allCells and
                // filters them itself.
                foreach (SDBTableCell vCell in page.vPart.visibleCells)
                {
                    for (int i = 0; i < vCell.colspan; i++)
                    {
                        AddEmptyCell(writer);
                    }
                }
            }
        }
        #endregion

        #region Styles

        /// <summary>
        /// Styles are deduplicated by a key built from the tag and the hash codes of the part and
        /// the cell. A repeated key writes nothing, but the cell's children are still visited.
        /// Direction 0 uses the vertical part with stage 0; any other direction uses the horizontal
        /// part and the cell's own stage.
        /// </summary>
        public void WriteCellStyle(XmlWriter writer, SDBTableSettings table, SDBPrinterPage page, SDBTableCell cell, int direction, string tag, Hashtable styles)
        {
            bool first = cell.first;
            bool last = cell.last;

            SDBTableHeader part = (direction == 0 ? page.vPart : page.hPart);
            string key = tag + "P" + part.GetHashCode().ToString() + "C" + cell.GetHashCode().ToString();
            if (!styles.ContainsKey(key))
            {
                cell.StyleToXMLForExcel(writer, table, tag, direction, part.GetHashCode(), first, last, (direction == 0 ? 0 : cell.data.stage));
                styles.Add(key, key);
            }
            foreach (SDBTableCell child in cell.children)
                WriteCellStyle(writer, table, page, child, direction, tag, styles);

        }

        public void WriteVPagePartStyles(XmlWriter writer, SDBTableSettings table, string tag, int direction, SDBPrinterPage page, SDBTableHeader part)
        {
            // A fresh table per call means deduplication holds only within one part's tree of
            // blocks.
            Hashtable cells = new Hashtable();
            foreach (SDBTableCell cell in part.blocks)
                WriteCellStyle(writer, table, page, cell, direction, tag, cells);
        }

        public void WriteHPagePartStyles(XmlWriter writer, SDBTableSettings table, string tag, int direction, SDBPrinterPage page, SDBTableHeader part)
        {
            Hashtable cells = new Hashtable();
            foreach (SDBTableCell cell in part.blocks)
                WriteCellStyle(writer, table, page, cell, direction, tag, cells);
        }

        /// <summary>
        /// Writes the four shared styles VH, HH, MD and ND first, then the styles for each header
        /// part once, since parts are recognized by hash code. Parts with equal hash codes are
        /// treated as one and written only once.
        /// </summary>
        public void WriteStyles(XmlWriter writer, SDBTableSettings table)
        {
            // <styles>
            writer.WriteStartElement("Styles");
            table.data.vHeader.ToXMLForExcel(writer, "VH");
            table.data.hHeader.ToXMLForExcel(writer, "HH");
            table.data.MD.ToXMLForExcel(writer, "MD");
            table.data.ND.ToXMLForExcel(writer, "ND");
            Hashtable vParts = new Hashtable();
            Hashtable hParts = new Hashtable();
            foreach (SDBPrinterPage page in table.logicalPages)
            {
                // Each page is made current before its spans are built, which leaves the table on
                // its last page when this loop ends.
                table.SetPage(page.pageIndex);
                page.BuildSpans();
                if (!vParts.ContainsKey(page.vPart.GetHashCode()))
                {
                    WriteVPagePartStyles(writer, table, "V", page.vPart.direction, page, page.vPart);
                    vParts.Add(page.vPart.GetHashCode(), page.vPart);
                }
                if (!hParts.ContainsKey(page.hPart.GetHashCode()))
                {
                    WriteHPagePartStyles(writer, table, "H", page.hPart.direction, page, page.hPart);
                    hParts.Add(page.hPart.GetHashCode(), page.hPart);
                }

            }

            // </styles>
            writer.WriteEndElement();
        }
        #endregion        
    }
}
