/*
 * A list view of the text styles in an index-styles collection, one row per style. Its only column
 * shows sample text drawn in that style and indented by the style's indent level. The public
 * methods act on the selected rows: InitFromSelection reads the font and colour of the first one
 * to seed a picker, while SetFont, SetAlignment and Indent write into every selected style's data.
 * Rows are not edited in place; changes go straight into the style objects that Load wrapped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;
using Sytaria.SDBGraphics;
using SyneTia.Core;
using Sytaria.Utils;

namespace Sytaria.Presentation
{
	public class SDBListViewIndexStyles : SDBListView.SDBListView
	{
		#region constructor
		public SDBListViewIndexStyles()
		{
		}
		#endregion
		
		#region methods
		/// <summary>
		/// Rows are appended to whatever the view already holds, so loading twice lists each style
		/// twice.
		/// </summary>
		public void Load( SDBIndexStylesData styles )
		{
			foreach( Sytaria.SDBGraphics.SDBTextWithStyle data in (SDBCollection)styles ) {
				ListViewItem item = this.Items.Add("");
				item.Tag = new SDBListViewIndexStylesItemWrapper(this, data, SDBListViewIndexStylesItemTemplate.Get());
			}
		}
		
		/// <summary>
		/// With nothing selected, the view's own font and colour are returned. With several rows
		/// selected, only the first one counts.
		/// </summary>
		public void InitFromSelection( out Font font, out Color color )
		{
			//default
			font = this.Font;
			color = this.ForeColor;
			
			//only one seelcted
			foreach( ListViewItem item in this.SelectedItems ) {
				Sytaria.SDBGraphics.SDBTextWithStyle data = ((SDBListViewIndexStylesItemWrapper)item.Tag).data as Sytaria.SDBGraphics.SDBTextWithStyle ;
				font = new Sytaria.SDBGraphics.SDBFont(data.fontData).font;
				color = data.fontData.color.color;
				break;
			}
		}
		
		public void SetFont( Font font, Color color )
		{
			foreach( ListViewItem item in this.SelectedItems ) {
				Sytaria.SDBGraphics.SDBTextWithStyle data = ((SDBListViewIndexStylesItemWrapper)item.Tag).data as Sytaria.SDBGraphics.SDBTextWithStyle ;
				data.fontData.SetFont(font,color);
			}
		}
		
		public void SetAlignment( StringAlignment alignment )
		{
			foreach( ListViewItem item in this.SelectedItems ) {
				Sytaria.SDBGraphics.SDBTextWithStyle data = ((SDBListViewIndexStylesItemWrapper)item.Tag).data as Sytaria.SDBGraphics.SDBTextWithStyle ;
				data.fontData.stringFormat.Alignment = alignment;
			}
		}
		
		/// <summary>
		/// A step that would take the indent below zero is refused. Indent 1 moved by -2 would be
		/// -1, so it stays 1, while indent 3 moved by -2 becomes 1.
		/// </summary>
		public void Indent( int by )
		{
			foreach( ListViewItem item in this.SelectedItems ) {
				Sytaria.SDBGraphics.SDBTextWithStyle data = ((SDBListViewIndexStylesItemWrapper)item.Tag).data as Sytaria.SDBGraphics.SDBTextWithStyle ;
				int nb = data.indent+by;
				if( nb>=0 ) {
					data.indent = nb;
				}
			}
		}

		#endregion
		
		#region template
		public class SDBListViewIndexStylesItemTemplate : SDBListViewItemTemplate
		{
			#region Constructor
			private static SDBListViewIndexStylesItemTemplate m_template = new SDBListViewIndexStylesItemTemplate();
			public SDBListViewIndexStylesItemTemplate():base()
			{
				m_editors.Add(new SDBListViewIndexStylesLineEditor());
			}
			#endregion
			#region methods
			public static SDBListViewIndexStylesItemTemplate  Get() { return m_template; }
			#endregion
		}
		#endregion
	
		#region wrapper
		public class SDBListViewIndexStylesItemWrapper : SDBListViewItemWrapper
		{
			#region constructor
			public SDBListViewIndexStylesItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template):base(listView, data, template)
			{
			}
			#endregion
		}
		#endregion

		#region editor
		public class SDBListViewIndexStylesLineEditor : SDBListViewTextWithStyleEditor
		{
			/// <summary>
			/// Returning false keeps every row of this column from being edited in place.
			/// </summary>
			public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
			{
				return false;
			}
			
			/// <summary>
			/// The row data is cast straight to SDBTextWithStyle, so rows must wrap style objects.
			/// </summary>
			public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
			{
				Sytaria.SDBGraphics.SDBTextWithStyle textWithStyle = (Sytaria.SDBGraphics.SDBTextWithStyle)(object)data.data;
				
				//font
				Sytaria.SDBGraphics.SDBFontData fontData = textWithStyle.fontData;
				// Bold picks the base style, and italic, underline and strike-out are OR-ed onto
				// it, so all four can combine.
				FontStyle fontStyle;
				if( fontData.bold ) {
					fontStyle = FontStyle.Bold ;
				}
				else {
					fontStyle = FontStyle.Regular ;
				}
				if( fontData.italic ) {
					fontStyle |= FontStyle.Italic ;
				}
				if( fontData.underline ) {
					fontStyle |= FontStyle.Underline ;
				}
				if( fontData.strikeOut ) {
					fontStyle |= FontStyle.Strikeout ;
				}
				// The font is built from family, size and style flags and is disposed after drawing.
				Font f = new Font(fontData.family, (float)fontData.size, fontStyle);
				
				//string format
				StringFormat format = new StringFormat();
				// Text stays on one line and ends in an ellipsis when too wide, with alignment
				// taken from the style.
				format.FormatFlags = StringFormatFlags.NoWrap;
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.Alignment = fontData.stringFormat.Alignment;
				
				//indent
				int indent = (int)Math.Round(g.MeasureString(" ",f).Width*textWithStyle.indent);
				itemRect.X += indent ;
				itemRect.Width -= indent ;
				
				//draw
				if( itemRect.Width>0 ) {
					Brush draw = new SolidBrush(fontData.color.color);
					g.DrawString(textWithStyle.text,f,draw,itemRect,format);
					draw.Dispose();
				}
				f.Dispose();
				format.Dispose();
			}
		}
		#endregion

	}
}
