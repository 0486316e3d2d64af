/*
 * Shared list-view row template with three editors, a checkbox followed by two plain editors,
 * returned by Get.
 */
using Sytaria.Misc;
using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Study
{
	public class SDBFormatValueDisplayTemplate : SDBListViewItemTemplate
	{
		private static SDBFormatValueDisplayTemplate m_template = new SDBFormatValueDisplayTemplate();
		public SDBFormatValueDisplayTemplate() : base()
		{
			m_editors.Add(new SDBListViewCheckbox());
			m_editors.Add(new SDBListViewEditor());
			m_editors.Add(new SDBListViewEditor());
		}
		public static SDBFormatValueDisplayTemplate Get()
		{
			return m_template;
		}
	}
}
