/*
 * Fills the editor list for request-item rows with six editors, one per position, in the order
 * they are added.
 */
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestItemTemplate : SDBListView.SDBListViewItemTemplate
	{
		public SDBRequestItemTemplate()
		{
			m_editors.Add(new SDBListViewHeaderRequestItem());

			m_editors.Add(new SDBListViewOpenCloseButtonRequestItemVariable(new FRequestItemVariableEditor()));
			m_editors.Add(new SDBListViewCheckBoxRequestItemExpand());
			m_editors.Add(new SDBListViewComboBoxRequestItemModel2());
			m_editors.Add(new SDBListViewTextBoxBase());
			m_editors.Add(new SDBListViewCheckBoxRequestItemPageBreak());
		}
	}

}
