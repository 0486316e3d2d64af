/*
 * A row wrapper whose GetValue returns m_data[index] as it is, so an index outside the list
 * throws.
 */
namespace Sytaria.Functions
{
	public class SDBRecodDisplayWrapper : SDBListView.SDBListViewItemWrapper
	{
		public SDBRecodDisplayWrapper(SDBListView.SDBListView listView,System.Collections.IList data,SDBListView.SDBListViewItemTemplate template) : base(listView,data,template)
		{
		}
		public override object GetValue(int index) 
		{
			return m_data[index];
		}

	}
}
