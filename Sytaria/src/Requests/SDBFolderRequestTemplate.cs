/*
 * Builds one static list-view item template whose editors are a header followed by an editor, and
 * hands it out through Get.
 */
#region Using
#endregion

namespace Sytaria.Requests
{
	public class SDBFolderRequestTemplate : SDBListView.SDBListViewItemTemplate
	{
		public SDBFolderRequestTemplate()
		{
			this.m_editors.Add(new SDBListView.SDBListViewHeader());
			this.m_editors.Add(new SDBListView.SDBListViewEditor());
		}

		//	get the folder request template
		public static SDBFolderRequestTemplate Get() 
		{
			return m_template; 
		}

		/// <summary>
		/// Created once at type initialization, so every Get call returns this same instance.
		/// </summary>
		private	static SDBFolderRequestTemplate m_template = new SDBFolderRequestTemplate();

	}
}
