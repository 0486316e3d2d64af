/*
 * Column layout for logic rows: the first column edits the operand with an integer text box and
 * the second edits the operator with the operator drop-down.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// SDBLogicDisplayTemplate.
	/// </summary>
	public class SDBLogicDisplayTemplate : SDBListView.SDBListViewItemTemplate
	{
		public SDBLogicDisplayTemplate()
		{
			m_editors.Add(new SDBListView.SDBListViewTextBoxInt());
			m_editors.Add(new SDBListViewComboBoxLogicOperator());	

		}

		public static SDBLogicDisplayTemplate Get()
		{
			return m_template;
		}

		/// <summary>
		/// Single shared instance returned by Get.
		/// </summary>
		private static SDBLogicDisplayTemplate m_template = new SDBLogicDisplayTemplate();

	}
}
