/*
 * List view for editing the logic lines of a variable. Each new row is an empty SDBLogicLine shown
 * through SDBLogicDisplayWrapper, using one template per view that holds an integer text box and
 * an operator drop-down.
 */
using System.Windows.Forms;

using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBListViewLogicValues.
	/// </summary>
	public class SDBListViewLogicValues : SDBListView.SDBListView
	{
		private SDBVariable m_variable;

		private void InitializeComponent()
		{
		}

		public SDBVariable Variable
		{
			get { return m_variable; }
			set { m_variable = value; }
		}

		private SDBLogicDisplayTemplate m_logicValuesTemplate = new SDBLogicDisplayTemplate();

		public SDBListViewLogicValues()
		{
			selectedColumn = 0;
		}

		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
		{
			SDBLogicLine lLine = null;
			lLine = new SDBLogicLine("","");

			return new SDBLogicDisplayWrapper(this,
				lLine, m_logicValuesTemplate);
		}

		protected override void ResetItem(int line, int column, object tag)
		{

			// Clears both the operand and the operator of the row's line; a null tag is ignored.
			if (tag != null)
				((SDBLogicLine)tag).ResetItem();
		}
		
	}

}
