/*
 * Combo list offering the four item positions and selecting the one stored on the row's model
 * item.
 */
using System;
using System.Windows.Forms;

using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModelItemsPlace : SDBListViewComboBoxList
	{
		public SDBListViewComboBoxListModelItemsPlace() : base()
		{
			Items.Add(EModelItemPosition.NONE);
			Items.Add(EModelItemPosition.P1);
			Items.Add(EModelItemPosition.P2);
			Items.Add(EModelItemPosition.P3);
		}

		public override void Load(int line, int column, SDBListViewItemWrapper data)
		{
			try
			{
			    // The position is cast straight to an index, so its integer value must match the
			    // order added in the constructor; any exception is logged rather than thrown.
			    SelectedIndex = (int) ((SDBModelItem) data.data).position;
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}
		}
	}
}
