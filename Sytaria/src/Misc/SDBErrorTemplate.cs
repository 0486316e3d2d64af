/*
 * One shared list-view item template, returned by Get, that registers two editors, as many as the
 * values SDBError exposes.
 */
namespace Sytaria.Misc
{
	public class SDBErrorTemplate:SDBListView.SDBListViewItemTemplate
	{
		private static SDBErrorTemplate m_template=new SDBErrorTemplate();

		public SDBErrorTemplate()
		{
			m_editors.Add(new SDBListView.SDBListViewEditor());
			m_editors.Add(new SDBListView.SDBListViewEditor());
		}

		public static SDBErrorTemplate Get()
		{
			return m_template;
		}
	}
}
