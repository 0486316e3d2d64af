/*
 * A list-view editor for header/footer data, where each row is one line and columns 1 to 3 are
 * that line's three cell expressions. Load attaches a wrapper to each row that exposes the line's
 * cells. Inserts and deletes in the view are mirrored into the data's line list through NewTag and
 * DeleteTag. The expression editor maps a view column to a cell, draws the expression in the
 * cell's own font and opens a modal dialog on double-click.
 */
using System.Windows.Forms;
using SDBListView;
using System.Collections;
using SyneTia.Core;
using System.Drawing;
using Sytaria.Presentation.Expressions;

namespace Sytaria.Presentation
{
	public class SDBListViewHeaderFooter : SDBListView.SDBListView

	{
		#region constructor
		public SDBListViewHeaderFooter()
		{
		}
		#endregion

		#region data
		private Sytaria.Presentation.Data.SDBHeaderFooterData m_data;
		#endregion
		
		#region methods
		public void Load( Sytaria.Presentation.Data.SDBHeaderFooterData data )
		{
			m_data = data;
			Items.Clear();
			if( data!=null ) {
				foreach( Data.SDBHeaderFooterLineData line in data.lines ) {
					ListViewItem item = Items.Add("");
					item.Tag = new SDBListViewHeaderFooterItemWrapper(this, line, SDBListViewHeaderFooterItemTemplate.Get());
				}
			}
		}
		#endregion

		#region override
		/// <summary>
		/// The new line is inserted into the data at the same position as the new row, which keeps
		/// rows and lines aligned. Without loaded data no tag is made and null is returned.
		/// </summary>
		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
		{
			if( m_data!=null ) {
				Sytaria.Presentation.Data.SDBHeaderFooterLineData line = new Sytaria.Presentation.Data.SDBHeaderFooterLineData();
				m_data.lines.Insert(index, line);
				return new SDBListViewHeaderFooterItemWrapper(this, line, SDBListViewHeaderFooterItemTemplate.Get());
			}
			return null;
		}

		/// <summary>
		/// Removal goes by the tag object, and true is returned whatever the list did.
		/// </summary>
		protected override bool DeleteTag(object tag)
		{
			m_data.lines.Remove(tag);	
			return true;
		}		
		//reset
		protected override void ResetItem(int line, int column, object tag)
		{
			// Column 1 clears cell 0 and column 3 clears cell 2. The cast to object makes this a
			// plain reference null check.
			Data.SDBHeaderFooterLineData val = (Data.SDBHeaderFooterLineData)tag;
			if( (object)val!=null ) {
				val.cols[column-1].expression = "";
			}
		}
		#endregion
		
		#region template
		/// <summary>
		/// Column 0 uses the line editor and columns 1 to 3 each use an expression editor. The
		/// single static template is shared by every row.
		/// </summary>
		public class SDBListViewHeaderFooterItemTemplate : SDBListViewItemTemplate
		{
			#region constructor
			private static SDBListViewHeaderFooterItemTemplate m_template = new SDBListViewHeaderFooterItemTemplate();
			public SDBListViewHeaderFooterItemTemplate():base()
			{
				m_editors.Add(new SDBListViewHeaderLine());
				m_editors.Add(new SDBListViewHeaderFooterExpressionEditor());
				m_editors.Add(new SDBListViewHeaderFooterExpressionEditor());
				m_editors.Add(new SDBListViewHeaderFooterExpressionEditor());
			}			
			#endregion
			#region methods
			public static SDBListViewHeaderFooterItemTemplate  Get() { return m_template; }
			#endregion
		}
		#endregion
		#region wrapper
		public class SDBListViewHeaderFooterItemWrapper : SDBListViewItemWrapper
		{
			#region constructor
			public SDBListViewHeaderFooterItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template):base(listView, data, template)
			{
			}
			#endregion
			
			#region overrides
			/// <summary>
			/// Index 0 is the line column and yields 0. An index n above 0 reads element n-1, so
			/// column 2 reads cell 1.
			/// </summary>
			public override object GetValue(int index)
			{
				if( index>0 )
					return m_data[index-1] ; //skip separator
				return 0;
			}
			#endregion
		}
		#endregion
	}
	
	//expression editor
	public class SDBListViewHeaderFooterExpressionEditor : SDBListView.SDBListViewTextWithStyleEditor
	{
		public SDBListViewHeaderFooterExpressionEditor():base()
		{
		}
		
		/// <summary>
		/// Only columns 1 to 3 map to cells, shifted down by one. Column 0 or anything beyond 3
		/// gives null, which the callers treat as nothing to show or edit.
		/// </summary>
		private Data.SDBHeaderFooterCellData GetCellData(SDBListView.SDBListViewItemWrapper data, int column)
		{
			if( column>0 && column<4 ) {
				column--;
				Sytaria.Presentation.Data.SDBHeaderFooterLineData line = (Sytaria.Presentation.Data.SDBHeaderFooterLineData)(object)data.data;
				if( (object)line!=null ) {
					return line.cols[column];
				}
			}
			return null;
		}
		
		public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
		{
			Data.SDBHeaderFooterCellData cellData = GetCellData(data,column);
			if( (object)cellData!=null ) {
				return cellData.expression;
			}
			return "";
		}
		
		public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data)
		{
			Data.SDBHeaderFooterCellData cellData = GetCellData(data,column);
			if( (object)cellData!=null ) {
				Sytaria.SDBGraphics.SDBFont f = new Sytaria.SDBGraphics.SDBFont(cellData.fontData);
				// A fresh font is built from the cell's font data on every paint and disposed
				// straight after.
				f.DrawString(g,cellData.expression,itemRect.X,itemRect.Y,itemRect.Width,itemRect.Height);
				f.Dispose();
			}
		}

		/// <summary>
		/// The dialog is given the cell data itself and shown modally, and 0 is returned either
		/// way.
		/// </summary>
		public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data)
		{
			Data.SDBHeaderFooterCellData cellData = GetCellData(data,column);
			if( (object)cellData!=null ) {
				FHeaderFooterExpressionEditor f = new FHeaderFooterExpressionEditor(cellData);
				f.ShowDialog();
			}
			return 0;
		}
		
		public override bool AllowReset()
		{
			return true;
		}
	}
}
