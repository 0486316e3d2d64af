/*
 * Supplies the five editors for variable rows from one shared instance. The level editor at
 * position 2 can be removed and put back in the same place.
 */
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestItemVariableTemplate : SDBListView.SDBListViewItemTemplate
	{
		public SDBRequestItemVariableTemplate()
		{
			m_editors.Add(new SDBListView.SDBListViewHeader());
			m_editors.Add(new SDBListViewLabelRequestItemVariableName());
			m_editors.Add(new SDBListView.SDBListViewEditor());
			m_editors.Add(new SDBListView.SDBListViewEditor());
			m_editors.Add(new SDBListView.SDBListViewEditor());
		}

		private static SDBRequestItemVariableTemplate m_template = new SDBRequestItemVariableTemplate();

		public static SDBRequestItemVariableTemplate Get()
		{
			return m_template;
		}
		/// <summary>
		/// Non-null exactly while the level editor is hidden; it holds that editor so ShowLevels
		/// can reinsert it.
		/// </summary>
		private SDBListView.SDBListViewEditor m_levelsEditor;

		public void HideLevels()
		{
			// The null check makes repeat calls do nothing instead of removing a second editor.
			if (m_levelsEditor == null)
			{
				m_levelsEditor = (SDBListView.SDBListViewEditor)m_editors[2];
				m_editors.RemoveAt(2);
			}
		}

		public void ShowLevels()
		{
			if (m_levelsEditor != null)
			{
				// Reinserting at 2 restores the order that the constructor built.
				m_editors.Insert(2, m_levelsEditor);
				m_levelsEditor = null;
			}
		}

	}
}
