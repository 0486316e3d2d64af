/*
 * Builds a PowerPoint file from a template by turning the table-export calls of its base formatter
 * into DrawingML tables, one table per slide. NewDocument copies the template into memory and
 * remembers its first slide, whose layout every new slide reuses. NewPage, NewTable, NewRow and
 * the NewCell, NewEmptyCell and SpanCols overloads then build the grid, cells and text in order.
 * EndTable places the finished table on the current slide. EndDocument drops the first slide entry
 * from the slide list and writes the package to the output path. Borders are shared state: a
 * cell's top and left borders are copied onto the neighbouring cells above and to the left.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Sytaria.SDBGraphics;
using Sytaria.Utils;
using SyneTia.Core;

using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace SyneTia.Formatters
{
    public class SDBPptxFormatter : SDBTableExportFormatter
    {
        /// <summary>
        /// 9525 EMU is 1/96 inch (914400 / 96), so a length of 10 units becomes 95,250 EMU.
        /// </summary>
        private const int _scale = 9525; //convert in Emu
        private const int _indentScale = 250000; //Emu required by PowerPoint. Multiply indents by this value
        private const int _minColWidth = 250000; //Emu required by PowerPoint
        /// <summary>
        /// Both sizes are 0 until NewDocument reads them from the template's slide size.
        /// </summary>
        double _pageWidthInInch;
        double _pageHeightInInch;
        private string _templateFileName;
        private string _outputFileName;
        private PresentationDocument _document;
        /// <summary>
        /// Holds the editable copy of the template package from NewDocument until EndDocument
        /// writes it out.
        /// </summary>
        private MemoryStream _content;
        /// <summary>
        /// The first slide part found in the template; every slide added by NewPage links to its
        /// layout part, so the template must contain at least one slide.
        /// </summary>
        private SlidePart _templateSlidePart;
        private SlidePart _currentSlidePart;
        private Table _currentTable;
        private TableGrid _currentTableGrid;
        /// <summary>
        /// The row above the current one; SetCellBorderAndBackground adds bottom borders to its
        /// cells.
        /// </summary>
        private TableRow _previousTableRow;
        private TableRow _currentTableRow;
        private DocumentFormat.OpenXml.Drawing.TableCell _currentCell;
        private uint _lastSlideId;
        /// <summary>
        /// -1 after NewTable and incremented by each NewRow, so EndTable can tell that a table got
        /// no rows.
        /// </summary>
        private int _rowIndex;
        /// <summary>
        /// Index of the current cell among the current row's children, merge placeholders included,
        /// so it equals the grid column where the cell starts.
        /// </summary>
        private int _cellIndex;
        /// <summary>
        /// Running sums in EMU of the explicit row heights and the grid column widths; EndTable
        /// uses them only for centring.
        /// </summary>
        private long _tableHeight;
        private long _tableWidth;
        /// <summary>
        /// Border styles set by RegisterBorderStyles and chosen by GetLineData: v for left and
        /// right edges, h for top and bottom, each with an internal and an external variant.
        /// </summary>
        private SDBLineData _vExternal;
        private SDBLineData _vInternal;
        private SDBLineData _hExternal;
        private SDBLineData _hInternal;
        private bool _centerH;
        private bool _centerV;
        private long _marginLeft;
        private long _marginRight;
        private long _marginTop;
        private long _marginBottom;
        /// <summary>
        /// Font used for blank cells: 8 pt Arial with the default font values otherwise.
        /// </summary>
        private readonly SDBFontData _emptyCellFontData;
        /// <summary>
        /// Derived from the template's slide width in EMU, divided by 914400 EMU per inch.
        /// </summary>
        public override double PageWidthInInch
        {
            get
            {
                return _pageWidthInInch;
            }
        }
        public override double PageHeightInInch
        {
            get
            {
                return _pageHeightInInch;
            }
        }
        public override bool SupportsHeader
        {
            get
            {
                return false;
            }
        }
        public override bool SupportsFooter
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// True because the NewCell overload with a rowspan writes RowSpan onto the cells it
        /// creates.
        /// </summary>
        public override bool SupportsRowSpan
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Read once per instance from the constructing thread's culture (for example "fr-FR") and
        /// written as the language of every text run.
        /// </summary>
        private string _language = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
        /// <summary>
        /// Maps a format code such as "F2" to the composite format string built from it by
        /// ParseNumberFormat.
        /// </summary>
        private Hashtable _cachedFormats = new Hashtable();

        /// <summary>
        /// Only stores the paths; the template is read by NewDocument and the output is written by
        /// EndDocument.
        /// </summary>
        public SDBPptxFormatter(string templateFileName, string outputFileName)
        {
            _templateFileName = templateFileName;
            _outputFileName = outputFileName;
            _emptyCellFontData = new SDBFontData();
            _emptyCellFontData.family = "Arial";
            _emptyCellFontData.size = 8;
        }

        /// <summary>
        /// Writes the colour as six lowercase hex digits without alpha, for example R=255, G=128,
        /// B=0 gives "ff8000".
        /// </summary>
        public string EncodeColor(SDBColorData color)
        {
            return string.Format("{0:x2}{1:x2}{2:x2}", color.color.R, color.color.G, color.color.B);
        }

        /// <summary>
        /// Returns null for NONE and for any value not handled below, and callers treat null as no
        /// border on that edge.
        /// </summary>
        private SDBLineData GetLineData(ESDBTableCellBorder cellBorder, bool vertical)
        {
            if (vertical)
            {
                if (cellBorder == ESDBTableCellBorder.NONE)
                {
                    return null;
                }
                else if (cellBorder == ESDBTableCellBorder.INTERNAL)
                {
                    return _vInternal;
                }
                else if (cellBorder == ESDBTableCellBorder.EXTERNAL)
                {
                    return _vExternal;
                }
            }
            else
            {
                if (cellBorder == ESDBTableCellBorder.NONE)
                {
                    return null;
                }
                else if (cellBorder == ESDBTableCellBorder.INTERNAL)
                {
                    return _hInternal;
                }
                else if (cellBorder == ESDBTableCellBorder.EXTERNAL)
                {
                    return _hExternal;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the line element for one cell edge with a flat cap, single solid line and centred
        /// pen. A width of 2 becomes 19,050 EMU. Returns null when GetLineData gives no style. Each
        /// call makes a new element, so the same edge can be added to two cells.
        /// </summary>
        private T EncodeLineStyle<T>(ESDBTableCellBorder cellBorder, bool vertical)
            where T : LinePropertiesType, new()
        {
            SDBLineData data = GetLineData(cellBorder, vertical);
            if (data != null)
            {
                T lineProperties = new T();
                lineProperties.Width = _scale * data.width;
                lineProperties.CapType = A.LineCapValues.Flat;
                lineProperties.CompoundLineType = A.CompoundLineValues.Single;
                lineProperties.Alignment = A.PenAlignmentValues.Center;

                // The child order below is fill, dash, join, head end, tail end, which is the
                // order the DrawingML line schema lists them in.
                A.SolidFill solidFill1 = new A.SolidFill();
                A.RgbColorModelHex rgbColorModelHex1 = new A.RgbColorModelHex() { Val = EncodeColor(data.color) };
                solidFill1.Append(rgbColorModelHex1);

                A.PresetDash presetDash1 = new A.PresetDash() { Val = A.PresetLineDashValues.Solid };
                A.Round round1 = new A.Round();

                A.HeadEnd headEnd1 = new A.HeadEnd() { Type = A.LineEndValues.None, Width = A.LineEndWidthValues.Medium, Length = A.LineEndLengthValues.Medium };

                A.TailEnd tailEnd1 = new A.TailEnd() { Type = A.LineEndValues.None, Width = A.LineEndWidthValues.Medium, Length = A.LineEndLengthValues.Medium };

                lineProperties.Append(solidFill1);
                lineProperties.Append(presetDash1);
                lineProperties.Append(round1);
                lineProperties.Append(headEnd1);
                lineProperties.Append(tailEnd1);

                return lineProperties;
            }
            return null;
        }

        public override void RegisterBorderStyles(SDBLineData vExternal, SDBLineData vInternal, SDBLineData hExternal, SDBLineData hInternal)
        {
            _vExternal = vExternal;
            _vInternal = vInternal;
            _hExternal = hExternal;
            _hInternal = hInternal;
        }
        /// <summary>
        /// Must be called before any other output method, since it sets up the document, the page
        /// size, the slide-id counter and the template slide.
        /// </summary>
        public override void NewDocument()
        {
            // The bytes go into an expandable MemoryStream rather than one built on the array, so
            // the package can grow as slides are added; the template file itself is never changed.
            byte[] buffer = File.ReadAllBytes(_templateFileName);
            _content = new MemoryStream();
            _content.Write(buffer, 0, buffer.Length);
            _document = PresentationDocument.Open(_content, true);
            // Slide size is in EMU; a width of 9,144,000 gives 10.0 inches.
            _pageWidthInInch = (int)(_document.PresentationPart.Presentation.SlideSize.Cx) / 914400.0;
            _pageHeightInInch = (int)(_document.PresentationPart.Presentation.SlideSize.Cy) / 914400.0;

            // Finds the largest existing slide id and goes one past it, so ids given out by
            // NewPage never clash with the template's ids.
            _lastSlideId = 0;
            foreach (SlideId id in _document.PresentationPart.Presentation.SlideIdList.ChildElements)
            {
                if (id.Id > _lastSlideId)
                {
                    _lastSlideId = id.Id;
                }
            }
            _lastSlideId++;

            // Takes only the first slide part that the enumeration yields; it is left null if the
            // template has no slides.
            foreach (SlidePart part in _document.PresentationPart.SlideParts)
            {
                _templateSlidePart = part;
                break;
            }
        }

        /// <summary>
        /// No-op: this format writes no index.
        /// </summary>
        public override void WriteIndex(SDBDocumentIndex index)
        {
        }

        /// <summary>
        /// Builds a bare slide whose shape tree has only the required group-shape properties with a
        /// zero transform, and whose colour mapping follows the master.
        /// </summary>
        private Slide NewSlide()
        {
            Slide slide = new Slide(new CommonSlideData(new ShapeTree(new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties()
            {
                Id = (UInt32Value)1U,
                Name = ""
            },
                new P.NonVisualGroupShapeDrawingProperties(), new ApplicationNonVisualDrawingProperties()), new P.GroupShapeProperties(new A.TransformGroup(
                    new A.Offset() { X = 0L, Y = 0L },
                    new A.Extents() { Cx = 0L, Cy = 0L },
                    new A.ChildOffset() { X = 0L, Y = 0L },
                    new A.ChildExtents() { Cx = 0L, Cy = 0L })))), new ColorMapOverride(new A.MasterColorMapping()));
            return slide;
        }

        /// <summary>
        /// The title and page arguments are not written; each call only adds an empty slide, which
        /// becomes the target of the next EndTable.
        /// </summary>
        public override void NewPage(string studyTitle, string folderTitle, string requestTitle, string weighting, string weightingTitle, string universe, string page, string vPage, string hPage)
        {
            _currentSlidePart = _document.PresentationPart.AddNewPart<SlidePart>();
            _currentSlidePart.Slide = NewSlide();

            // Adding the template's existing layout part creates a relationship to it, so the new
            // slide uses the same layout instead of a copy.
            _currentSlidePart.AddPart(_templateSlidePart.SlideLayoutPart);
            // Saves the slide part before its id is registered in the presentation's slide list.
            _currentSlidePart.Slide.Save();


            SlideIdList slideIdList = _document.PresentationPart.Presentation.SlideIdList;

            // Insert the new slide into the slide list after the previously added slide.
            SlideId newSlideId = slideIdList.InsertAfter(new SlideId(), slideIdList.LastChild);
            // The post-increment hands out the current counter and moves it on, so consecutive
            // pages get consecutive ids.
            newSlideId.Id = _lastSlideId++;
            newSlideId.RelationshipId = _document.PresentationPart.GetIdOfPart(_currentSlidePart);
        }

        /// <summary>
        /// Header, field and footer calls are no-ops, matching SupportsHeader and SupportsFooter
        /// returning false.
        /// </summary>
        public override void NewPageHeader(int height, SDBColorData color, SDBLineData separator)
        {
        }

        public override void NewField(SDBFormatterObject field)
        {
        }

        public override void EndPageHeader(int spaceAfter)
        {
        }

        /// <summary>
        /// Starts a table with a style id and an empty grid, and resets the row and size state left
        /// over from any previous table. The width argument is not read here.
        /// </summary>
        public override void NewTable(string width)
        {
            _currentTable = new Table();
            TableProperties tableProperties = new TableProperties();
            TableStyleId tableStyleId = new TableStyleId();
            tableStyleId.Text = "{2D5ABB26-0587-4C30-8999-92F81FD0307C}";
            tableProperties.Append(tableStyleId);
            _currentTable.Append(tableProperties);

            _currentTableGrid = new TableGrid();
            _previousTableRow = null;
            _currentTableRow = null;
            _rowIndex = -1;
            _tableHeight = 0;
            _tableWidth = 0;
        }

        /// <summary>
        /// A numeric string is scaled by _scale: "10" becomes 95,250 EMU. Any string that does not
        /// parse as a long, including null, gets the fixed width 1,946,685 EMU.
        /// </summary>
        private long GetEmuLength(string width)
        {
            long iWitdh = 0;
            if (long.TryParse(width, out iWitdh))
            {
                iWitdh *= _scale;
            }
            else
            {
                iWitdh = 1946685;
            }
            return iWitdh;
        }

        /// <summary>
        /// Same conversion as GetEmuLength, raised to at least _minColWidth. For example "20" gives
        /// 190,500 EMU, which becomes 250,000.
        /// </summary>
        private long UpdateColWidth(string width)
        {
            long iWitdh = GetEmuLength(width);
            if (iWitdh < _minColWidth)
            {
                iWitdh = _minColWidth;
            }
            return iWitdh;
        }

        /// <summary>
        /// Builds the grid before any row: first the header columns (nbhcols of them), then nbcols
        /// - nbhcols data columns. It also stores the margins and centring flags that EndTable
        /// uses.
        /// </summary>
        public override void NewTable(int nbcols, int nbhcols, IList<int> colspans, string cellpadding, string cellspacing, string width, string uWidth, string hWidth, string indent, int marginLeft, int marginRight, int marginTop, int marginBottom, bool centerH, bool centerV)
        {
            NewTable(width);
            long colsWidth = UpdateColWidth(uWidth);
            long hColsWidth = UpdateColWidth(hWidth);
            long iIndent = 0;
            // If indent does not parse, TryParse leaves iIndent at 0. "1" becomes 250,000 EMU.
            if (long.TryParse(indent, out iIndent))
            {
                iIndent *= _indentScale;
            }

            // Each header column but the last is one indent step wide. These columns are not
            // raised to the minimum width.
            for (int i = 0; i < nbhcols - 1; i++)
            {
                A.GridColumn gridColumn = new A.GridColumn();
                gridColumn.Width = iIndent;
                _tableWidth += gridColumn.Width.Value;
                _currentTableGrid.Append(gridColumn);
            }
            if (nbhcols > 0) //Hack repair: PowerPoint does not seem to manage correctly low size of GridColumns.
            {
                A.GridColumn gridColumn = new A.GridColumn();
                // The last header column gets what is left of the header width after the indent
                // columns. For hWidth "200" (1,905,000 EMU), three header columns and indent "1":
                // 1,905,000 - 2 × 250,000 = 1,405,000 EMU.
                gridColumn.Width = hColsWidth - (nbhcols - 1) * iIndent;
                if (gridColumn.Width.Value < _minColWidth)
                {
                    gridColumn.Width.Value = _minColWidth;
                }
                _tableWidth += gridColumn.Width.Value;
                _currentTableGrid.Append(gridColumn);
            }

            if (colspans != null)
            {
                // colspans needs at least nbcols - nbhcols entries, one per data column, and none
                // of them may be zero. With uWidth "100" (952,500 EMU) and colspans[i] = 2, the
                // column is 476,250 EMU wide.
                for (int i = 0; i < nbcols - nbhcols; i++)
                {
                    A.GridColumn gridColumn = new A.GridColumn();
                    gridColumn.Width = colsWidth / colspans[i];
                    _tableWidth += gridColumn.Width.Value;
                    _currentTableGrid.Append(gridColumn);
                }
            }
            else
            {
                for (int i = 0; i < nbcols - nbhcols; i++)
                {                    
                    A.GridColumn gridColumn = new A.GridColumn();
                    gridColumn.Width = colsWidth;
                    _tableWidth += gridColumn.Width.Value;
                    _currentTableGrid.Append(gridColumn);
                }
            }

            // Margins arrive in the same units as the other lengths and are stored in EMU.
            _marginLeft = marginLeft * _scale;
            _marginRight = marginRight * _scale;
            _marginTop = marginTop * _scale;
            _marginBottom = marginBottom * _scale;
            _centerV = centerV;
            _centerH = centerH;
        }

        /// <summary>
        /// Must follow NewTable. The row is appended to the table at once, so cells added later go
        /// straight into the output tree.
        /// </summary>
        public override void NewRow(string height)
        {
            // The old row is kept as _previousTableRow only when one exists, so the first row of a
            // table has no row above it.
            if (_currentTableRow != null)
            {
                _previousTableRow = _currentTableRow;
            }
            _currentTableRow = new TableRow();
            // A null height leaves the row height unset and does not count towards _tableHeight.
            if (height != null)
            {
                long iHeight = GetEmuLength(height);
                // 127,000 EMU is 10 pt. For example "10" gives 95,250 EMU and is raised to
                // 127,000.
                if (iHeight < 127000)//Hack: PowerPoint does not seem to manage correctly low height.
                {
                    iHeight = 127000;
                }
                _currentTableRow.Height = iHeight;
                _tableHeight += iHeight;
            }
            _currentTable.Append(_currentTableRow);
            _rowIndex++;
            _cellIndex = -1;
        }

        /// <summary>
        /// The child count before the append is the new cell's index in the row.
        /// </summary>
        private void NewCell()
        {
            _cellIndex = _currentTableRow.ChildElements.Count;
            _currentCell = new DocumentFormat.OpenXml.Drawing.TableCell();
            _currentTableRow.Append(_currentCell);
        }

        /// <summary>
        /// Writes one cell with GridSpan set, then colspan - 1 placeholder cells marked
        /// HorizontalMerge. A colspan of 3 adds three children, which keeps child indices aligned
        /// with grid columns. A colspan of 1 or less adds no placeholders.
        /// </summary>
        private void NewCell(int colspan)
        {
            _cellIndex = _currentTableRow.ChildElements.Count;            
            _currentCell = new DocumentFormat.OpenXml.Drawing.TableCell() { GridSpan = colspan };
            _currentTableRow.Append(_currentCell);
            TableCell tableCell;
            for (int i = 1; i < colspan; i++)
            {
                tableCell = new DocumentFormat.OpenXml.Drawing.TableCell() { HorizontalMerge = true };
                _currentTableRow.Append(tableCell);
            }
        }

        /// <summary>
        /// Blank cells still get a text body with one space in the small font from the constructor.
        /// </summary>
        private void SetEmptyCellText()
        {
            SetCellText(" ", _emptyCellFontData);
        }

        /// <summary>
        /// Adds the text body and then the cell properties to _currentCell, in the order the
        /// table-cell schema needs. SetCellBorderAndBackground later appends to the same properties
        /// element. With null fontData, no alignment, font or colour is written and the text is
        /// anchored at the bottom.
        /// </summary>
        private void SetCellText(string s, SDBFontData fontData)
        {
            A.TextBody textBody = new A.TextBody();
            A.BodyProperties bodyProperties = new A.BodyProperties() { Wrap = A.TextWrappingValues.None };
            A.ListStyle listStyle = new A.ListStyle();
            var paragraph = new A.Paragraph();
            if (fontData != null)
            {
                A.ParagraphProperties paragraphProperties = new A.ParagraphProperties();
                // Horizontal alignment comes from the StringFormat: Near is left, Center is
                // centred and Far is right.
                switch (fontData.stringFormat.Alignment)
                {
                    case StringAlignment.Near:
                        paragraphProperties.Alignment = A.TextAlignmentTypeValues.Left;
                        break;
                    case StringAlignment.Center:
                        paragraphProperties.Alignment = A.TextAlignmentTypeValues.Center;
                        break;
                    case StringAlignment.Far:
                        paragraphProperties.Alignment = A.TextAlignmentTypeValues.Right;
                        break;
                }
                paragraph.Append(paragraphProperties);
            }
            var run = new A.Run();
            var runProperties = new A.RunProperties()
            {
                Language = _language,
                Dirty = false,
                SmartTagClean = false
            };
            if (fontData != null)
            {
                runProperties.Bold = fontData.bold;
                runProperties.Italic = fontData.italic;
                runProperties.Underline = fontData.underline ? A.TextUnderlineValues.Single : A.TextUnderlineValues.None;
                runProperties.Strike = fontData.strikeOut ? A.TextStrikeValues.SingleStrike : A.TextStrikeValues.NoStrike;
                // The font size is stored in hundredths of a point, so size 8 is written as 800.
                runProperties.FontSize = 100 * fontData.size;
                A.SolidFill solidFill = new A.SolidFill();
                A.RgbColorModelHex rgbColorModelHex = new A.RgbColorModelHex() { Val = EncodeColor(fontData.color) };
                solidFill.Append(rgbColorModelHex);
                runProperties.Append(solidFill);
                A.LatinFont latinFont = new A.LatinFont() { Typeface = fontData.family, PitchFamily = (sbyte)fontData.size, CharacterSet = (sbyte)(-128) };
                runProperties.Append(latinFont);
            }
            var text = new A.Text();
            text.Text = s;
            run.Append(runProperties);
            run.Append(text);
            var endParagraphRunProperties = new A.EndParagraphRunProperties()
            {
                Language = _language,
                Dirty = false
            };

            paragraph.Append(run);
            paragraph.Append(endParagraphRunProperties);

            textBody.Append(bodyProperties);
            textBody.Append(listStyle);
            textBody.Append(paragraph);

            _currentCell.Append(textBody);

            A.TableCellProperties tableCellProperties = new A.TableCellProperties();

            // Bottom is the anchor when there is no fontData. Otherwise the StringFormat's
            // LineAlignment sets it: Near is top, Center is centre and Far is bottom.
            tableCellProperties.Anchor = A.TextAnchoringTypeValues.Bottom;
            if (fontData != null)
            {
                switch (fontData.stringFormat.LineAlignment)
                {
                    case StringAlignment.Near:
                        tableCellProperties.Anchor = A.TextAnchoringTypeValues.Top;
                        break;
                    case StringAlignment.Center:
                        tableCellProperties.Anchor = A.TextAnchoringTypeValues.Center;
                        break;
                    case StringAlignment.Far:
                        tableCellProperties.Anchor = A.TextAnchoringTypeValues.Bottom;
                        break;
                }
            }

            _currentCell.Append(tableCellProperties);
        }

        /// <summary>
        /// The slot each cell-property child takes in SortTableCellProperties; the order is left,
        /// right, top, bottom and fill.
        /// </summary>
        private static IDictionary<string, int> _tableCellPropertiesTypes = new Dictionary<string, int>
        { 
            { "LeftBorderLineProperties", 0 },
            { "RightBorderLineProperties", 1 },
            { "TopBorderLineProperties", 2 },
            { "BottomBorderLineProperties", 3 },
            { "SolidFill", 4 }
        };

        /// <summary>
        /// Rebuilds a cell's properties with the children in the schema order, because borders
        /// added to an existing cell may land after its fill. A child of any other type is not a
        /// key in the table, and the lookup throws. When two children share a type, the later one
        /// wins, so a newly appended bottom border replaces an older one.
        /// </summary>
        private TableCellProperties SortTableCellProperties(TableCellProperties tableCellProperties)
        {
            // A shallow clone keeps the element's attributes, such as the anchor, but none of its
            // children; the children are copied back below in slot order.
            TableCellProperties sorted = (TableCellProperties)tableCellProperties.CloneNode(false);

            OpenXmlElement[] elements = new OpenXmlElement[5];
            foreach (var child in tableCellProperties.ChildElements)
            {
                elements[_tableCellPropertiesTypes[child.GetType().Name]] = child;
            }
            if (elements[0] != null)
            {
                sorted.Append(elements[0].Clone() as LeftBorderLineProperties);
            }
            if (elements[1] != null)
            {
                sorted.Append(elements[1].Clone() as RightBorderLineProperties);
            }
            if (elements[2] != null)
            {
                sorted.Append(elements[2].Clone() as TopBorderLineProperties);
            }
            if (elements[3] != null)
            {
                sorted.Append(elements[3].Clone() as BottomBorderLineProperties);
            }
            if (elements[4] != null)
            {
                sorted.Append(elements[4].Clone() as SolidFill);
            }
            return sorted;
        }
        /// <summary>
        /// Returns true as soon as any argument is non-null, and false when all are null or none
        /// are given.
        /// </summary>
        private bool HasBorder(params object[] borders)
        {
            foreach (var border in borders)
            {
                if (border != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Applies the style to _currentCell and also to its neighbours. The top border becomes the
        /// bottom border of the cells above, and the left border becomes the right border of the
        /// cell to the left, so that a shared edge is drawn the same from both cells. It must run
        /// after SetCellText, which creates the properties element these borders follow.
        /// </summary>
        private void SetCellBorderAndBackground(SDBTableCellStyle style)
        {
            var leftLineProperties = EncodeLineStyle<A.LeftBorderLineProperties>(style.BorderLeft, true);
            var rightLineProperties = EncodeLineStyle<A.RightBorderLineProperties>(style.BorderRight, true);
            var topLineProperties = EncodeLineStyle<A.TopBorderLineProperties>(style.BorderTop, false);
            var bottomLineProperties = EncodeLineStyle<A.BottomBorderLineProperties>(style.BorderBottom, false);
            if (topLineProperties != null)
            {
                if (_previousTableRow != null)
                {
                    // Every grid column the current cell spans gets the border. Since placeholder
                    // cells keep indices aligned, _cellIndex + i in the previous row is the cell
                    // directly above.
                    int colspan = _currentCell.GridSpan ?? 1;
                    for (int i = 0; i < colspan; i++)
                    {
                        if (_cellIndex + i < _previousTableRow.ChildElements.Count)
                        {
                            A.TableCell previousCell = _previousTableRow.ChildElements[_cellIndex + i] as A.TableCell;
                            if (previousCell.TableCellProperties == null)
                            {
                                previousCell.TableCellProperties = new TableCellProperties();
                            }
                            // A new bottom-border element is built rather than reusing
                            // topLineProperties, which is appended to the current cell below.
                            previousCell.TableCellProperties.Append(EncodeLineStyle<BottomBorderLineProperties>(style.BorderTop, false));
                            previousCell.TableCellProperties = SortTableCellProperties(previousCell.TableCellProperties);
                        }
                        else
                        {
                            Sytaria.Utils.Logger.Error("error");
                        }
                    }
                }
            }

            if (leftLineProperties != null)
            {
                // The first cell in a row has no neighbour on its left.
                if (_cellIndex > 0)
                {
                    A.TableCell previousCell;
                    int index = _cellIndex - 1;
                    // Steps left past merge placeholders to the cell that starts the span, so the
                    // right border goes on the visible cell.
                    while (true)
                    {
                        previousCell = _currentTableRow.ChildElements[index] as TableCell;
                        if (previousCell != null && previousCell.HorizontalMerge != null && previousCell.HorizontalMerge.Value)
                        {
                            index--;
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (previousCell != null)
                    {
                        if (previousCell.TableCellProperties == null)
                        {
                            previousCell.TableCellProperties = new TableCellProperties();
                        }
                        previousCell.TableCellProperties.Append(EncodeLineStyle<RightBorderLineProperties>(style.BorderLeft, true));
                        previousCell.TableCellProperties = SortTableCellProperties(previousCell.TableCellProperties);
                    }
                }
            }

            // Borders and fill are appended in left, right, top, bottom, fill order, the same
            // order SortTableCellProperties produces, so this cell needs no sort.
            if (_currentCell.TableCellProperties == null)
            {
                _currentCell.TableCellProperties = new TableCellProperties();
            }
            if (leftLineProperties != null)
            {
                _currentCell.TableCellProperties.Append(leftLineProperties);
            }
            if (rightLineProperties != null)
            {
                _currentCell.TableCellProperties.Append(rightLineProperties);
            }
            if (topLineProperties != null)
            {
                _currentCell.TableCellProperties.Append(topLineProperties);
            }
            if (bottomLineProperties != null)
            {
                _currentCell.TableCellProperties.Append(bottomLineProperties);
            }
            if (style.Background != null)
            {
                A.SolidFill solidFill = new A.SolidFill();
                A.RgbColorModelHex color = new A.RgbColorModelHex();
                color.Val = EncodeColor(style.Background);
                solidFill.Append(color);
                _currentCell.TableCellProperties.Append(solidFill);
            }
        }

        /// <summary>
        /// Reads a code of one leading character, a digit count and an optional trailing '%'. "F2"
        /// gives "{0:0.00}". "P1%" gives "{0:0.0}%", where the percent sign is literal, so 12.34
        /// prints as "12.3%" without scaling. The count must parse as an integer, or
        /// Convert.ToInt32 throws.
        /// </summary>
        private string ParseNumberFormat(string netNumberFormat)
        {
            int nl = netNumberFormat.Length;
            bool isPercentage = (netNumberFormat[nl - 1] == '%');
            string s = netNumberFormat.Substring(1, nl - (isPercentage ? 2 : 1));
            string cr = "{0:0." + "".PadLeft(Convert.ToInt32(s), '0') + "}" + (isPercentage ? "%" : "");
            _cachedFormats[netNumberFormat] = cr;
            return cr;
        }

        /// <summary>
        /// Formats with the current culture, so the decimal separator follows the thread's culture
        /// at call time.
        /// </summary>
        private string FormatNumber(double value, string format)
        {
            string nf;
            if (_cachedFormats.ContainsKey(format))
            {
                nf = _cachedFormats[format] as string;
            }
            else
            {
                nf = ParseNumberFormat(format);
                _cachedFormats[format] = nf;
            }
            return string.Format(nf, value);
        }
        /// <summary>
        /// The SpanCols overloads each add a blank spanning cell. Those with a style also set its
        /// borders and background. Their width and height arguments are not read.
        /// </summary>
        public override void SpanCols(int colspan)
        {
            NewCell(colspan);
            SetEmptyCellText();
        }
        public override void SpanCols(int colspan, SDBTableCellStyle style)
        {
            NewCell(colspan);
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }

        public override void SpanCols(int colspan, string width, SDBTableCellStyle style)
        {
            NewCell(colspan);
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }
        public override void SpanCols(int colspan, string width, string height, SDBTableCellStyle style)
        {
            NewCell(colspan);
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }
        /// <summary>
        /// Adds a blank cell with the given borders and background; the font argument is not read.
        /// </summary>
        public override void OpenCell(string width, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell();
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }
        /// <summary>
        /// Only clears the reference; the cell stays in the row.
        /// </summary>
        public override void CloseCell()
        {
            _currentCell = null;
        }
        /// <summary>
        /// Cells created without font data get left-default text with no font settings, anchored at
        /// the bottom.
        /// </summary>
        public override void NewCell(string s)
        {
            NewCell();
            SetCellText(s, null);
        }
        public override void NewCell(string s, int colspan)
        {
            NewCell(colspan);
            SetCellText(s, null);
        }
        public override void NewCell(double value, string format, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell();
            SetCellText(FormatNumber(value, format), font);
            SetCellBorderAndBackground(style);
        }
        public override void NewCell(double value, string format, int colspan, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell(colspan);
            SetCellText(FormatNumber(value, format), font);
            SetCellBorderAndBackground(style);
        }
        public override void NewCell(string s, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell();
            SetCellText(s, font);
            SetCellBorderAndBackground(style);
        }
        public override void NewCell(string s, string width, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell();
            SetCellText(s, font);
            SetCellBorderAndBackground(style);
        }
        public override void NewCell(string s, int colspan, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell(colspan);
            SetCellText(s, font);
            SetCellBorderAndBackground(style);
        }
        public override void NewCell(string s, int colspan, string height, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell(colspan);
            SetCellText(s, font);
            SetCellBorderAndBackground(style);
        }
        /// <summary>
        /// Sets RowSpan on the starting cell and on each of its merge placeholders. _cellIndex
        /// still points at the start of the span after NewCell(colspan).
        /// </summary>
        public override void NewCell(string s, int colspan, int rowspan, string height, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell(colspan);
            SetCellText(s, font);
            SetCellBorderAndBackground(style);
            for (int i = 0; i < colspan; i++)
            {
                var cell = _currentTableRow.ChildElements[_cellIndex + i] as A.TableCell;
                cell.RowSpan = rowspan;
            }
        }
        public override void NewEmptyCell()
        {
            NewCell();
            SetEmptyCellText();
        }
        public override void NewEmptyCell(SDBTableCellStyle style)
        {
            NewCell();
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }
        public override void NewEmptyCell(string width, SDBTableCellStyle style)
        {
            NewCell();
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }
        public override void NewEmptyCell(int colspan)
        {
            NewCell(colspan);
            SetEmptyCellText();
        }
        public override void NewEmptyCell(int colspan, SDBTableCellStyle style)
        {
            NewCell(colspan);
            SetEmptyCellText();
            SetCellBorderAndBackground(style);
        }

        /// <summary>
        /// No-op: rows are complete once their cells are appended, and NewRow starts the next one.
        /// </summary>
        public override void EndRow()
        {
        }

        /// <summary>
        /// Puts the finished table on the slide from the most recent NewPage. A table with no rows
        /// is dropped, and so is its grid.
        /// </summary>
        public override void EndTable()
        {
            if (_rowIndex < 0)
            {
                return;
            }
            _currentTable.TableGrid = _currentTableGrid;

            // The frame holding the table is built with fixed non-visual properties, a transform
            // and a graphicData element of the DrawingML table type.
            var shapeTree = _currentSlidePart.Slide.CommonSlideData.ShapeTree;

            P.GraphicFrame graphicFrame = new P.GraphicFrame();
            P.NonVisualGraphicFrameProperties nonVisualGraphicFrameProperties = new P.NonVisualGraphicFrameProperties();
            P.NonVisualDrawingProperties nonVisualDrawingProperties = new P.NonVisualDrawingProperties() { Id = 4U, Name = "Tableau 3" };
            nonVisualGraphicFrameProperties.Append(nonVisualDrawingProperties);

            P.NonVisualGraphicFrameDrawingProperties nonVisualGraphicFrameDrawingProperties = new P.NonVisualGraphicFrameDrawingProperties();
            A.GraphicFrameLocks graphicFrameLocks = new A.GraphicFrameLocks() { NoGrouping = true };
            nonVisualGraphicFrameDrawingProperties.Append(graphicFrameLocks);

            nonVisualGraphicFrameProperties.Append(nonVisualGraphicFrameDrawingProperties);
            P.ApplicationNonVisualDrawingProperties nonVisualGraphicFrameApplicationProperties = new P.ApplicationNonVisualDrawingProperties();
            nonVisualGraphicFrameProperties.Append(nonVisualGraphicFrameApplicationProperties);

            graphicFrame.Append(nonVisualGraphicFrameProperties);

            P.Transform transform = new P.Transform();
            long marginLeft = _marginLeft;
            long marginTop = _marginTop;
            // The available area is the slide size minus the margins, and it also becomes the
            // frame's extents.
            long width = _document.PresentationPart.Presentation.SlideSize.Cx.Value - _marginLeft - _marginRight;
            long height = _document.PresentationPart.Presentation.SlideSize.Cy.Value - _marginTop - _marginBottom;
            // Centring moves the offset only when the table is smaller than the area. For example,
            // a slide 9,144,000 wide with 457,200 margins leaves 8,229,600. A table 6,000,000 wide
            // then starts at (8,229,600 - 6,000,000) / 2 + 457,200 = 1,572,000. _tableHeight
            // counts only rows with an explicit height.
            if (_centerV)
            {
                if (_tableHeight < height)
                {
                    marginTop = (height - _tableHeight) / 2 + _marginTop;
                }
                else
                {
                    marginTop = _marginTop;
                }
            }
            if (_centerH)
            {
                if (_tableWidth < width)
                {
                    marginLeft = (width - _tableWidth) / 2 + _marginLeft;
                }
                else
                {
                    marginLeft = _marginLeft;
                }
            }
            A.Offset offset = new A.Offset() { X = marginLeft, Y = marginTop };
            A.Extents extents = new A.Extents() { Cx = width, Cy = height };

            transform.Append(offset);
            transform.Append(extents);

            graphicFrame.Append(transform);

            A.Graphic graphic = new A.Graphic();
            A.GraphicData graphicData = new A.GraphicData() { Uri = "http://schemas.openxmlformats.org/drawingml/2006/table" };

            graphic.Append(graphicData);

            graphicFrame.Append(graphic);

            shapeTree.Append(graphicFrame);

            // The table goes in after the frame is in the shape tree; the grid was attached above.
            graphicData.Append(_currentTable);
        }

        public override void NewPageFooter(int height, int spaceBefore, SDBColorData color, SDBLineData separator)
        {
        }
        public override void EndPageFooter()
        {
        }

        /// <summary>
        /// No-op: each slide is complete once its part and id exist, from NewPage.
        /// </summary>
        public override void EndPage()
        {
        }

        /// <summary>
        /// Must be called once, last. It removes the first entry of the slide list, which is one of
        /// the template's since NewPage appends after the last entry, and then writes the result to
        /// the output path.
        /// </summary>
        public override void EndDocument()
        {            
            SlideIdList slideIdList = _document.PresentationPart.Presentation.SlideIdList;

            SlideId slideId = slideIdList.ChildElements[0] as SlideId;
            slideIdList.RemoveChild(slideId);

            //Save elements
            _document.PresentationPart.Presentation.Save();

            // Close the document handle.
            _document.Dispose();

            // The document is disposed first so that the package is written into _content before
            // its bytes are copied out.
            File.WriteAllBytes(_outputFileName, _content.ToArray());
            _content.Dispose();
        }
    }
}
