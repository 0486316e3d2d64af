/*
 * Editor whose Draw paints nothing; one shared instance is kept in a static field and returned by
 * Get, so callers can reuse it instead of constructing their own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SDBListView{
	/// <summary>
	/// Summary description for SDBListViewMarkerEditor.
	/// </summary>
	public class SDBListViewMarkerEditor: SDBListViewEditor
	{
		private static SDBListViewMarkerEditor m_marker = new SDBListViewMarkerEditor();
		
		public SDBListViewMarkerEditor(){}
	
		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect,
			int line, int column, SDBListViewItemWrapper data)
		{
		}
	
		public static SDBListViewMarkerEditor Get()
		{
			return m_marker;
		}
	}
}
