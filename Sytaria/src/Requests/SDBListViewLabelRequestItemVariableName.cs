/*
 * Draws and handles clicks for a variable-name cell in a tree-like list. When the row has
 * children, a plus or minus square is drawn at the left, followed by the name. The font and color
 * come from the variable's topic when it has one. A click in the leftmost square toggles the row
 * open or closed.
 */
using System.Windows.Forms;
using System.Drawing;
using Sytaria.Study;
using Sytaria.SDBGraphics;
using Sytaria.Topics;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBListViewLabelRequestItemVariableName : SDBListViewEditor
	{
		public SDBListViewLabelRequestItemVariableName() : base()
		{
		}

		public override string GetDisplayText ( int line, int column, SDBListViewItemWrapper data )
		{
			if ( data != null )
			{
				// The wrapper is expected to be an SDBRequestItemVariableWrapper holding an
				// SDBVariable; arrays show their dimension, so "age" with dimension 3 reads
				// "age[3]".
				SDBVariable variable = (SDBVariable)(((SDBRequestItemVariableWrapper)data).data);
				if(variable.dimension > 1)
					return variable.name + "[" + variable.dimension.ToString() + "]";
				else
					return variable.name;
			}
			return "";
		}

		public override void Draw( Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data )
		{
			if ( isVisible( line, column, data ) )
			{
				if ( data != null )
				{
					SDBVariable variable = (SDBVariable)(data.data);
					SDBTopicData topicData = null;
					if ( variable != null )
					{
						topicData = variable.Topic;
					}
					if ( topicData != null )
					{
						SDBFontData fontData = topicData.fontData;
						FontStyle style = FontStyle.Regular; 
						if ( fontData.bold ) style = FontStyle.Bold;
						if ( fontData.italic ) style |= FontStyle.Italic;
						if ( fontData.underline ) style |= FontStyle.Underline;
						if ( fontData.strikeOut ) style |= FontStyle.Strikeout;

						// Replaces the caller's font and brush with ones built from the topic's
						// font settings.
						font = new Font( fontData.family, ( float ) fontData.size, style );
						brush = new SolidBrush( fontData.color.color );
					}
					Rectangle r = itemRect;
					// The plus/minus square is as wide as the row is high, and the text is shifted
					// right by the same amount.
					r.Width = itemRect.Height;

					itemRect.Width -= itemRect.Height;

					if ( data.HasChildren() )
					{
						if ( data.IsExpanded() )
						{
							SDBListViewEditor.DrawMinus( g, font, brush, r );
						}
						else
						{
							SDBListViewEditor.DrawPlus( g, font, brush, r );
						}
					}

					itemRect.X += itemRect.Height;
					base.Draw( g, font, brush, itemRect, line, column, data );

					if ( topicData != null )
					{
						// Only the font and brush made here from topic data are disposed; the
						// caller's own are left alone.
						font.Dispose();
						brush.Dispose();
					}
				}
			}
		}

		public override DialogResult Click( int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data )
		{
			m_line = line;
			m_column = column;

			DialogResult result = DialogResult.OK;
			if ( isVisible( line, column, data ) )
			{
				Rectangle itemRect = data.listView.GetItemRect( line );
				// Only clicks within the first row-height pixels toggle: with 18-pixel rows, a
				// click 10 pixels in toggles and one 30 pixels in does nothing. OK is returned
				// either way.
				if ( ( mx - colX ) < itemRect.Height )
				{
					data.listView.Toggle( line );
					result = DialogResult.OK;
				}
			}
			return result;
		}
	}
}
