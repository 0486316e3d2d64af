/*
 * Lists the requests of one request folder, each row wrapping an SDBRequest with the
 * folder-request template. The folder property must be set before reloading, importing or adding
 * rows, since all of them read m_folder. Inserts, deletions, duplicates and reorders are first
 * applied to the folder's request list and then mirrored in the row tags. This keeps the row order
 * matching the folder's order.
 */
using System.Windows.Forms;
using SDBListView;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Requests
{
	public class SDBListViewFolderRequests : SDBListView.SDBListView
	{
		public SDBRequestFolder m_folder;
		public SDBRequestFolder folder
		{
			set {  m_folder = value; }
		}	

		public SDBListViewFolderRequests()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SelectedIndexChanged += new System.EventHandler(this.SDBListViewFolderRequests_SelectedIndexChanged);

		}

		private void SDBListViewFolderRequests_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ( SelectedItems.Count > 0 )
			{
				SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)(SelectedItems[0].Tag);
				SDBRequest request = (SDBRequest)( wrapper.data );
			}
		}

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			// The folder creates the new request at the new row's index, which keeps the two
			// orders aligned.
			SDBRequest request = m_folder.InsertRequest( index );
			return new SDBListViewItemWrapper( this, request, SDBFolderRequestTemplate.Get() );
		}

		protected override bool DeleteTag(object tag)
		{
			if ( tag != null )
			{
				// The request is removed from the folder it records as its own, and that folder's
				// answer is returned.
				SDBRequest request = (SDBRequest)tag;
				return request.folder.RemoveRequest( request );
			}
			return false;
		}

		public override void Reload()
		{
			Items.Clear();
			foreach ( SDBRequest request in m_folder.requests )
			{
				ListViewItem item = Items.Add("");
				item.Tag = new SDBListViewItemWrapper( this, request, SDBFolderRequestTemplate.Get() );
			}
			if ( Items.Count > 0 )
			{
				// After a reload the first request, if there is one, is selected.
				Items[0].Selected = true;
			}
		}

		public override void Import()
		{
			FImportRequestsDlg dlg = new FImportRequestsDlg( m_folder);
			if (dlg.Display() == DialogResult.OK)
				Reload();
		}

		protected override SDBListViewItemWrapper CloneTag( int index, object from )
		{
			SDBRequest org = (SDBRequest)(((SDBListViewItemWrapper)from).data);
			SDBRequest clone = org.Clone();
			// The copy gets ">>" before its title, so "Sales" becomes ">>Sales". It goes into the
			// folder just after the original, at index + 1.
			clone.title = ">>" + clone.title;
			org.folder.InsertRequest( index+1, clone );
			return new SDBListViewItemWrapper( this, clone, SDBFolderRequestTemplate.Get() );
		}

		protected override int Swap( int i, int j )
		{
			SDBListViewItemWrapper wrapperi = ((SDBListViewItemWrapper)Items[i].Tag);
			SDBListViewItemWrapper wrapperj = ((SDBListViewItemWrapper)Items[j].Tag);
			SDBRequest requesti = (SDBRequest)(wrapperi.data);
			SDBRequest requestj = (SDBRequest)(wrapperj.data);
			// Swaps the requests in the folder first, then the row tags; j, the row where the item
			// from i now sits, is returned.
			requesti.folder.SwapRequests(i,j);
			Items[i].Tag = wrapperj;
			Items[j].Tag = wrapperi;
			return j;
		}

		public override SDBListViewItemTemplate GetDefaultTemplate()
		{
			return SDBFolderRequestTemplate.Get();
		}

		public override bool PasteObject( IList copy, IList org)
		{
			try
			{
				// Both arguments are expected to be requests; the copy receives the original's
				// title, weighting, universe and table settings.
				SDBRequest orgRequest = (SDBRequest)org;
				SDBRequest copyRequest = (SDBRequest)copy;
				copyRequest.title = orgRequest.title;
				copyRequest.weighting = orgRequest.weighting;
				copyRequest.universe = orgRequest.universe;
				copyRequest.lineRequestItems.Clear();
				// Each line, column and page item is cloned with the copy as its owning request,
				// after the copy's own items are cleared.
				foreach ( SDBRequestItem requestItemOrg in orgRequest.lineRequestItems ) copyRequest.lineRequestItems.Add( requestItemOrg.Clone( copyRequest ) );
				copyRequest.columnRequestItems.Clear();
				foreach ( SDBRequestItem requestItemOrg in orgRequest.columnRequestItems ) copyRequest.columnRequestItems.Add( requestItemOrg.Clone( copyRequest ) );
				copyRequest.pageRequestItems.Clear();
				foreach ( SDBRequestItem requestItemOrg in orgRequest.pageRequestItems ) copyRequest.pageRequestItems.Add( requestItemOrg.Clone( copyRequest ) );
				copyRequest.tableSettingsData.InitFrom( orgRequest.tableSettingsData );
				return true;
			}
			catch ( System.Exception e )
			{
				// A failure, such as an argument that is not a request, is logged and reported as
				// false.
				Logger.Error(e.ToString());
				return false;
			}
		}

		public override void DeleteItems()
		{
			string title = SDBMessages.GetMessage( "Study.Requests.ConfirmDeleteTitle" );
			string message = SDBMessages.GetMessage( "Study.Requests.ConfirmDeleteMsg" );
			// Rows are deleted only when the user answers Yes.
			if ( MessageBox.Show( message, title, MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				base.DeleteItems();
			}
		}
	}
}
