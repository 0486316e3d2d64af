/*
 * Wraps row data for the list view. GetValue returns the list element at the given index as it is,
 * with no conversion.
 */
namespace Sytaria.Functions
{
	using System.Windows.Forms;
    using SDBListView;

    public class SDBConstDisplayWrapper : SDBListViewItemWrapper
	{

		

	
		public SDBConstDisplayWrapper(global::SDBListView.SDBListView listView, System.Collections.IList data, SDBListViewItemTemplate template):base(listView, data, template)
		{

		
		}
		public override object GetValue(int index)
		{
            return m_data[index];
		}
 

	}

}
