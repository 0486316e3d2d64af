/*
 * Shows a study's rectification requests as list rows and carries list edits back to the study.
 * Load clears the rows and adds one row per request. Each row is tagged with a wrapper that ties
 * the request to one shared template. The NewTag, CloneTag and DeleteTag overrides change the
 * study's own request collection, so Load must run first to set m_study. UpdateRow and Execute act
 * on the current selection.
 */
using SDBListView;
using System.Collections;
namespace Sytaria.Rectification
{
	public class SDBListViewRectificationRequests : SDBListView.SDBListView
	{
		protected class SDBRectificationRequestItemWrapper : SDBListView.SDBListViewItemWrapper
		{
			public SDBRectificationRequestItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView,data,template)
			{
			}
		}

		protected class SDBRectificationRequestItemTemplate : SDBListView.SDBListViewItemTemplate
		{
			public SDBRectificationRequestItemTemplate()
			{
				m_editors.Add(new SDBListView.SDBListViewEditor());
				m_editors.Add(new SDBListView.SDBListViewEditor());
				m_editors.Add(new SDBListView.SDBListViewEditor());
			}
		}

		Sytaria.Study.SDBStudy m_study = null;
		/// <summary>
		/// One template instance is shared by every wrapper this list creates.
		/// </summary>
		SDBRectificationRequestItemTemplate m_template = new SDBRectificationRequestItemTemplate();

		public SDBListViewRectificationRequests()
		{
		}

		public void Load(Sytaria.Study.SDBStudy study)
		{
			m_study = study;
			Items.Clear();
			foreach(SDBRectificationRequest rectificationRequest in m_study.RectificationRequests)
			{
				// The row text stays empty; the wrapper in Tag carries the request object.
				Items.Add("").Tag = new SDBRectificationRequestItemWrapper(this,rectificationRequest, m_template);
			}
		}

		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			SDBRectificationRequest newRectificationRequest = new SDBRectificationRequest(m_study);
			FNewRectificationRequest fNewRectificationRequest = new FNewRectificationRequest(newRectificationRequest);
			if(fNewRectificationRequest.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The request reaches the study only after the user confirms; on cancel null is
				// returned and the study is left unchanged.
				m_study.AddRectificationRequest(index, newRectificationRequest);
				return new SDBRectificationRequestItemWrapper(this,  newRectificationRequest, m_template);
			}
			else
			{
				return null;
			}
		}

		private void InitializeComponent()
		{

		}

		protected override bool DeleteTag(object tag)
		{
			SDBRectificationRequest request = (SDBRectificationRequest) tag;
			// The request is removed from the study, and true is reported in every case.
			m_study.RemoveRectificationRequest(request);
			return true;
		}

		public override void UpdateRow()
		{
			// With no selection nothing happens; with several selected rows, only the first is
			// edited.
			if(SelectedItems.Count > 0)
			{
				// The dialog receives the request object itself, and after OK the control is
				// redrawn with Update.
				FNewRectificationRequest fNewCalculatedVariable = new FNewRectificationRequest((SDBRectificationRequest)((SDBRectificationRequestItemWrapper) this.SelectedItems[0].Tag).data);
				if(fNewCalculatedVariable.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.Update();
				}
			}
		}

		public void Execute(ArrayList dataFile)
		{
			// Each selected request runs in selection order against the same data file list.
			foreach(System.Windows.Forms.ListViewItem item in this.SelectedItems)
			{
				SDBRectificationRequest request = (SDBRectificationRequest)((SDBRectificationRequestItemWrapper)item.Tag).data;
				request.Execute(dataFile);
			}
		}

		protected override SDBListViewItemWrapper CloneTag(int index, object from)
		{
			SDBRectificationRequest newRectificationRequest = ((SDBRectificationRequest) ((SDBRectificationRequestItemWrapper) from).data).Clone();
			// The copy goes in at index + 1, so it lands right after its source: duplicating the
			// request at index 2 inserts the copy at index 3.
			m_study.AddRectificationRequest(index + 1, newRectificationRequest);
			return new SDBRectificationRequestItemWrapper(this, newRectificationRequest, m_template);
		}
	}
}
