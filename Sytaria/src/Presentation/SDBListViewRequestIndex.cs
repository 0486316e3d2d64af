/*
 * A list view over a request's index whose rows expose only their first column. The wrapper reads
 * and writes column 0 through the base class and treats every other column as empty. The shared
 * template pairs a header cell with a text-with-style editor.
 */
using System.Windows.Forms;
using SDBListView;
using SyneTia.Core;
using Sytaria.Requests;

namespace Sytaria.Presentation
{
	public class SDBListViewRequestIndex : SDBListView.SDBListView
	{
		public SDBListViewRequestIndex() : base()
		{
		}

		public void Load( SDBRequest request )
		{
			base.Items.Clear();
		}
	}

	public class SDBListViewRequestIndexWrapper : SDBListViewItemWrapper
	{
		public SDBListViewRequestIndexWrapper(SDBListView.SDBListView listView, System.Collections.IList data, SDBListViewItemTemplate template):base(listView, data,template)
		{
		}

		/// <summary>
		/// Columns other than 0 read as null.
		/// </summary>
		public override object GetValue(int index)
		{
			if( index == 0 ) {
				return base.GetValue(0);
			}
			return null;
		}
		
		/// <summary>
		/// Writes to columns other than 0 are dropped without notice.
		/// </summary>
		public override void SetValue(int index, object value)
		{
			if( index == 0 ) {
				base.SetValue(0,value);
			}
		}
	}

	public class SDBListViewRequestIndexTemplate : SDBListViewItemTemplate
	{
		static SDBListViewRequestIndexTemplate m_template = new SDBListViewRequestIndexTemplate();
		public static SDBListViewRequestIndexTemplate Get()
		{
			return m_template;
		}
		
		/// <summary>
		/// The constructor is protected, so outside code obtains the template through Get.
		/// </summary>
		protected SDBListViewRequestIndexTemplate() : base()
		{
			m_editors.Add( new SDBListViewHeader() );
			m_editors.Add( new SDBListViewTextWithStyleEditor() );
		}
	}
}
