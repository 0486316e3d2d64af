/*
 * Lists the models of a study, one row per model, with each row's Tag wrapping its SDBModel. It
 * routes insert, delete, import, duplicate, rename and paste to the study, the workbook and
 * dialogs. The current model is the one in the first selected row. Operations that change the list
 * reload it from the study. The overload of Load that takes a model also reselects that model.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewModels.
	/// </summary>
	public class SDBListViewModels : SDBListView.SDBListView
	{
		private SDBStudy m_study = null;
		private FStudyWorkbook m_wbk = null;
		public FStudyWorkbook WorkBook
		{
			get { return m_wbk;}
			set { m_wbk = value;}
		}

		public SDBModel model
		{
			get { return GetModel(); }
		}


		public SDBListViewModels() : base()
		{
		}

		public void Load(SDBStudy study)
		{
			m_study = study;
			Items.Clear();
			for(int i = 0 ; i < study.models.Count ; i++)
			{
				// The wrapper in Tag carries the model; the text passed to Add is a fixed value.
				Items.Add("1").Tag = new SDBModelWrapper(this, (SDBModel)study.models[i], SDBModelTemplate.Get());
			}
		}

		public override void Reload()
		{
			// Reuses the study from the last Load, so Load must have run first.
			Load(m_study);
		}

		public void Load(SDBStudy study, SDBModel selected)
		{
			m_study = study;
			Items.Clear();

			for(int i = 0 ; i < study.models.Count ; i++)
			{
				SDBModel model = (SDBModel)study.models[i];
				ListViewItem item = Items.Add("1");
				item.Tag = new SDBModelWrapper(this, model, SDBModelTemplate.Get());
				// Models are matched by reference, so only the selected instance is highlighted
				// and every other row is explicitly deselected.
				if(model == selected)
					item.Selected = true;
				else
					item.Selected = false;
			}
			
		}

		public SDBModel GetModel()
		{
			// Only the first selected row counts; null is returned when nothing is selected.
			if(SelectedItems.Count > 0)
			{
				return (SDBModel)((SDBModelWrapper)SelectedItems[0].Tag).data;
			}
			return null;
		}

		public override object Insert()
		{
			if(m_wbk != null)
				m_wbk.NewModel();
			// The workbook, when one is set, creates the model; this method returns null either
			// way.
			return null;	
		}

		protected override bool DeleteTag(object tag)
		{
			SDBModel model = (SDBModel)tag;
			// The model is removed through the study, and success is reported without checking the
			// result.
			m_study.RemoveModel(model);
			return true;
		}

		public override void Import()
		{
			FImportModelsDlg importModelsDlg = new FImportModelsDlg(m_study);
			if(importModelsDlg.Display() == DialogResult.OK)
			{
				Reload();
			}
		}

		public override void Duplicate()
		{
			SDBModel model = this.model;
			if(model != null)
			{
				FDuplicateModelDlg duplicateDlg = new FDuplicateModelDlg(m_study, model);
				if(duplicateDlg.Display() == DialogResult.OK)
				{
					// Reloads the list and selects the new duplicate.
					Load(m_study, duplicateDlg.clone);
				}
			}
		}

		private void InitializeComponent()
		{

		}

		public override void UpdateRow()
		{
			SDBModel model = GetModel();
			if(model != null)
			{
				FRenameModelDlg dlg = new FRenameModelDlg(m_study, model);
				if(dlg.Display() == DialogResult.OK)
				{
					// Reloads the list and keeps the renamed model selected.
					Load(m_study, model);
				}
			}
		}

		/// <summary>
		/// Pastes model org's definition onto the copy. If the two models belong to different
		/// studies, the copy is renamed in its own study to org's number and name. It becomes that
		/// study's default if org is the default, and its items are replaced by clones bound to it.
		/// Within one study only the name is copied. Any exception is logged and false is returned.
		/// </summary>
		public override bool PasteObject(IList copy, IList org)
		{
			try
			{
				SDBModel model = (SDBModel)org;
				SDBModel clipboard = (SDBModel)copy;

				if(!model.study.Equals(clipboard.study))
				{
					clipboard.study.RenameModel(clipboard, model.number, model.name);
					if(model.isDefault)
						clipboard.study.SetDefaultModel(clipboard.number);

					clipboard.Items.Clear();
					foreach(SDBModelItem mi in model.Items)
					{
						clipboard.Items.Add(mi.Clone(clipboard));
					}
					return true;
				}
				else
				{
					clipboard.name = model.name;
					return true;
				}
				
			}
			catch(Exception ex)
			{
				Logger.Error(ex.ToString());
				return false;
			}
			
		}

		public override SDBListViewItemTemplate GetDefaultTemplate()
		{
			return SDBModelTemplate.Get();
		}
	
		protected override SDBListViewItemWrapper NewTag(int index, object from)
		{
			// New models start with number 0 and an empty name. If AddModel returns null, no row
			// is created.
			SDBModel model = m_study.AddModel(0, "");
			if(model != null)
			{
				return new SDBModelWrapper(this, model, SDBModelTemplate.Get());
			}
			return null;
		}

	}
}
