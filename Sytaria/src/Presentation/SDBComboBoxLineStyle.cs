/*
 * A drop-down list that draws each item as a horizontal line whose thickness in pixels equals the
 * item's index. Item 0 shows only its background and item 3 shows a 3-pixel line; item text is
 * never drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Sytaria.Presentation
{
	public class SDBComboBoxLineStyle : ComboBox
	{

        #region constructor
        public SDBComboBoxLineStyle()
		{
			InitializeComponent();
		}
		#endregion
		
		#region implementation component
		private void InitializeComponent()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawItem += new DrawItemEventHandler(SDBComboBoxLineStyle_DrawItem);
		}
		#endregion
		
		#region events
		private void SDBComboBoxLineStyle_DrawItem(object sender, DrawItemEventArgs e)
		{
			if( e.Index>=0 ) {
				//selected
				bool selected = ((e.State&DrawItemState.Focus)==DrawItemState.Focus);
				if( selected ) {
					e.Graphics.FillRectangle(SystemBrushes.Highlight,e.Bounds);
				}
				else {
					e.Graphics.FillRectangle(SystemBrushes.Window,e.Bounds);
				}
				if( e.Index>0 ) {
					//draw
					Pen pen = null;
					// Half the row height, rounded up, serves as both the side inset and the
					// vertical position. A 15-pixel row gives 8, so the line runs from X+8 to the
					// right edge minus 8, at Y+8.
					int width = (int)Math.Ceiling((double)e.Bounds.Height/2.0);
					if( selected ) {
						pen = new Pen(SystemColors.HighlightText,e.Index);
						e.Graphics.DrawLine(pen,e.Bounds.X+width,e.Bounds.Y+width,e.Bounds.X+e.Bounds.Width-width,e.Bounds.Y+width); 
					}
					else {
						pen = new Pen(SystemColors.ControlText,e.Index);
						e.Graphics.DrawLine(pen,e.Bounds.X+width,e.Bounds.Y+width,e.Bounds.X+e.Bounds.Width-width,e.Bounds.Y+width); 
					}
					pen.Dispose();
				}
			}
		}
		#endregion
	}
}
