/*
 * Wraps a data list for the list view, with GetValue reading each value straight from that list by
 * position.
 */
using System.Collections;
using SDBListView;

namespace Sytaria.Functions
{
	public class SDBArithmDisplayWrapper : SDBListViewItemWrapper
	{
    override public object GetValue(int index)
    {
      return m_data[index];
    }

    /// <summary>
    /// All setup is passed to the base constructor.
    /// </summary>
    public SDBArithmDisplayWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView, data, template)
		{
		}
	}
}
