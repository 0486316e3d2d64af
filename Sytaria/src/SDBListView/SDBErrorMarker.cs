/*
 * Marks one row at a time through its item's Checked state. Set unchecks the previous row if its
 * index is still in range, checks the new row, whose index must be valid for that list, and
 * repaints each changed row at once. Passing a null list only clears the mark.
 */
namespace SDBListView
{
	/// <summary>
	/// Summary description for SDBErrorMarker.
	/// </summary>
	public class SDBErrorMarker
	{
		private SDBListView		m_list;
		private	int				m_index;
		public SDBListView list { get { return m_list; }}
		public int index { get { return m_index; }}

		public SDBErrorMarker()
		{
		}

		public void Set(SDBListView l, int i) 
		{
			if(null != m_list && m_index >= 0 && m_index < m_list.Items.Count && m_list.Items[m_index].Checked) 
			{
				m_list.Items[m_index].Checked = false;
				m_list.Invalidate(m_list.GetItemRect(m_index));
				m_list.Update();
			}
			m_list = l;
			m_index = i;
			if(null != m_list) 
			{
				m_list.Items[m_index].Checked = true;
				m_list.Invalidate(m_list.GetItemRect(m_index));
				m_list.Update();
			}
		}
	}


}
