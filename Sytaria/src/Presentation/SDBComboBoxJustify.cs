/*
 * An owner-drawn combo box that shows each item as an icon from an assigned image list, followed
 * by the item's text. The item index doubles as the image index, so the images must line up with
 * the items. The list must be assigned through images before the box is drawn, because drawing
 * uses it without a check.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Sytaria.Presentation
{
	public class SDBComboBoxJustify : ComboBox
	{
		#region constuctor
		public SDBComboBoxJustify()
		{
			InitializeComponent();
		}
		#endregion
		
		#region implementation component
		private void InitializeComponent()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler(SDBComboBoxJustify_DrawItem);
		}
		#endregion
		
		#region Members
		private ImageList m_imageList;
		public ImageList images {
			set { SetImageList(value); }
		}
		#endregion
		
		#region events
		/// <summary>
		/// Items are cast to string, so only string items can be added. The text starts right after
		/// the image, for example at X+16 for 16-pixel images. The focus flag decides which
		/// highlight colours are used.
		/// </summary>
		private void SDBComboBoxJustify_DrawItem(object sender, DrawItemEventArgs e)
		{
			//draw only if an item
			if( e.Index>=0 ) {
				//selected
				bool selected = ((e.State&DrawItemState.Focus)==DrawItemState.Focus);
				if( selected ) {
					e.Graphics.FillRectangle(SystemBrushes.Highlight,e.Bounds);
				}
				else {
					e.Graphics.FillRectangle(SystemBrushes.Window,e.Bounds);
				}
				//draw image
				m_imageList.Draw(e.Graphics,e.Bounds.X, e.Bounds.Y, e.Index);
				//draw text
				if( selected ) {
					e.Graphics.DrawString((string)Items[e.Index],Font,SystemBrushes.HighlightText,(float)(e.Bounds.X + m_imageList.ImageSize.Width),(float)e.Bounds.Y);
				}
				else {
					e.Graphics.DrawString((string)Items[e.Index],Font,SystemBrushes.WindowText,(float)(e.Bounds.X + m_imageList.ImageSize.Width),(float)e.Bounds.Y);
				}
			}
		}
		#endregion
		
		#region methods
		private void SetImageList(ImageList list)
		{
			m_imageList = list;
		}
		#endregion
	}
}
