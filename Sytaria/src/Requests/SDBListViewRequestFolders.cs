/*
 * Lists a study's request folders, each row wrapping an SDBRequestFolder with the folder template.
 * Load fills the rows and records the study. Adding, deleting, duplicating, reordering and
 * importing all work on that study, so Load must come first. Each change is applied to the study's
 * folder list and then mirrored in the row tags, keeping both orders the same. Setting the folder
 * property selects the matching row when it is listed.
 */
using System.Windows.Forms;
using SDBListView;
using Sytaria.Study;
using Sytaria.Misc;
using System.Collections;
using Sytaria.Utils;

namespace Sytaria.Requests
{
	public class SDBListViewRequestFolders : SDBListView.SDBListView
	{
		private Sytaria.Study.SDBStudy m_study;

		private SDBRequestFolder m_folder;
		public SDBRequestFolder folder
		{
			get { return m_folder; }
			set { m_folder = value; SetFolder( value ); }
		}
		
		private FStudyWorkbook m_wbk;
		public FStudyWorkbook WorkBook
		{
			set { m_wbk = value; }
			get { return m_wbk; }
		}

		public SDBListViewRequestFolders()
		{
			InitializeComponent();
		}

		public void Load( SDBStudy study )
		{
			Items.Clear();
			foreach ( SDBRequestFolder folder in study.folders )
			{
				ListViewItem item = Items.Add("");
				item.Tag = new SDBListViewItemWrapper( this, folder, SDBRequestFolderTemplate.Get() );
			}
			m_study = study;
		}

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			SDBRequestFolder folder = null;
			// If the study adds no folder, null is returned and no row is built.
			if ( ( folder = m_study.AddFolder() ) != null )
			{
				return new SDBListViewItemWrapper( this, folder, SDBRequestFolderTemplate.Get() );
			}
			return null;
		}

		public override void DeleteItems()
		{
			string title = SDBMessages.GetMessage( "Study.Folders.ConfirmDeleteTitle" );
			string message = SDBMessages.GetMessage( "Study.Folders.ConfirmDeleteMsg" );
			if ( MessageBox.Show( message, title, MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				base.DeleteItems();
			}
		}

		protected override bool DeleteTag(object tag)
		{
			// The study decides whether the folder can be removed.
			return m_study.RemoveFolder((SDBRequestFolder)tag);
		}

		private void InitializeComponent()
		{
		}

		public override void Import()
		{
			FImportFoldersDlg dlg = new FImportFoldersDlg( m_study );
			if (dlg.Display() == DialogResult.OK)
				Load(m_study);
		}

		protected override int Swap(int i, int j)
		{
			// The study's folders are swapped before the row tags, so rows i and j keep matching
			// them.
			m_study.SwapFolders( i, j );
			object org = Items[i].Tag;
			object copy = Items[j].Tag;
			Items[i].Tag = copy;
			Items[j].Tag = org;
			return j;
		}

		public override SDBListViewItemTemplate GetDefaultTemplate()
		{
			return SDBRequestFolderTemplate.Get();
		}

		public override bool PasteObject( IList copy, IList org)
		{
			try
			{
				SDBRequestFolder orgFolder = (SDBRequestFolder)org;
				SDBRequestFolder copyFolder = (SDBRequestFolder)copy;
								
				// Pasting between different studies replaces the copy's title and its requests
				// with clones of the original's; within the same study only the title is copied.
				if ( !orgFolder.study.Equals( copyFolder.study ) )
				{
					copyFolder.title = orgFolder.title;
					
					copyFolder.requests.Clear();
					foreach ( SDBRequest request in orgFolder.requests )	copyFolder.AddRequest( request.Clone() );
					
					return true;
				}
				else
				{
					copyFolder.title = orgFolder.title;
					return true;
				}
			}
			catch ( System.Exception e )
			{
				Logger.Error(e.ToString());
				return false;
			}
		}

		protected override SDBListViewItemWrapper CloneTag( int index, object from )
		{
			SDBRequestFolder org = (SDBRequestFolder)(((SDBListViewItemWrapper)from).data);
			SDBRequestFolder clone = org.Clone();
			if ( clone != null )
			{
				// The clone is placed in the study relative to the original folder.
				m_study.InsertFolder( org, clone );
				return new SDBListViewItemWrapper( this, clone, SDBRequestFolderTemplate.Get() );
			}
			return null;
		}

		private void SetFolder( SDBRequestFolder folder )
		{
			int index = FindObject( folder );
			// A folder not found among the rows (index -1) leaves the selection unchanged.
			if ( index != -1 )
			{
				Items[index].Selected = true;
			}
		}		
	}
}
