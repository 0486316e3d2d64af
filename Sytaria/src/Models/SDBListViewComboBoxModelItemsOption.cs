/*
 * Edits a model row's option. Picking the option the row already has does nothing. A different
 * option clears the base for M and NB and resets the heading text to the preference text for the
 * new option. It then lets the model clear bases that point at this row, and repaints the whole
 * list.
 */
using System.Windows.Forms;
using SDBListView;

using Sytaria.Utils;

using Sytaria.Misc;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewComboBoxModelItemsOption.
	/// </summary>
	public class SDBListViewComboBoxModelItemsOption : SDBListViewComboBox
	{
		public SDBListViewComboBoxModelItemsOption()
		{
			m_list = new SDBListViewComboBoxListModelItemsOption();
			m_list.SetEditor(this);
		}

		public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
		{
			if(value != null) 
			{
				SDBModelItem mi = (SDBModelItem)data.data;
				if(mi.option != (EModelItemOption)value) 
				{
					// The old option is kept because UpdateBases uses it to decide whether other
					// rows' bases must be cleared.
					EModelItemOption oldOption = mi.option;
					mi.option = (EModelItemOption)value;
					if(mi.option == EModelItemOption.M || mi.option == EModelItemOption.NB)
						mi.lbase = 0;
						
					mi.heading.text = SDBPreferences.instance.GetOptionText(mi.option.ToString());
					mi.model.UpdateBases(mi, oldOption);
					// The whole list is repainted, not one line, because other rows' bases may
					// have changed.
					data.listView.Invalidate();
					data.listView.Update();
				}
			}	
		}

	}
}
