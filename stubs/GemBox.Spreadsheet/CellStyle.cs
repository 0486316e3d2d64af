// Stand-in for the GemBox.Spreadsheet library, written over NPOI: the cell style members that
// the formatters set (font, borders, fill, indent, number format). ExcelFile turns them into NPOI
// cell styles when it saves.
using System.Drawing;

namespace GemBox.Spreadsheet
{
    /// <summary>
    /// Only three border line styles exist in this stub; the LineStyle of GemBox also has thick,
    /// dashed, dotted, double and other lines.
    /// </summary>
    public enum LineStyle { None, Thin, Medium }

    public enum IndividualBorder { Top, Bottom, Left, Right }

    public enum FillPatternStyle { None, Solid }

    /// <summary>
    /// GemBox also offers a VeryHidden state, which this stub lacks.
    /// </summary>
    public enum SheetVisibility { Visible, Hidden }

    public sealed class ExcelFont
    {
        public const int NormalWeight = 400;
        public const int BoldWeight = 700;

        public string Name { get; set; } = "Arial";
        public bool Italic { get; set; }
        public int Weight { get; set; } = NormalWeight;
        /// <summary>In twentieths of a point.</summary>
        public int Size { get; set; } = 200;
        public Color Color { get; set; } = Color.Black;
    }

    public sealed class CellBorder
    {
        public LineStyle LineStyle { get; set; }
        public Color LineColor { get; set; } = Color.Black;
    }

    public sealed class CellBorders
    {
        private readonly CellBorder[] _borders = { new CellBorder(), new CellBorder(), new CellBorder(), new CellBorder() };

        public CellBorder this[IndividualBorder border]
        {
            get { return _borders[(int) border]; }
        }
    }

    public sealed class FillPattern
    {
        public FillPatternStyle PatternStyle { get; set; }
        public Color PatternForegroundColor { get; set; }

        public void SetSolid(Color color)
        {
            PatternStyle           = FillPatternStyle.Solid;
            PatternForegroundColor = color;
        }
    }

    public sealed class CellStyle
    {
        public ExcelFont Font { get; } = new ExcelFont();
        public CellBorders Borders { get; } = new CellBorders();
        public FillPattern FillPattern { get; } = new FillPattern();
        public int Indent { get; set; }
        /// <summary>Spreadsheet number format; null keeps the general format.</summary>
        public string NumberFormat { get; set; }

        internal string Key
        {
            get
            {
                string key = string.Join("|", Font.Name, Font.Italic, Font.Weight, Font.Size, Font.Color.ToArgb(), Indent, NumberFormat,
                        FillPattern.PatternStyle, FillPattern.PatternForegroundColor.ToArgb());
                for (int i = 0; i < 4; i++)
                {
                    key += "|" + Borders[(IndividualBorder) i].LineStyle + "|" + Borders[(IndividualBorder) i].LineColor.ToArgb();
                }
                return key;
            }
        }
    }
}
