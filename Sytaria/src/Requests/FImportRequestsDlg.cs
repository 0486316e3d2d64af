using Sytaria.Study;
using System.Windows.Forms;

namespace Sytaria.Requests
{
	/// <summary>
	/// Description résumée de FImportRequestsDlg.
	/// </summary>
	public class FImportRequestsDlg : FImportObjectsDlg
	{
		private System.Windows.Forms.ColumnHeader ListItemsCH1;
		private System.Windows.Forms.ColumnHeader ListItemsCH2;
		private System.Windows.Forms.ColumnHeader ListItemsCH3;

		private SDBRequestFolder m_folder;

		/// <summary>
		/// folder is the destination. Its study goes to the base class, and a null folder throws
		/// here.
		/// </summary>
		public FImportRequestsDlg(SDBRequestFolder folder) : base(folder.study) {
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			m_folder = folder;
		}

		/// <summary>
		/// Méthode obligatoire pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code
		/// </summary>
		private void InitializeComponent() {
			this.ListItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH2 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH3 = new System.Windows.Forms.ColumnHeader();
			// 
			// ListItemsCH1
			// 
			this.ListItemsCH1.Text = " ";
			this.ListItemsCH1.Width = 30;
			this.ListItemsCH1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ListItemsCH2
			// 
			this.ListItemsCH2.Text = "Folder";
			this.ListItemsCH2.Width = 120;
			// 
			// ListItemsCH3
			// 
			this.ListItemsCH3.Text = "Title";
			this.ListItemsCH3.Width = 250;
			//
			//this.listViewItems
			//
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ListItemsCH1,
																							 this.ListItemsCH2,
																							 this.ListItemsCH3});
			//
			//this
			//
			this.Text = "Import Requests";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		protected override void LoadObjects(string path) {
			SDBStudy study = new SDBStudy(path);
			listViewItems.Items.Clear();

			// Lists every request of every folder in the source file, each beside its folder's
			// title. Tag keeps the request.
			foreach (SDBRequestFolder folder in study.folders) {
				foreach (SDBRequest request in folder.requests) {
					ListViewItem item = listViewItems.Items.Add("");
					item.SubItems.Add(folder.title);
					item.SubItems.Add(request.title);
					item.Tag = request;
				}
			}
		}

		protected override void ImportItem(object item) {
			SDBRequest request = (SDBRequest)item;
			// Each imported request goes into m_folder, whatever folder it came from.
			m_folder.AddRequest(request);
		}
	}
}
