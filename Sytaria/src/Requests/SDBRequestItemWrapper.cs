/*
 * Presents request items as a tree that starts collapsed. Child wrappers are created on request
 * from the item's children and reuse the parent's template.
 */
using System.Collections;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestItemWrapper : SDBListView.SDBListViewItemWrapper
	{

		public SDBRequestItemWrapper(SDBListView.SDBListView listView, System.Collections.IList data, SDBListView.SDBListViewItemTemplate template) : base(listView, data, template)
		{
			m_expanded = false;
		}

		public override object GetValue(int index)
		{
			return base.GetValue(index);
		}

		public override bool HasChildren()
		{
			// A request item has children only when its children list is non-empty.
			return ((SDBRequestItem)m_data).children.Count > 0;
		}

		public override int ChildrenCount()
		{
			return ((SDBRequestItem)m_data).children.Count;
		}

		public override SDBListView.SDBListViewItemWrapper WrappedChildAt(int index)
		{
			SDBRequestItem parent = (SDBRequestItem)m_data;
			SDBRequestItem child = (SDBRequestItem)parent.children[index];
			// first and last mark the child's position among its siblings, so an only child is
			// both.
			return new SDBRequestItemWrapper(m_listView, child, m_template) { first = (index == 0), last = (index == parent.children.Count - 1) };
		}
		public override bool IsChild()
		{
			// Null data or an item with no parent counts as top level.
			if (m_data != null && ((SDBRequestItem)m_data).parent != null)
				return true;
			return false;
		}
	}
}
