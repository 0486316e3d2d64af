/*
 * Imports models from another study into the current study m_study. LoadObjects fills
 * listViewItems from a study file, one row per model, with each row's Tag holding its model. OnOK
 * walks the checked rows and fetches each model by number from the study chosen in
 * listViewStudies. Where m_study already has that number, the override dialog decides whether to
 * add, replace or renumber.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Models
{
	public class FImportModelsDlg : FImportObjectsDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader ListItemsCH1;
		private System.Windows.Forms.ColumnHeader ListItemsCH2;

		public FImportModelsDlg(Sytaria.Study.SDBStudy study) : base(study)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FImportModelsDlg));
            this.ListItemsCH1 = new System.Windows.Forms.ColumnHeader();
            this.ListItemsCH2 = new System.Windows.Forms.ColumnHeader();
            // 
            // ListItemsCH1
            // 
            this.ListItemsCH1.Text = "N°";
            this.ListItemsCH1.Width = 60;
            // 
            // ListItemsCH2
            // 
            this.ListItemsCH2.Text = "Title";
            this.ListItemsCH2.Width = 335;
            // 
            // listViewItems
            // 
            this.listViewItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListItemsCH1,
            this.ListItemsCH2});
            this.Text = resources.GetString("$this.Text");

		}
		#endregion

		protected override bool OnOK()
		{
			if(listViewStudies.SelectedIndices.Count > 0)
			{
				FModelOverrideByImportDlg dlg = new FModelOverrideByImportDlg();
				// The source study is built from the string in the Tag of the first selected study
				// row.
				Sytaria.Study.SDBStudy fromStudy = new Sytaria.Study.SDBStudy((string)listViewStudies.SelectedItems[0].Tag);
				SDBModel toModel;
				SDBModel fromModel;
				int fromModelNumber;
				foreach(ListViewItem item in listViewItems.Items)
				{
					if(item.Checked)
					{
						fromModelNumber = ((SDBModel)item.Tag).number;
						// The user is only asked when the number is already taken; otherwise the
						// model is added as is.
						if((toModel = m_study.GetModel(fromModelNumber)) != null)
						{
							dlg.Display(toModel);
						}
						else
						{
							dlg.action = SDBModelOverrideDlg.Action.ADD;
						}
						switch(dlg.action)
						{
							case SDBModelOverrideDlg.Action.ADD:
								fromModel = fromStudy.GetModel(fromModelNumber);
								// Imported models are always stored as non-default, whichever
								// branch adds them.
								fromModel.isDefault = false;
								m_study.AddModel(fromModel);
								break;
							case SDBModelOverrideDlg.Action.OVERRIDE:
								m_study.RemoveModel(fromModelNumber);
								fromModel = fromStudy.GetModel(fromModelNumber);
								fromModel.isDefault = false;
								m_study.AddModel(fromModel);
								break;
							case SDBModelOverrideDlg.Action.SHIFT:
								fromModel = fromStudy.GetModel(fromModelNumber);
								fromModel.isDefault = false;
								// The source number is used only for the lookup, and the model is
								// added under the number entered in the dialog.
								fromModel.number = dlg.number;
								m_study.AddModel(fromModel);
								break;
						}
					}
				}
			}
			// Returns true even when no study is selected and nothing was imported.
			return true;
		}

		protected override void LoadObjects(string fileName)
		{
			listViewItems.Items.Clear();

			ListViewItem item = null;

			ArrayList modelList = new ArrayList();
			
			Sytaria.Study.SDBStudy.GetStudyModels(fileName, modelList);

			foreach(SDBModel model in modelList)
			{
				// The number is padded to three digits, so 7 shows as "007".
				item = listViewItems.Items.Add(model.number.ToString("000"));

				if(model.isDefault)
				{
					item.Font = new Font(item.Font.FontFamily, item.Font.Size, FontStyle.Bold);
					item.SubItems.Add(model.name);
				}
				else
				{
					item.SubItems.Add(model.name);
				}
				// OnOK reads the model number back from this Tag.
				item.Tag = model;
			}
		}
	}
}
