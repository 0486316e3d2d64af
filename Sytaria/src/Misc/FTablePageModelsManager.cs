/*
 * Edits the lists of table and page models held in the shared SDBPreferences instance: index 0 of
 * the type combo selects the tables list and index 1 the pages list. Whichever list is chosen is
 * shown in the list box, where models can be created, renamed, deleted or edited. Every change is
 * applied straight to the preferences object. OK then commits and saves, Cancel rolls back, and
 * closing the form any other way also rolls back. The m_finished flag links the button handlers to
 * the Closed handler so that exactly one of these endings is applied.
 */
using System;
using System.Windows.Forms;

namespace Sytaria.Misc
{
	public class FTablePageModelsManager : Form
	{
		private ComboBox comboBoxType;
		private ListBox listBoxAvailable;
		private Button buttonNew;
		private Button buttonDelete;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// Shared singleton; edits made in this dialog change it directly until Commit or Rollback
		/// is called.
		/// </summary>
		private SDBPreferences m_preferences = SDBPreferences.instance;
		private System.ComponentModel.Container components;
		private Button buttonRename;
		private Button buttonUpdate;
		/// <summary>
		/// Set by the OK and Cancel handlers so that the Closed handler neither repeats a rollback
		/// nor undoes a commit.
		/// </summary>
		private bool m_finished = false;

		public FTablePageModelsManager()
		{
			InitializeComponent();
			Closed += new EventHandler(FTablePageModelsManager_Closed);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FTablePageModelsManager));
			comboBoxType = new ComboBox();
			listBoxAvailable = new ListBox();
			buttonNew = new Button();
			buttonDelete = new Button();
			buttonOK = new Button();
			buttonCancel = new Button();
			buttonRename = new Button();
			buttonUpdate = new Button();
			SuspendLayout();
			// 
			// comboBoxType
			// 
			comboBoxType.AccessibleDescription = resources.GetString("comboBoxType.AccessibleDescription");
			comboBoxType.AccessibleName = resources.GetString("comboBoxType.AccessibleName");
			comboBoxType.Anchor = ((AnchorStyles)(resources.GetObject("comboBoxType.Anchor")));
			comboBoxType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxType.BackgroundImage")));
			comboBoxType.Dock = ((DockStyle)(resources.GetObject("comboBoxType.Dock")));
			comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxType.Enabled = ((bool)(resources.GetObject("comboBoxType.Enabled")));
			comboBoxType.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxType.Font")));
			comboBoxType.ImeMode = ((ImeMode)(resources.GetObject("comboBoxType.ImeMode")));
			comboBoxType.IntegralHeight = ((bool)(resources.GetObject("comboBoxType.IntegralHeight")));
			comboBoxType.ItemHeight = ((int)(resources.GetObject("comboBoxType.ItemHeight")));
			comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1")});
			comboBoxType.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxType.Location")));
			comboBoxType.MaxDropDownItems = ((int)(resources.GetObject("comboBoxType.MaxDropDownItems")));
			comboBoxType.MaxLength = ((int)(resources.GetObject("comboBoxType.MaxLength")));
			comboBoxType.Name = "comboBoxType";
			comboBoxType.RightToLeft = ((RightToLeft)(resources.GetObject("comboBoxType.RightToLeft")));
			comboBoxType.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxType.Size")));
			comboBoxType.TabIndex = ((int)(resources.GetObject("comboBoxType.TabIndex")));
			comboBoxType.Text = resources.GetString("comboBoxType.Text");
			comboBoxType.Visible = ((bool)(resources.GetObject("comboBoxType.Visible")));
			comboBoxType.SelectedIndexChanged += new EventHandler(comboBoxType_SelectedIndexChanged);
			// 
			// listBoxAvailable
			// 
			listBoxAvailable.AccessibleDescription = resources.GetString("listBoxAvailable.AccessibleDescription");
			listBoxAvailable.AccessibleName = resources.GetString("listBoxAvailable.AccessibleName");
			listBoxAvailable.Anchor = ((AnchorStyles)(resources.GetObject("listBoxAvailable.Anchor")));
			listBoxAvailable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxAvailable.BackgroundImage")));
			listBoxAvailable.ColumnWidth = ((int)(resources.GetObject("listBoxAvailable.ColumnWidth")));
			listBoxAvailable.Dock = ((DockStyle)(resources.GetObject("listBoxAvailable.Dock")));
			listBoxAvailable.Enabled = ((bool)(resources.GetObject("listBoxAvailable.Enabled")));
			listBoxAvailable.Font = ((System.Drawing.Font)(resources.GetObject("listBoxAvailable.Font")));
			listBoxAvailable.HorizontalExtent = ((int)(resources.GetObject("listBoxAvailable.HorizontalExtent")));
			listBoxAvailable.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxAvailable.HorizontalScrollbar")));
			listBoxAvailable.ImeMode = ((ImeMode)(resources.GetObject("listBoxAvailable.ImeMode")));
			listBoxAvailable.IntegralHeight = ((bool)(resources.GetObject("listBoxAvailable.IntegralHeight")));
			listBoxAvailable.ItemHeight = ((int)(resources.GetObject("listBoxAvailable.ItemHeight")));
			listBoxAvailable.Location = ((System.Drawing.Point)(resources.GetObject("listBoxAvailable.Location")));
			listBoxAvailable.Name = "listBoxAvailable";
			listBoxAvailable.RightToLeft = ((RightToLeft)(resources.GetObject("listBoxAvailable.RightToLeft")));
			listBoxAvailable.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxAvailable.ScrollAlwaysVisible")));
			listBoxAvailable.Size = ((System.Drawing.Size)(resources.GetObject("listBoxAvailable.Size")));
			listBoxAvailable.Sorted = true;
			listBoxAvailable.TabIndex = ((int)(resources.GetObject("listBoxAvailable.TabIndex")));
			listBoxAvailable.Visible = ((bool)(resources.GetObject("listBoxAvailable.Visible")));
			listBoxAvailable.DoubleClick += new EventHandler(listBoxAvailable_DoubleClick);
			// 
			// buttonNew
			// 
			buttonNew.AccessibleDescription = resources.GetString("buttonNew.AccessibleDescription");
			buttonNew.AccessibleName = resources.GetString("buttonNew.AccessibleName");
			buttonNew.Anchor = ((AnchorStyles)(resources.GetObject("buttonNew.Anchor")));
			buttonNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNew.BackgroundImage")));
			buttonNew.Dock = ((DockStyle)(resources.GetObject("buttonNew.Dock")));
			buttonNew.Enabled = ((bool)(resources.GetObject("buttonNew.Enabled")));
			buttonNew.FlatStyle = ((FlatStyle)(resources.GetObject("buttonNew.FlatStyle")));
			buttonNew.Font = ((System.Drawing.Font)(resources.GetObject("buttonNew.Font")));
			buttonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonNew.Image")));
			buttonNew.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNew.ImageAlign")));
			buttonNew.ImageIndex = ((int)(resources.GetObject("buttonNew.ImageIndex")));
			buttonNew.ImeMode = ((ImeMode)(resources.GetObject("buttonNew.ImeMode")));
			buttonNew.Location = ((System.Drawing.Point)(resources.GetObject("buttonNew.Location")));
			buttonNew.Name = "buttonNew";
			buttonNew.RightToLeft = ((RightToLeft)(resources.GetObject("buttonNew.RightToLeft")));
			buttonNew.Size = ((System.Drawing.Size)(resources.GetObject("buttonNew.Size")));
			buttonNew.TabIndex = ((int)(resources.GetObject("buttonNew.TabIndex")));
			buttonNew.Text = resources.GetString("buttonNew.Text");
			buttonNew.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNew.TextAlign")));
			buttonNew.Visible = ((bool)(resources.GetObject("buttonNew.Visible")));
			buttonNew.Click += new EventHandler(buttonNew_Click);
			// 
			// buttonDelete
			// 
			buttonDelete.AccessibleDescription = resources.GetString("buttonDelete.AccessibleDescription");
			buttonDelete.AccessibleName = resources.GetString("buttonDelete.AccessibleName");
			buttonDelete.Anchor = ((AnchorStyles)(resources.GetObject("buttonDelete.Anchor")));
			buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
			buttonDelete.Dock = ((DockStyle)(resources.GetObject("buttonDelete.Dock")));
			buttonDelete.Enabled = ((bool)(resources.GetObject("buttonDelete.Enabled")));
			buttonDelete.FlatStyle = ((FlatStyle)(resources.GetObject("buttonDelete.FlatStyle")));
			buttonDelete.Font = ((System.Drawing.Font)(resources.GetObject("buttonDelete.Font")));
			buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
			buttonDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDelete.ImageAlign")));
			buttonDelete.ImageIndex = ((int)(resources.GetObject("buttonDelete.ImageIndex")));
			buttonDelete.ImeMode = ((ImeMode)(resources.GetObject("buttonDelete.ImeMode")));
			buttonDelete.Location = ((System.Drawing.Point)(resources.GetObject("buttonDelete.Location")));
			buttonDelete.Name = "buttonDelete";
			buttonDelete.RightToLeft = ((RightToLeft)(resources.GetObject("buttonDelete.RightToLeft")));
			buttonDelete.Size = ((System.Drawing.Size)(resources.GetObject("buttonDelete.Size")));
			buttonDelete.TabIndex = ((int)(resources.GetObject("buttonDelete.TabIndex")));
			buttonDelete.Text = resources.GetString("buttonDelete.Text");
			buttonDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDelete.TextAlign")));
			buttonDelete.Visible = ((bool)(resources.GetObject("buttonDelete.Visible")));
			buttonDelete.Click += new EventHandler(buttonDelete_Click);
			// 
			// buttonOK
			// 
			buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
			buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
			buttonOK.Anchor = ((AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Dock = ((DockStyle)(resources.GetObject("buttonOK.Dock")));
			buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			buttonOK.FlatStyle = ((FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			buttonOK.ImeMode = ((ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			buttonOK.Name = "buttonOK";
			buttonOK.RightToLeft = ((RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			buttonOK.Text = resources.GetString("buttonOK.Text");
			buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			buttonOK.Click += new EventHandler(buttonOK_Click);
			// 
			// buttonCancel
			// 
			buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			buttonCancel.Anchor = ((AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Dock = ((DockStyle)(resources.GetObject("buttonCancel.Dock")));
			buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			buttonCancel.FlatStyle = ((FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			buttonCancel.ImeMode = ((ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			buttonCancel.Name = "buttonCancel";
			buttonCancel.RightToLeft = ((RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			buttonCancel.Text = resources.GetString("buttonCancel.Text");
			buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			// 
			// buttonRename
			// 
			buttonRename.AccessibleDescription = resources.GetString("buttonRename.AccessibleDescription");
			buttonRename.AccessibleName = resources.GetString("buttonRename.AccessibleName");
			buttonRename.Anchor = ((AnchorStyles)(resources.GetObject("buttonRename.Anchor")));
			buttonRename.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRename.BackgroundImage")));
			buttonRename.Dock = ((DockStyle)(resources.GetObject("buttonRename.Dock")));
			buttonRename.Enabled = ((bool)(resources.GetObject("buttonRename.Enabled")));
			buttonRename.FlatStyle = ((FlatStyle)(resources.GetObject("buttonRename.FlatStyle")));
			buttonRename.Font = ((System.Drawing.Font)(resources.GetObject("buttonRename.Font")));
			buttonRename.Image = ((System.Drawing.Image)(resources.GetObject("buttonRename.Image")));
			buttonRename.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRename.ImageAlign")));
			buttonRename.ImageIndex = ((int)(resources.GetObject("buttonRename.ImageIndex")));
			buttonRename.ImeMode = ((ImeMode)(resources.GetObject("buttonRename.ImeMode")));
			buttonRename.Location = ((System.Drawing.Point)(resources.GetObject("buttonRename.Location")));
			buttonRename.Name = "buttonRename";
			buttonRename.RightToLeft = ((RightToLeft)(resources.GetObject("buttonRename.RightToLeft")));
			buttonRename.Size = ((System.Drawing.Size)(resources.GetObject("buttonRename.Size")));
			buttonRename.TabIndex = ((int)(resources.GetObject("buttonRename.TabIndex")));
			buttonRename.Text = resources.GetString("buttonRename.Text");
			buttonRename.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRename.TextAlign")));
			buttonRename.Visible = ((bool)(resources.GetObject("buttonRename.Visible")));
			buttonRename.Click += new EventHandler(buttonRename_Click);
			// 
			// buttonUpdate
			// 
			buttonUpdate.AccessibleDescription = resources.GetString("buttonUpdate.AccessibleDescription");
			buttonUpdate.AccessibleName = resources.GetString("buttonUpdate.AccessibleName");
			buttonUpdate.Anchor = ((AnchorStyles)(resources.GetObject("buttonUpdate.Anchor")));
			buttonUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUpdate.BackgroundImage")));
			buttonUpdate.Dock = ((DockStyle)(resources.GetObject("buttonUpdate.Dock")));
			buttonUpdate.Enabled = ((bool)(resources.GetObject("buttonUpdate.Enabled")));
			buttonUpdate.FlatStyle = ((FlatStyle)(resources.GetObject("buttonUpdate.FlatStyle")));
			buttonUpdate.Font = ((System.Drawing.Font)(resources.GetObject("buttonUpdate.Font")));
			buttonUpdate.Image = ((System.Drawing.Image)(resources.GetObject("buttonUpdate.Image")));
			buttonUpdate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonUpdate.ImageAlign")));
			buttonUpdate.ImageIndex = ((int)(resources.GetObject("buttonUpdate.ImageIndex")));
			buttonUpdate.ImeMode = ((ImeMode)(resources.GetObject("buttonUpdate.ImeMode")));
			buttonUpdate.Location = ((System.Drawing.Point)(resources.GetObject("buttonUpdate.Location")));
			buttonUpdate.Name = "buttonUpdate";
			buttonUpdate.RightToLeft = ((RightToLeft)(resources.GetObject("buttonUpdate.RightToLeft")));
			buttonUpdate.Size = ((System.Drawing.Size)(resources.GetObject("buttonUpdate.Size")));
			buttonUpdate.TabIndex = ((int)(resources.GetObject("buttonUpdate.TabIndex")));
			buttonUpdate.Text = resources.GetString("buttonUpdate.Text");
			buttonUpdate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonUpdate.TextAlign")));
			buttonUpdate.Visible = ((bool)(resources.GetObject("buttonUpdate.Visible")));
			buttonUpdate.Click += new EventHandler(buttonUpdate_Click);
			// 
			// FTablePageModelsManager
			// 
			AcceptButton = buttonOK;
			AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			AccessibleName = resources.GetString("$this.AccessibleName");
			AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			CancelButton = buttonCancel;
			ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			Controls.Add(buttonUpdate);
			Controls.Add(buttonRename);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOK);
			Controls.Add(buttonDelete);
			Controls.Add(buttonNew);
			Controls.Add(listBoxAvailable);
			Controls.Add(comboBoxType);
			Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			MaximizeBox = false;
			MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			MinimizeBox = false;
			MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			Name = "FTablePageModelsManager";
			RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			ShowInTaskbar = false;
			StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
			Text = resources.GetString("$this.Text");
			Load += new EventHandler(FTablePageModelsManager_Load);
			ResumeLayout(false);
		}
		#endregion

		
		/// <summary>
		/// Maps the combo index to its preferences list (0 is tables, 1 is pages) and returns null
		/// when nothing is selected.
		/// </summary>
		private System.Collections.ArrayList GetList()
		{
			if (comboBoxType.SelectedIndex == 0)
			{
				return m_preferences.tables;
			}
			else if (comboBoxType.SelectedIndex == 1)
			{
				return m_preferences.pages;
			}
			return null;
		}

		private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxType.SelectedIndex == 0)
			{
				LoadList(m_preferences.tables);
			}
			else if (comboBoxType.SelectedIndex == 1)
			{
				LoadList(m_preferences.pages);
			}
		}

		private void LoadList(System.Collections.ArrayList list)
		{
			listBoxAvailable.Items.Clear();
			// Each entry is cast to SDBTableSettingsData, and the sorted list box shows it by its
			// ToString text.
			foreach (Sytaria.Presentation.Data.SDBTableSettingsData preferencesTable in list)
			{
				listBoxAvailable.Items.Add(preferencesTable);
			}
		}

		private void FTablePageModelsManager_Load(object sender, EventArgs e)
		{
			// Setting the index raises SelectedIndexChanged, which fills the list box with the
			// tables list the first time the form is shown.
			comboBoxType.SelectedIndex = 0;
		}


		private void buttonNew_Click(object sender, EventArgs e)
		{
			string name = "";
			// The prompt is titled with the selected type's text and starts with an empty name.
			FGetString dlg = new FGetString(comboBoxType.SelectedItem.ToString(), name);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				name = dlg.value;
				Sytaria.Presentation.Data.SDBTableSettingsData model = null;
				if (comboBoxType.SelectedIndex == 0)
				{
					model = m_preferences.newTable(name);
				}
				else if (comboBoxType.SelectedIndex == 1)
				{
					model = m_preferences.newPage(name);
				}
				// Only a model that was actually returned is added to the list box.
				if (model != null)
				{
					listBoxAvailable.Items.Add(model);
					// The list box is sorted, so the new item's position is looked up instead of
					// being taken as the last one.
					listBoxAvailable.SelectedIndex = listBoxAvailable.Items.IndexOf(model);
				}
			}
		}


		private void buttonRename_Click(object sender, EventArgs e)
		{
			Sytaria.Presentation.Data.SDBTableSettingsData model = (Sytaria.Presentation.Data.SDBTableSettingsData)listBoxAvailable.SelectedItem;
			if (model != null)
			{
				FGetString dlg = new FGetString(comboBoxType.SelectedItem.ToString(), model.styleName);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					model.styleName = dlg.value;
					// Reloading re-sorts the list under the new name, and the same object is then
					// selected again.
					LoadList(GetList());
					listBoxAvailable.SelectedIndex = listBoxAvailable.Items.IndexOf(model);
				}
			}			
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			if (comboBoxType.SelectedIndex == 0)
			{
				m_preferences.deleteTable((Sytaria.Presentation.Data.SDBTableSettingsData)listBoxAvailable.SelectedItem);
				LoadList(m_preferences.tables);
			}
			else if (comboBoxType.SelectedIndex == 1)
			{
				m_preferences.deletePage((Sytaria.Presentation.Data.SDBTableSettingsData)listBoxAvailable.SelectedItem);
				LoadList(m_preferences.pages);
			}		
		}

		private void buttonUpdate_Click(object sender, EventArgs e)
		{
			Sytaria.Presentation.Data.SDBTableSettingsData model = (Sytaria.Presentation.Data.SDBTableSettingsData)listBoxAvailable.SelectedItem;
			if (model != null)
			{
				int type = comboBoxType.SelectedIndex;

				// The settings dialog works on a copy, so cancelling it leaves the model
				// unchanged; the copy is written back only on OK.
				Sytaria.Presentation.Data.SDBTableSettingsData newSettings = new Sytaria.Presentation.Data.SDBTableSettingsData();
				newSettings.InitFrom(type, model);
				Sytaria.Presentation.FTableSettingsDlg dlg = new Sytaria.Presentation.FTableSettingsDlg(type, newSettings, null );
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					model.InitFrom(type, newSettings);
				}			
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// buttonOK has DialogResult.OK, so after this handler the form closes with that
			// result.
			m_preferences.Commit();
			m_preferences.Save();
			m_finished = true;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			m_preferences.Rollback();
			m_finished = true;
		}

		private void FTablePageModelsManager_Closed(object sender, EventArgs e)
		{
			// Under Mono, Closed fires before the OK click handler, so OK is tested too.
			if (!m_finished && DialogResult != DialogResult.OK)
			{
				m_preferences.Rollback();
				m_finished = true;
			}
		}

		private void listBoxAvailable_DoubleClick(object sender, EventArgs e)
		{
			// Reuses the Update handler, which ignores its arguments.
			buttonUpdate_Click(null, null);
		}
	}
}
