/*
 * Binds one row's data to a list view and template, passing everything unchanged to the base
 * list-view wrapper.
 */
using System.Collections.Generic;
using System.Collections;

namespace Sytaria.Misc
{
	public class SDBErrorWrapper:SDBListView.SDBListViewItemWrapper
	{
		public SDBErrorWrapper(SDBListView.SDBListView listView,IList data,SDBListView.SDBListViewItemTemplate template):
			base(listView,data,template)
		{}
	}
}
