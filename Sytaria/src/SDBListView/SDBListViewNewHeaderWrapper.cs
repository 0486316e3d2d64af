/*
 * Item wrapper that returns null for every column index, so its row carries no values.
 */
using System.Collections;

namespace SDBListView {
	public class SDBListViewNewHeaderWrapper : SDBListViewItemWrapper {
		public SDBListViewNewHeaderWrapper(SDBListView listView, IList data, SDBListViewItemTemplate template)
			: base(listView, data, template)
		{
		}

		public override object GetValue(int index) {
			return null;
		}
	}
}
