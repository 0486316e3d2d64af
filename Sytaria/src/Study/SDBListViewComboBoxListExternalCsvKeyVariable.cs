/*
 * Fills the drop-down for a CSV key's variable cell with the key's candidate variable names and
 * preselects the one the key already uses.
 */
using System;
using System.Collections;
using SDBListView;

namespace Sytaria.Study
{
	public class SDBListViewComboBoxListExternalCsvKeyVariable : SDBListViewComboBoxList
	{
		public SDBListViewComboBoxListExternalCsvKeyVariable()
		{
		}

		public override void Load(int line, int column, SDBListViewItemWrapper data)
		{
			SDBExternalCsvKey k = (SDBExternalCsvKey)(object)data.data;
			// Both lists are cleared first so reopening the editor does not append duplicates.
			Items.Clear();
			m_variables.Clear();
			// Check in base variables
			foreach (SDBVariable v in k.Variables)
			{
				Items.Add(v.name);
				m_variables.Add(v.name);
			}
			// Items come from Variables but the index from VariablesNames, so both must hold the
			// same names in the same order.
			if (k.VariablesNames.Contains(k.Variable)) 
				SelectedIndex = k.VariablesNames.IndexOf(k.Variable);
		}

		public override object GetSelectedValue()
		{
			// With no selection (index -1) an empty string is returned.
			return (this.SelectedIndex >= 0) ? m_variables[this.SelectedIndex] : "";
		}

		protected System.Collections.ArrayList m_variables = new System.Collections.ArrayList();
	}
}
