/*
 * List view that shows a study's errors, one row per SDBError, each drawn through the shared error
 * template.
 */
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Misc
{
	public class SDBListViewErrors:SDBListView.SDBListView
	{
		private SDBErrorTemplate m_template=SDBErrorTemplate.Get();
		private SDBStudy m_study=null;

		public SDBStudy study
		{
			get
			{
				return m_study;
			}
			set
			{
				m_study=value;
			}
		}

		public SDBListViewErrors():base()
		{}

		/// <summary>
		/// Rebuilds every row from scratch; study must be set first, since a null study throws
		/// here. Row text stays empty and the wrapper in Tag carries the error.
		/// </summary>
		public override void Reload()
		{
			Items.Clear();
			foreach(SDBError item in m_study.errors)
			{
				Items.Add("").Tag=new SDBErrorWrapper(this,item,m_template);
			}

		}

		public override SDBListView.SDBListViewItemTemplate GetDefaultTemplate()
		{
			return m_template;
		}
	}
}
