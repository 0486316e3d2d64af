/*
 * Supplies the editors for the request property grid from one shared instance. The editor is
 * chosen by row rather than by column, except for the header column.
 */
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestPagesTemplate : SDBListView.SDBListViewItemTemplate
	{
		private static SDBRequestPagesTemplate m_template = new SDBRequestPagesTemplate();

		public SDBRequestPagesTemplate() : base()
		{
			m_editors.Add(new SDBListView.SDBListViewHeader());
			m_editors.Add(new SDBListViewButtonEditorRequestItemVariable(new FRequestItemVariableEditor()));
			m_editors.Add(new SDBListView.SDBListViewCheckbox());
			m_editors.Add(new SDBListViewComboBoxRequestItemModel1());
		}

		public static SDBRequestPagesTemplate Get()
		{
			return m_template;
		}

		public override SDBListView.SDBListViewEditor GetEditor(int line, int column)
		{
			if (column == 0)
				return (SDBListView.SDBListViewEditor)m_editors[0];
			else
				return (SDBListView.SDBListViewEditor)m_editors[line + 1];
		}

	}
}
