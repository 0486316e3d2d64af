using Sytaria.SDBGraphics;

namespace SyneTia.Core
{
	/// <summary>
	/// Possible bordures des cellules de tableau.
	/// </summary>
	public enum	ESDBTableCellBorder
	{
		/// <summary>
		/// Aucune border
		/// </summary>
		NONE,
		/// <summary>
		/// Border intérieure
		/// </summary>
		INTERNAL,
		/// <summary>
		/// Border extérieure
		/// </summary>
		EXTERNAL,
	}
	/// <summary>
	/// Description de l'apparence d'une cellule dans un tableau CrossTabs
	/// </summary>
	public class SDBTableCellStyle
	{
		#region Champs
		public ESDBTableCellBorder	BorderLeft;
		public ESDBTableCellBorder	BorderRight;
		public ESDBTableCellBorder	BorderTop;
		public ESDBTableCellBorder	BorderBottom;
		public SDBColorData			Background;
		public SDBColorData			Foreground;
		#endregion

		#region Constructeurs
		public SDBTableCellStyle()
		{
		}
		/// <summary>
		/// Copies borders and makes new copies of the colors. A null source gives an empty style
		/// with every border NONE.
		/// </summary>
		public SDBTableCellStyle (SDBTableCellStyle from)
		{
			if (from!=null)
			{
				this.BorderLeft = from.BorderLeft;
				this.BorderRight = from.BorderRight;
				this.BorderTop = from.BorderTop;
				this.BorderBottom = from.BorderBottom;
				if (from.Background != null)
				{
					this.Background = new SDBColorData(from.Background);
				}
				if (from.Foreground != null)
				{
					this.Foreground = new SDBColorData(from.Foreground);
				}
			}
		}
		#endregion

		#region Méthodes
		/// <summary>
		/// Clears the borders and background. Foreground is kept.
		/// </summary>
		public void Reset()
		{
			this.BorderLeft = ESDBTableCellBorder.NONE;
			this.BorderRight = ESDBTableCellBorder.NONE;
			this.BorderTop = ESDBTableCellBorder.NONE;
			this.BorderBottom = ESDBTableCellBorder.NONE;
			this.Background = null;
		}
		#endregion
	}
}
