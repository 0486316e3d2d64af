using Sytaria.Study;
using System.Windows.Forms;

namespace Sytaria.Requests
{
	/// <summary>
	/// Description résumée de FImportFoldersDlg.
	/// </summary>
	public class FImportFoldersDlg : FImportObjectsDlg
	{
		private System.Windows.Forms.ColumnHeader ListItemsCH1;
		private System.Windows.Forms.ColumnHeader ListItemsCH2;

		public FImportFoldersDlg(SDBStudy study) : base(study) {
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Méthode obligatoire pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code
		/// </summary>
		private void InitializeComponent() {
			this.ListItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ListItemsCH2 = new System.Windows.Forms.ColumnHeader();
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
			//this.listViewItems
			//
			this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.ListItemsCH1,
																							 this.ListItemsCH2});
			//
			//this
			//
			this.Text = "Import Requests";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Reads the study file at path and lists its folders, replacing earlier entries. Tag keeps
		/// the folder object, which ImportItem casts back.
		/// </summary>
		protected override void LoadObjects(string path) {
			SDBStudy study = new SDBStudy(path);
			listViewItems.Items.Clear();

			foreach (SDBRequestFolder folder in study.folders) {
				ListViewItem item = listViewItems.Items.Add("");
				item.SubItems.Add(folder.title);
				item.Tag = folder;
			}
		}

		protected override void ImportItem(object item) {
			SDBRequestFolder folder = (SDBRequestFolder)item;
			// Adds the folder to m_study, not to the study opened from path.
			m_study.AddFolder(folder);
		}
	}
}
