using System.Collections;
using SDBListView;

namespace Sytaria.Models
{
	/// <summary>
	/// Row template of the models list. Editors follow the SDBModel columns: number, default flag,
	/// name.
	/// </summary>
	public class SDBModelTemplate : SDBListViewItemTemplate
	{
		private static SDBModelTemplate m_template = new SDBModelTemplate();

		public SDBModelTemplate()
		{
			m_editors.Add(new SDBListViewHeader());
			m_editors.Add(new SDBListViewCheckBoxModelSetAsDefault());
			m_editors.Add(new SDBListViewTextBox());
		}

		/// <summary>
		/// One shared template serves every row of every models list.
		/// </summary>
		public static SDBModelTemplate Get()
		{
			return m_template;
		}
	}

	public class SDBModelWrapper : SDBListViewItemWrapper
	{
		public SDBModelWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView, data, template)
		{
		}
	}
}
