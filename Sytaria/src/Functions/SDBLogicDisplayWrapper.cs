/*
 * Wraps a logic line for display in the list view; GetValue reads the wrapped list directly by
 * index.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// SDBLogicDisplayWrapper.
	/// </summary>
	public class SDBLogicDisplayWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBLogicDisplayWrapper(SDBListView.SDBListView listView, System.Collections.IList data,
			SDBListView.SDBListViewItemTemplate template)
			: base(listView, data, template)
		{
		}

		public override object GetValue(int index)
		{
			return m_data[index];
		}
	}
}
