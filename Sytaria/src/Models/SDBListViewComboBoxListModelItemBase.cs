/*
 * Fills a combo list with the items of the row's model that may serve as a base and preselects the
 * row's current base. Find lets a typed character jump to an item by the first digit of its
 * number.
 */
using System;
using System.Windows.Forms;

using SDBListView;

namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModelItemBase : SDBListViewComboBoxList
	{
		public SDBListViewComboBoxListModelItemBase() : base()
		{
		}
		public override void Load(int line, int column, SDBListViewItemWrapper data)
		{
			int	i = -1;

			SDBModelItem item = (SDBModelItem) data.data;
			SDBModel	model = item.model;

			Items.Clear();

			// add the model items that can be used as a base
			for(int j = 0; j < model.Items.Count; j++)
			{
				SDBModelItem modelItem = (SDBModelItem) model.Items[j];

				EModelItemOption modelItemOption = modelItem.option;
				
				// Only items whose option is T, C, NT, A or NB are offered; an item with any other
				// option is skipped.
				if( modelItemOption == EModelItemOption.T)
				{
				}
				else if( modelItemOption == EModelItemOption.C)
				{
				}
				else if( modelItemOption == EModelItemOption.NT)
				{
				}
				else if( modelItemOption == EModelItemOption.A)
				{
				}
				else if( modelItemOption == EModelItemOption.NB)
				{
				}
				else
				{
					continue;
				}

				// Items.Count before the Add is the index this item is about to take; if several
				// items match lbase, the last one is selected.
				if(modelItem.number == item.lbase)
				{
					i = Items.Count;
				}

				Items.Add(modelItem);
			}

			// selects the current base
			if(i >= 0)
			{
				SelectedIndex = i;
			}
		}
	
		public override int Find(char c)                 
		{
			// The search starts just after the selection and wraps to the start. With 5 items,
			// selection 3 and c '2', indexes 4, 0, 1, 2, 3 are tested in that order; with no
			// selection (-1) it starts at 0. It returns -1 when nothing matches.
			int i = this.SelectedIndex + 1;

			if(i >= this.Items.Count)
			{
				i = 0;
			}

			for(int j = i; j < this.Items.Count; j++)
			{
				if(Convert.ToString(((SDBModelItem) Items[j]).number)[0] == c)
				{
					return j;
				}
			}

			for(int j = 0; j < i; j++)
			{
				if(Convert.ToString(((SDBModelItem) Items[j]).number)[0] == c)
				{
					return j;
				}
			}

			return -1;
		}
	
	}
}
