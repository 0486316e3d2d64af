/*
 * Supplies the five editors used for occurrence rows from one shared instance returned by Get, so
 * changes made through HideLevels reach every user of Get.
 */
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBRequestItemVariableOccurenceTemplate : SDBListView.SDBListViewItemTemplate
	{
		private static SDBRequestItemVariableOccurenceTemplate m_template = new SDBRequestItemVariableOccurenceTemplate();

		public SDBRequestItemVariableOccurenceTemplate()
		{
			m_editors.Add(new SDBListViewEmptyHeaderOccurence());
			m_editors.Add(new SDBListViewLabelOccurenceKey());
			m_editors.Add(new SDBListView.SDBListViewEditor());
			m_editors.Add(new SDBListView.SDBListViewEditor());
			m_editors.Add(new SDBListView.SDBListViewEditor());
		}

		public static SDBRequestItemVariableOccurenceTemplate Get()
		{
			return m_template;
		}

		public void HideLevels()
		{
			// Each call removes whatever editor currently sits at position 2, with no guard
			// against repeat calls.
			m_editors.RemoveAt(2);
		}

	}
}
