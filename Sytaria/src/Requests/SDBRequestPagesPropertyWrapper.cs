/*
 * Shows one request property as a row. Column 0 holds the property label, and each further column
 * shows that property for one request item, with column n reading item n-1.
 */
using System.Collections;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestPagesPropertyWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBRequestPagesPropertyWrapper(int index, SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template)
			: base(listView, data, template)
		{
			m_index = index;
		}

		public override object GetValue(int column)
		{
			if (column == 0)
			{
				// The row index picks the label, so index 0 shows an empty label.
				return m_labels[m_index];
			}
			else
			{
				// For example, column 3 of row 1 reads property 1 of the third item.
				SDBRequestItem item = (SDBRequestItem)m_data[column-1];
				if (item != null)
					return item[m_index];
			}
			return null;
		}

		public override void SetValue(int column, object value)
		{			
			// Column 0 is a fixed label and ignores edits.
			if (column > 0)
				((SDBRequestItem)m_data[column-1])[m_index] = value;
		}

		static string[] m_labels = new string[] { "" ,"Variable", "Expand", "Template" };

		private int m_index;
	}
}
