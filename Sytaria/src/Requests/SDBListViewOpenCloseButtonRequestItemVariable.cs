/*
 * Shows a request item's variable text with a button square at the right of the cell. Clicking
 * that button opens the workbook's request-item variable editor for the row. Child rows are
 * indented by one row height, and items whose labels filter holds labels are drawn in italics.
 */
using System.Windows.Forms;
using Sytaria.Models;
using SDBListView;
using System.Drawing;
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBListViewOpenCloseButtonRequestItemVariable : SDBListViewEditor
	{
		protected SDBListViewButtonEditorDlg m_form;

		public SDBListViewOpenCloseButtonRequestItemVariable ( SDBListViewButtonEditorDlg form )
		{
			// Text is drawn left-aligned in the cell.
			m_alignment = StringAlignment.Near;
			m_form = form;
		}

		public override string GetDisplayText ( int line, int column, SDBListViewItemWrapper data )
		{
			SDBRequestItem item = (SDBRequestItem)(data.data);
			if ( item != null )
			{
				return item.variable;
			}
			return null;
		}

		public override void Draw( Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data )
		{
			if ( isVisible( line, column, data ) )
			{
				if ( data != null )
				{
					Rectangle rectText = itemRect;
					Rectangle rectButton = itemRect;
					// The button square sits flush with the cell's right edge and is as wide as
					// the row is high.
					rectButton.X = itemRect.Width + itemRect.X - itemRect.Height;
					rectButton.Width = rectButton.Height;

					if ( data.IsChild() )
					{
						rectText.X += rectText.Height;
						// Child rows lose one row height on the left for indentation and one on
						// the right for the button.
						rectText.Width -= 2*rectText.Height;
					}
					else
					{
						rectText.Width -= rectText.Height;
					}

					SDBRequestItem item = data.data as SDBRequestItem;
					if ( item != null && item.labelsFilter != null && item.labelsFilter.labels.Count > 0 )
					{
						FontStyle style = font.Style;
						style |= FontStyle.Italic;
						using ( Font font1 = new Font( font, style ) )
						{
							base.Draw( g, font1, brush, rectText, line, column, data );
						}
					}
					else
					{
						base.Draw( g, font, brush, rectText, line, column, data );
					}
					if ( isEnabled( line, column, data ) )
					{
						ControlPaint.DrawButton( g, rectButton, ButtonState.Normal );
					}
				}
			}
		}

		public override DialogResult Click ( int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data )
		{
			m_line = line;
			m_column = column;

			DialogResult result = DialogResult.OK;
			if ( isVisible( line, column, data ) )
			{
				Rectangle rc = data.listView.GetItemRect( line );
				// Opens the editor only for clicks past the first row height that land inside the
				// button square. With colX 100, colWidth 150 and 20-pixel rows, mx must exceed
				// 230. The editor's result is returned; any other click gives OK.
				if ( ( mx - colX ) >= rc.Height && isEnabled( line, column, data ) && mx > colX + colWidth - rc.Height )
				{
					result = FStudyWorkbook.GetWorkbook( data.listView ).GetRequestItemVariableEditor().Display( data.listView.Items[line].Tag );	
				}
			}
			return result;
		}

		public override bool AllowCopy()
		{
			return true;
		}

		public override bool AllowPaste()
		{
			return true;
		}

		public override bool AllowReset()
		{
			return true;
		}
	}
}
