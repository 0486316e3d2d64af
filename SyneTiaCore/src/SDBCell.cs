/*
 * Describes one output-table cell: text, size and column span, plus a style and font that the
 * setters store as new copies of what they receive, while the grid position is fixed at
 * construction.
 */
using Sytaria.SDBGraphics;

namespace SyneTia.Core
{
	/// <summary>
	/// Cellule d'un tableau de sortie.
	/// </summary>
	public class SDBCell : SDBFormatterObject
	{
		#region Champs
		public string Text;
		public string Width;
		public string Height;
		public int Colspan;
		public readonly int Column;
		public readonly int Row;

		private SDBTableCellStyle _style;
		private SDBFontData _font;
		#endregion

		#region Propriétés
		public SDBTableCellStyle Style
		{
			get{return _style;}
			set{_style = new SDBTableCellStyle(value);}
		}
		public SDBFontData Font
		{
			get{return _font;}
			set{_font = new SDBFontData(value);}
		}
		#endregion

		#region Constructeurs
		public SDBCell (string text, string width, SDBTableCellStyle style, SDBFontData font)
		{
			Text = text;
			Width = width;
			Style = new SDBTableCellStyle(style);
			Font = new SDBFontData(font);
		}
		/// <summary>
		/// Only this constructor sets Row and Column; cells made by the other constructor stay at
		/// 0, 0.
		/// </summary>
		public SDBCell (int row, int column)
		{
			Row = row;
			Column = column;
		}
		#endregion
	}
}
