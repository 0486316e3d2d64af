/*
 * Drop-down list for editing the operator of a logic line. The constructor reads the and, or, xor
 * and except texts from the same embedded resource as SDBFunctionLogic, in the same order, so a
 * selected index matches the index that function uses. Load refills the items and selects the
 * line's current operator, and GetSelectedValue returns the chosen text.
 */
using System;
using System.Collections;
using System.Resources;
using System.Xml;
using System.Reflection;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// SDBListViewComboBoxListLogicOperator.
	/// </summary>
	public class SDBListViewComboBoxListLogicOperator : SDBListView.SDBListViewComboBoxList
	{
		protected ArrayList m_variables = new ArrayList();
		public ArrayList m_logicOper = new ArrayList();

		public SDBListViewComboBoxListLogicOperator()
		{
			String data = null;
			ResourceManager rm = new ResourceManager("Sytaria.Resources.logicOperators", Assembly.GetExecutingAssembly());
			if (rm != null)
			{
				data = rm.GetString("Data");
			}
			XmlDocument operators = new XmlDocument();
			operators.LoadXml(data);
			m_logicOper.Add(operators.SelectSingleNode("//and/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//or/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//xor/text()").Value);
			m_logicOper.Add(operators.SelectSingleNode("//except/text()").Value);
		}

		public override void Load(int line, int column, SDBListView.SDBListViewItemWrapper data)
		{
			SDBLogicLine lLine = (SDBLogicLine)(data.data);
			this.Items.Clear();

			foreach(string s in m_logicOper)
			{
				this.Items.Add(s);
			}
			// An operator not in the list, such as an empty one, leaves no operator explicitly
			// selected.
			if (m_logicOper.Contains(lLine.Operator))
			{
				this.SelectedIndex = m_logicOper.IndexOf(lLine.Operator);
			}
		}

		public override object GetSelectedValue()
		{        
			if (this.SelectedIndex >= 0)
				return m_logicOper[this.SelectedIndex];
			// An empty string is returned when nothing is selected.
			return "";
		}

    
	}
}
