/*
 * Edits a study's import links, each pairing a data file with index keys of one kind, standard or
 * CSV, on a working list that is written back to the study. Load clones the study's links, gives
 * both key editors the study's text variables and fills them from the links. The combo box, file
 * text box and two key editors show one link at a time. Whenever the selection changes, a link is
 * added or Ok closes the dialog, the link shown is first validated and saved from those controls.
 * m_validating and m_exSelectedIndex keep selection changes made in code from revalidating or
 * forcing the tab back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Study
{

	public class FExternalTablesDlg : System.Windows.Forms.Form
	{
		IContainer components;

		private Label labelImportLink;
		private ComboBox comboBoxImportLink;
		private GroupBox groupBoxDataFile;
		private Button buttonDataFileOpenFileDlg;
		private TextBox textBoxDataFile;
		private Label labelStudyDataFile;
		private Button buttonCancel;
		private Button buttonOk;
		private Button buttonNew;
		private Button buttonSuppress;
		private SDBExternalKeyDisplayTemplate m_ExternalKeyTemplate = SDBExternalKeyDisplayTemplate.Get();
		private SDBStudy m_study;
		/// <summary>
		/// Working list of links; combo item i names m_importLinks[i], and the handlers index this
		/// list with the combo's SelectedIndex, so both must be added to and removed from together.
		/// </summary>
		private ArrayList m_importLinks = new ArrayList();
		private ColumnHeader columnHeader;
		private ImageList imageList1;
		private Button buttonResetIndexKey;
		private int comboBoxImportLinkNewIndex;
		/// <summary>
		/// Number given to the next new link; read from the study on load and written back on Ok or
		/// after a removal.
		/// </summary>
		private int lastLinkNumber;
		/// <summary>
		/// Set only by Cancel, so that Closing skips validation and writes nothing back.
		/// </summary>
		private bool m_cancel = false;
		/// <summary>
		/// Cleared around selection changes made in code, so the combo handler does not validate
		/// the previous link and the tab handler does not force the tab back.
		/// </summary>
		private bool m_validating = true;
		/// <summary>
		/// Index of the link whose file and keys the controls currently hold; -1 when none, which
		/// also stops the combo handler from validating a link that was just removed.
		/// </summary>
		private int m_exSelectedIndex = -1;
		private GroupBox groupBoxIndexKeys;
		private TabControl tabControl;
		private TabPage tabPageStd;
		private TabPage tabPageCsv;
		private SDBExternalCsvKeysEditor sdbExternalCsvKeysEditor;
		private SDBExternalKeysEditor sdbExternalStdKeysEditor;
		/// <summary>
		/// Makes Cancel ask for confirmation; set by choosing a file, saving or resetting keys,
		/// adding and removing links.
		/// </summary>
		private bool m_modified = false;
		private Button buttonNewCsv;

		public FExternalTablesDlg(ref SDBStudy study)
		{
			InitializeComponent();
			// The Click handlers close the dialog themselves; a DialogResult on the buttons makes
			// Mono run Closing before them (Cancel would copy the links before asking).
			buttonOk.DialogResult = buttonCancel.DialogResult = DialogResult.None;
			m_study = study;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls from the localized resources; AcceptButton and CancelButton route
		/// Enter and Escape to the Ok and Cancel Click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Sytaria.Study.FExternalTablesDlg));
			this.labelImportLink = new System.Windows.Forms.Label();
			this.comboBoxImportLink = new System.Windows.Forms.ComboBox();
			this.groupBoxDataFile = new System.Windows.Forms.GroupBox();
			this.buttonDataFileOpenFileDlg = new System.Windows.Forms.Button();
			this.textBoxDataFile = new System.Windows.Forms.TextBox();
			this.labelStudyDataFile = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonSuppress = new System.Windows.Forms.Button();
			this.columnHeader = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.buttonResetIndexKey = new System.Windows.Forms.Button();
			this.groupBoxIndexKeys = new System.Windows.Forms.GroupBox();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageStd = new System.Windows.Forms.TabPage();
			this.sdbExternalStdKeysEditor = new Sytaria.Study.SDBExternalKeysEditor();
			this.tabPageCsv = new System.Windows.Forms.TabPage();
			this.sdbExternalCsvKeysEditor = new Sytaria.Study.SDBExternalCsvKeysEditor();
			this.buttonNewCsv = new System.Windows.Forms.Button();
			this.groupBoxDataFile.SuspendLayout();
			this.groupBoxIndexKeys.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageStd.SuspendLayout();
			this.tabPageCsv.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelImportLink
			// 
			this.labelImportLink.AccessibleDescription = resources.GetString("labelImportLink.AccessibleDescription");
			this.labelImportLink.AccessibleName = resources.GetString("labelImportLink.AccessibleName");
			this.labelImportLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelImportLink.Anchor")));
			this.labelImportLink.AutoSize = ((bool)(resources.GetObject("labelImportLink.AutoSize")));
			this.labelImportLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelImportLink.Dock")));
			this.labelImportLink.Enabled = ((bool)(resources.GetObject("labelImportLink.Enabled")));
			this.labelImportLink.Font = ((System.Drawing.Font)(resources.GetObject("labelImportLink.Font")));
			this.labelImportLink.Image = ((System.Drawing.Image)(resources.GetObject("labelImportLink.Image")));
			this.labelImportLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelImportLink.ImageAlign")));
			this.labelImportLink.ImageIndex = ((int)(resources.GetObject("labelImportLink.ImageIndex")));
			this.labelImportLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelImportLink.ImeMode")));
			this.labelImportLink.Location = ((System.Drawing.Point)(resources.GetObject("labelImportLink.Location")));
			this.labelImportLink.Name = "labelImportLink";
			this.labelImportLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelImportLink.RightToLeft")));
			this.labelImportLink.Size = ((System.Drawing.Size)(resources.GetObject("labelImportLink.Size")));
			this.labelImportLink.TabIndex = ((int)(resources.GetObject("labelImportLink.TabIndex")));
			this.labelImportLink.Text = resources.GetString("labelImportLink.Text");
			this.labelImportLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelImportLink.TextAlign")));
			this.labelImportLink.Visible = ((bool)(resources.GetObject("labelImportLink.Visible")));
			// 
			// comboBoxImportLink
			// 
			this.comboBoxImportLink.AccessibleDescription = resources.GetString("comboBoxImportLink.AccessibleDescription");
			this.comboBoxImportLink.AccessibleName = resources.GetString("comboBoxImportLink.AccessibleName");
			this.comboBoxImportLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxImportLink.Anchor")));
			this.comboBoxImportLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxImportLink.BackgroundImage")));
			this.comboBoxImportLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxImportLink.Dock")));
			this.comboBoxImportLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxImportLink.Enabled = ((bool)(resources.GetObject("comboBoxImportLink.Enabled")));
			this.comboBoxImportLink.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxImportLink.Font")));
			this.comboBoxImportLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxImportLink.ImeMode")));
			this.comboBoxImportLink.IntegralHeight = ((bool)(resources.GetObject("comboBoxImportLink.IntegralHeight")));
			this.comboBoxImportLink.ItemHeight = ((int)(resources.GetObject("comboBoxImportLink.ItemHeight")));
			this.comboBoxImportLink.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxImportLink.Location")));
			this.comboBoxImportLink.MaxDropDownItems = ((int)(resources.GetObject("comboBoxImportLink.MaxDropDownItems")));
			this.comboBoxImportLink.MaxLength = ((int)(resources.GetObject("comboBoxImportLink.MaxLength")));
			this.comboBoxImportLink.Name = "comboBoxImportLink";
			this.comboBoxImportLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxImportLink.RightToLeft")));
			this.comboBoxImportLink.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxImportLink.Size")));
			this.comboBoxImportLink.TabIndex = ((int)(resources.GetObject("comboBoxImportLink.TabIndex")));
			this.comboBoxImportLink.Text = resources.GetString("comboBoxImportLink.Text");
			this.comboBoxImportLink.Visible = ((bool)(resources.GetObject("comboBoxImportLink.Visible")));
			this.comboBoxImportLink.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportLink_SelectedIndexChanged);
			// 
			// groupBoxDataFile
			// 
			this.groupBoxDataFile.AccessibleDescription = resources.GetString("groupBoxDataFile.AccessibleDescription");
			this.groupBoxDataFile.AccessibleName = resources.GetString("groupBoxDataFile.AccessibleName");
			this.groupBoxDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxDataFile.Anchor")));
			this.groupBoxDataFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxDataFile.BackgroundImage")));
			this.groupBoxDataFile.Controls.Add(this.buttonDataFileOpenFileDlg);
			this.groupBoxDataFile.Controls.Add(this.textBoxDataFile);
			this.groupBoxDataFile.Controls.Add(this.labelStudyDataFile);
			this.groupBoxDataFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxDataFile.Dock")));
			this.groupBoxDataFile.Enabled = ((bool)(resources.GetObject("groupBoxDataFile.Enabled")));
			this.groupBoxDataFile.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxDataFile.Font")));
			this.groupBoxDataFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxDataFile.ImeMode")));
			this.groupBoxDataFile.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxDataFile.Location")));
			this.groupBoxDataFile.Name = "groupBoxDataFile";
			this.groupBoxDataFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxDataFile.RightToLeft")));
			this.groupBoxDataFile.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxDataFile.Size")));
			this.groupBoxDataFile.TabIndex = ((int)(resources.GetObject("groupBoxDataFile.TabIndex")));
			this.groupBoxDataFile.TabStop = false;
			this.groupBoxDataFile.Text = resources.GetString("groupBoxDataFile.Text");
			this.groupBoxDataFile.Visible = ((bool)(resources.GetObject("groupBoxDataFile.Visible")));
			// 
			// buttonDataFileOpenFileDlg
			// 
			this.buttonDataFileOpenFileDlg.AccessibleDescription = resources.GetString("buttonDataFileOpenFileDlg.AccessibleDescription");
			this.buttonDataFileOpenFileDlg.AccessibleName = resources.GetString("buttonDataFileOpenFileDlg.AccessibleName");
			this.buttonDataFileOpenFileDlg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonDataFileOpenFileDlg.Anchor")));
			this.buttonDataFileOpenFileDlg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDataFileOpenFileDlg.BackgroundImage")));
			this.buttonDataFileOpenFileDlg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonDataFileOpenFileDlg.Dock")));
			this.buttonDataFileOpenFileDlg.Enabled = ((bool)(resources.GetObject("buttonDataFileOpenFileDlg.Enabled")));
			this.buttonDataFileOpenFileDlg.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonDataFileOpenFileDlg.FlatStyle")));
			this.buttonDataFileOpenFileDlg.Font = ((System.Drawing.Font)(resources.GetObject("buttonDataFileOpenFileDlg.Font")));
			this.buttonDataFileOpenFileDlg.Image = ((System.Drawing.Image)(resources.GetObject("buttonDataFileOpenFileDlg.Image")));
			this.buttonDataFileOpenFileDlg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDataFileOpenFileDlg.ImageAlign")));
			this.buttonDataFileOpenFileDlg.ImageIndex = ((int)(resources.GetObject("buttonDataFileOpenFileDlg.ImageIndex")));
			this.buttonDataFileOpenFileDlg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonDataFileOpenFileDlg.ImeMode")));
			this.buttonDataFileOpenFileDlg.Location = ((System.Drawing.Point)(resources.GetObject("buttonDataFileOpenFileDlg.Location")));
			this.buttonDataFileOpenFileDlg.Name = "buttonDataFileOpenFileDlg";
			this.buttonDataFileOpenFileDlg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonDataFileOpenFileDlg.RightToLeft")));
			this.buttonDataFileOpenFileDlg.Size = ((System.Drawing.Size)(resources.GetObject("buttonDataFileOpenFileDlg.Size")));
			this.buttonDataFileOpenFileDlg.TabIndex = ((int)(resources.GetObject("buttonDataFileOpenFileDlg.TabIndex")));
			this.buttonDataFileOpenFileDlg.Text = resources.GetString("buttonDataFileOpenFileDlg.Text");
			this.buttonDataFileOpenFileDlg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDataFileOpenFileDlg.TextAlign")));
			this.buttonDataFileOpenFileDlg.Visible = ((bool)(resources.GetObject("buttonDataFileOpenFileDlg.Visible")));
			this.buttonDataFileOpenFileDlg.Click += new System.EventHandler(this.buttonDataFileOpenFileDlg_Click);
			// 
			// textBoxDataFile
			// 
			this.textBoxDataFile.AccessibleDescription = resources.GetString("textBoxDataFile.AccessibleDescription");
			this.textBoxDataFile.AccessibleName = resources.GetString("textBoxDataFile.AccessibleName");
			this.textBoxDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDataFile.Anchor")));
			this.textBoxDataFile.AutoSize = ((bool)(resources.GetObject("textBoxDataFile.AutoSize")));
			this.textBoxDataFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDataFile.BackgroundImage")));
			this.textBoxDataFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDataFile.Dock")));
			this.textBoxDataFile.Enabled = ((bool)(resources.GetObject("textBoxDataFile.Enabled")));
			this.textBoxDataFile.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDataFile.Font")));
			this.textBoxDataFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDataFile.ImeMode")));
			this.textBoxDataFile.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDataFile.Location")));
			this.textBoxDataFile.MaxLength = ((int)(resources.GetObject("textBoxDataFile.MaxLength")));
			this.textBoxDataFile.Multiline = ((bool)(resources.GetObject("textBoxDataFile.Multiline")));
			this.textBoxDataFile.Name = "textBoxDataFile";
			this.textBoxDataFile.PasswordChar = ((char)(resources.GetObject("textBoxDataFile.PasswordChar")));
			this.textBoxDataFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDataFile.RightToLeft")));
			this.textBoxDataFile.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDataFile.ScrollBars")));
			this.textBoxDataFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDataFile.Size")));
			this.textBoxDataFile.TabIndex = ((int)(resources.GetObject("textBoxDataFile.TabIndex")));
			this.textBoxDataFile.Text = resources.GetString("textBoxDataFile.Text");
			this.textBoxDataFile.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDataFile.TextAlign")));
			this.textBoxDataFile.Visible = ((bool)(resources.GetObject("textBoxDataFile.Visible")));
			this.textBoxDataFile.WordWrap = ((bool)(resources.GetObject("textBoxDataFile.WordWrap")));
			// 
			// labelStudyDataFile
			// 
			this.labelStudyDataFile.AccessibleDescription = resources.GetString("labelStudyDataFile.AccessibleDescription");
			this.labelStudyDataFile.AccessibleName = resources.GetString("labelStudyDataFile.AccessibleName");
			this.labelStudyDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelStudyDataFile.Anchor")));
			this.labelStudyDataFile.AutoSize = ((bool)(resources.GetObject("labelStudyDataFile.AutoSize")));
			this.labelStudyDataFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelStudyDataFile.Dock")));
			this.labelStudyDataFile.Enabled = ((bool)(resources.GetObject("labelStudyDataFile.Enabled")));
			this.labelStudyDataFile.Font = ((System.Drawing.Font)(resources.GetObject("labelStudyDataFile.Font")));
			this.labelStudyDataFile.Image = ((System.Drawing.Image)(resources.GetObject("labelStudyDataFile.Image")));
			this.labelStudyDataFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStudyDataFile.ImageAlign")));
			this.labelStudyDataFile.ImageIndex = ((int)(resources.GetObject("labelStudyDataFile.ImageIndex")));
			this.labelStudyDataFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelStudyDataFile.ImeMode")));
			this.labelStudyDataFile.Location = ((System.Drawing.Point)(resources.GetObject("labelStudyDataFile.Location")));
			this.labelStudyDataFile.Name = "labelStudyDataFile";
			this.labelStudyDataFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelStudyDataFile.RightToLeft")));
			this.labelStudyDataFile.Size = ((System.Drawing.Size)(resources.GetObject("labelStudyDataFile.Size")));
			this.labelStudyDataFile.TabIndex = ((int)(resources.GetObject("labelStudyDataFile.TabIndex")));
			this.labelStudyDataFile.Text = resources.GetString("labelStudyDataFile.Text");
			this.labelStudyDataFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelStudyDataFile.TextAlign")));
			this.labelStudyDataFile.Visible = ((bool)(resources.GetObject("labelStudyDataFile.Visible")));
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
			this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOk.Anchor")));
			this.buttonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOk.BackgroundImage")));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOk.Dock")));
			this.buttonOk.Enabled = ((bool)(resources.GetObject("buttonOk.Enabled")));
			this.buttonOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOk.FlatStyle")));
			this.buttonOk.Font = ((System.Drawing.Font)(resources.GetObject("buttonOk.Font")));
			this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
			this.buttonOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.ImageAlign")));
			this.buttonOk.ImageIndex = ((int)(resources.GetObject("buttonOk.ImageIndex")));
			this.buttonOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOk.ImeMode")));
			this.buttonOk.Location = ((System.Drawing.Point)(resources.GetObject("buttonOk.Location")));
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOk.RightToLeft")));
			this.buttonOk.Size = ((System.Drawing.Size)(resources.GetObject("buttonOk.Size")));
			this.buttonOk.TabIndex = ((int)(resources.GetObject("buttonOk.TabIndex")));
			this.buttonOk.Text = resources.GetString("buttonOk.Text");
			this.buttonOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.TextAlign")));
			this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.AccessibleDescription = resources.GetString("buttonNew.AccessibleDescription");
			this.buttonNew.AccessibleName = resources.GetString("buttonNew.AccessibleName");
			this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonNew.Anchor")));
			this.buttonNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNew.BackgroundImage")));
			this.buttonNew.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonNew.Dock")));
			this.buttonNew.Enabled = ((bool)(resources.GetObject("buttonNew.Enabled")));
			this.buttonNew.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonNew.FlatStyle")));
			this.buttonNew.Font = ((System.Drawing.Font)(resources.GetObject("buttonNew.Font")));
			this.buttonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonNew.Image")));
			this.buttonNew.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNew.ImageAlign")));
			this.buttonNew.ImageIndex = ((int)(resources.GetObject("buttonNew.ImageIndex")));
			this.buttonNew.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonNew.ImeMode")));
			this.buttonNew.Location = ((System.Drawing.Point)(resources.GetObject("buttonNew.Location")));
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonNew.RightToLeft")));
			this.buttonNew.Size = ((System.Drawing.Size)(resources.GetObject("buttonNew.Size")));
			this.buttonNew.TabIndex = ((int)(resources.GetObject("buttonNew.TabIndex")));
			this.buttonNew.Text = resources.GetString("buttonNew.Text");
			this.buttonNew.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNew.TextAlign")));
			this.buttonNew.Visible = ((bool)(resources.GetObject("buttonNew.Visible")));
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonSuppress
			// 
			this.buttonSuppress.AccessibleDescription = resources.GetString("buttonSuppress.AccessibleDescription");
			this.buttonSuppress.AccessibleName = resources.GetString("buttonSuppress.AccessibleName");
			this.buttonSuppress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonSuppress.Anchor")));
			this.buttonSuppress.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSuppress.BackgroundImage")));
			this.buttonSuppress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonSuppress.Dock")));
			this.buttonSuppress.Enabled = ((bool)(resources.GetObject("buttonSuppress.Enabled")));
			this.buttonSuppress.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonSuppress.FlatStyle")));
			this.buttonSuppress.Font = ((System.Drawing.Font)(resources.GetObject("buttonSuppress.Font")));
			this.buttonSuppress.Image = ((System.Drawing.Image)(resources.GetObject("buttonSuppress.Image")));
			this.buttonSuppress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonSuppress.ImageAlign")));
			this.buttonSuppress.ImageIndex = ((int)(resources.GetObject("buttonSuppress.ImageIndex")));
			this.buttonSuppress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonSuppress.ImeMode")));
			this.buttonSuppress.Location = ((System.Drawing.Point)(resources.GetObject("buttonSuppress.Location")));
			this.buttonSuppress.Name = "buttonSuppress";
			this.buttonSuppress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonSuppress.RightToLeft")));
			this.buttonSuppress.Size = ((System.Drawing.Size)(resources.GetObject("buttonSuppress.Size")));
			this.buttonSuppress.TabIndex = ((int)(resources.GetObject("buttonSuppress.TabIndex")));
			this.buttonSuppress.Text = resources.GetString("buttonSuppress.Text");
			this.buttonSuppress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonSuppress.TextAlign")));
			this.buttonSuppress.Visible = ((bool)(resources.GetObject("buttonSuppress.Visible")));
			this.buttonSuppress.Click += new System.EventHandler(this.buttonSuppress_Click);
			// 
			// columnHeader
			// 
			this.columnHeader.Text = resources.GetString("columnHeader.Text");
			this.columnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader.TextAlign")));
			this.columnHeader.Width = ((int)(resources.GetObject("columnHeader.Width")));
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// buttonResetIndexKey
			// 
			this.buttonResetIndexKey.AccessibleDescription = resources.GetString("buttonResetIndexKey.AccessibleDescription");
			this.buttonResetIndexKey.AccessibleName = resources.GetString("buttonResetIndexKey.AccessibleName");
			this.buttonResetIndexKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonResetIndexKey.Anchor")));
			this.buttonResetIndexKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonResetIndexKey.BackgroundImage")));
			this.buttonResetIndexKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonResetIndexKey.Dock")));
			this.buttonResetIndexKey.Enabled = ((bool)(resources.GetObject("buttonResetIndexKey.Enabled")));
			this.buttonResetIndexKey.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonResetIndexKey.FlatStyle")));
			this.buttonResetIndexKey.Font = ((System.Drawing.Font)(resources.GetObject("buttonResetIndexKey.Font")));
			this.buttonResetIndexKey.Image = ((System.Drawing.Image)(resources.GetObject("buttonResetIndexKey.Image")));
			this.buttonResetIndexKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonResetIndexKey.ImageAlign")));
			this.buttonResetIndexKey.ImageIndex = ((int)(resources.GetObject("buttonResetIndexKey.ImageIndex")));
			this.buttonResetIndexKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonResetIndexKey.ImeMode")));
			this.buttonResetIndexKey.Location = ((System.Drawing.Point)(resources.GetObject("buttonResetIndexKey.Location")));
			this.buttonResetIndexKey.Name = "buttonResetIndexKey";
			this.buttonResetIndexKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonResetIndexKey.RightToLeft")));
			this.buttonResetIndexKey.Size = ((System.Drawing.Size)(resources.GetObject("buttonResetIndexKey.Size")));
			this.buttonResetIndexKey.TabIndex = ((int)(resources.GetObject("buttonResetIndexKey.TabIndex")));
			this.buttonResetIndexKey.Text = resources.GetString("buttonResetIndexKey.Text");
			this.buttonResetIndexKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonResetIndexKey.TextAlign")));
			this.buttonResetIndexKey.Visible = ((bool)(resources.GetObject("buttonResetIndexKey.Visible")));
			this.buttonResetIndexKey.Click += new System.EventHandler(this.buttonResetIndexKey_Click);
			// 
			// groupBoxIndexKeys
			// 
			this.groupBoxIndexKeys.AccessibleDescription = resources.GetString("groupBoxIndexKeys.AccessibleDescription");
			this.groupBoxIndexKeys.AccessibleName = resources.GetString("groupBoxIndexKeys.AccessibleName");
			this.groupBoxIndexKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxIndexKeys.Anchor")));
			this.groupBoxIndexKeys.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxIndexKeys.BackgroundImage")));
			this.groupBoxIndexKeys.Controls.Add(this.tabControl);
			this.groupBoxIndexKeys.Controls.Add(this.buttonResetIndexKey);
			this.groupBoxIndexKeys.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxIndexKeys.Dock")));
			this.groupBoxIndexKeys.Enabled = ((bool)(resources.GetObject("groupBoxIndexKeys.Enabled")));
			this.groupBoxIndexKeys.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxIndexKeys.Font")));
			this.groupBoxIndexKeys.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxIndexKeys.ImeMode")));
			this.groupBoxIndexKeys.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxIndexKeys.Location")));
			this.groupBoxIndexKeys.Name = "groupBoxIndexKeys";
			this.groupBoxIndexKeys.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxIndexKeys.RightToLeft")));
			this.groupBoxIndexKeys.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxIndexKeys.Size")));
			this.groupBoxIndexKeys.TabIndex = ((int)(resources.GetObject("groupBoxIndexKeys.TabIndex")));
			this.groupBoxIndexKeys.TabStop = false;
			this.groupBoxIndexKeys.Text = resources.GetString("groupBoxIndexKeys.Text");
			this.groupBoxIndexKeys.Visible = ((bool)(resources.GetObject("groupBoxIndexKeys.Visible")));
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
			this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
			this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.Controls.Add(this.tabPageStd);
			this.tabControl.Controls.Add(this.tabPageCsv);
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			this.tabControl.Text = resources.GetString("tabControl.Text");
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageStd
			// 
			this.tabPageStd.AccessibleDescription = resources.GetString("tabPageStd.AccessibleDescription");
			this.tabPageStd.AccessibleName = resources.GetString("tabPageStd.AccessibleName");
			this.tabPageStd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageStd.Anchor")));
			this.tabPageStd.AutoScroll = ((bool)(resources.GetObject("tabPageStd.AutoScroll")));
			this.tabPageStd.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageStd.AutoScrollMargin")));
			this.tabPageStd.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageStd.AutoScrollMinSize")));
			this.tabPageStd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageStd.BackgroundImage")));
			this.tabPageStd.Controls.Add(this.sdbExternalStdKeysEditor);
			this.tabPageStd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageStd.Dock")));
			this.tabPageStd.Enabled = ((bool)(resources.GetObject("tabPageStd.Enabled")));
			this.tabPageStd.Font = ((System.Drawing.Font)(resources.GetObject("tabPageStd.Font")));
			this.tabPageStd.ImageIndex = ((int)(resources.GetObject("tabPageStd.ImageIndex")));
			this.tabPageStd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageStd.ImeMode")));
			this.tabPageStd.Location = ((System.Drawing.Point)(resources.GetObject("tabPageStd.Location")));
			this.tabPageStd.Name = "tabPageStd";
			this.tabPageStd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageStd.RightToLeft")));
			this.tabPageStd.Size = ((System.Drawing.Size)(resources.GetObject("tabPageStd.Size")));
			this.tabPageStd.TabIndex = ((int)(resources.GetObject("tabPageStd.TabIndex")));
			this.tabPageStd.Text = resources.GetString("tabPageStd.Text");
			this.tabPageStd.ToolTipText = resources.GetString("tabPageStd.ToolTipText");
			this.tabPageStd.Visible = ((bool)(resources.GetObject("tabPageStd.Visible")));
			// 
			// sdbExternalStdKeysEditor
			// 
			this.sdbExternalStdKeysEditor.AccessibleDescription = resources.GetString("sdbExternalStdKeysEditor.AccessibleDescription");
			this.sdbExternalStdKeysEditor.AccessibleName = resources.GetString("sdbExternalStdKeysEditor.AccessibleName");
			this.sdbExternalStdKeysEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbExternalStdKeysEditor.Anchor")));
			this.sdbExternalStdKeysEditor.AutoScroll = ((bool)(resources.GetObject("sdbExternalStdKeysEditor.AutoScroll")));
			this.sdbExternalStdKeysEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbExternalStdKeysEditor.AutoScrollMargin")));
			this.sdbExternalStdKeysEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbExternalStdKeysEditor.AutoScrollMinSize")));
			this.sdbExternalStdKeysEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbExternalStdKeysEditor.BackgroundImage")));
			this.sdbExternalStdKeysEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbExternalStdKeysEditor.Dock")));
			this.sdbExternalStdKeysEditor.Enabled = ((bool)(resources.GetObject("sdbExternalStdKeysEditor.Enabled")));
			this.sdbExternalStdKeysEditor.Font = ((System.Drawing.Font)(resources.GetObject("sdbExternalStdKeysEditor.Font")));
			this.sdbExternalStdKeysEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbExternalStdKeysEditor.ImeMode")));
			this.sdbExternalStdKeysEditor.Location = ((System.Drawing.Point)(resources.GetObject("sdbExternalStdKeysEditor.Location")));
			this.sdbExternalStdKeysEditor.Name = "sdbExternalStdKeysEditor";
			this.sdbExternalStdKeysEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbExternalStdKeysEditor.RightToLeft")));
			this.sdbExternalStdKeysEditor.Size = ((System.Drawing.Size)(resources.GetObject("sdbExternalStdKeysEditor.Size")));
			this.sdbExternalStdKeysEditor.Study = null;
			this.sdbExternalStdKeysEditor.TabIndex = ((int)(resources.GetObject("sdbExternalStdKeysEditor.TabIndex")));
			this.sdbExternalStdKeysEditor.Visible = ((bool)(resources.GetObject("sdbExternalStdKeysEditor.Visible")));
			// 
			// tabPageCsv
			// 
			this.tabPageCsv.AccessibleDescription = resources.GetString("tabPageCsv.AccessibleDescription");
			this.tabPageCsv.AccessibleName = resources.GetString("tabPageCsv.AccessibleName");
			this.tabPageCsv.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageCsv.Anchor")));
			this.tabPageCsv.AutoScroll = ((bool)(resources.GetObject("tabPageCsv.AutoScroll")));
			this.tabPageCsv.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageCsv.AutoScrollMargin")));
			this.tabPageCsv.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageCsv.AutoScrollMinSize")));
			this.tabPageCsv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageCsv.BackgroundImage")));
			this.tabPageCsv.Controls.Add(this.sdbExternalCsvKeysEditor);
			this.tabPageCsv.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageCsv.Dock")));
			this.tabPageCsv.Enabled = ((bool)(resources.GetObject("tabPageCsv.Enabled")));
			this.tabPageCsv.Font = ((System.Drawing.Font)(resources.GetObject("tabPageCsv.Font")));
			this.tabPageCsv.ImageIndex = ((int)(resources.GetObject("tabPageCsv.ImageIndex")));
			this.tabPageCsv.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageCsv.ImeMode")));
			this.tabPageCsv.Location = ((System.Drawing.Point)(resources.GetObject("tabPageCsv.Location")));
			this.tabPageCsv.Name = "tabPageCsv";
			this.tabPageCsv.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageCsv.RightToLeft")));
			this.tabPageCsv.Size = ((System.Drawing.Size)(resources.GetObject("tabPageCsv.Size")));
			this.tabPageCsv.TabIndex = ((int)(resources.GetObject("tabPageCsv.TabIndex")));
			this.tabPageCsv.Text = resources.GetString("tabPageCsv.Text");
			this.tabPageCsv.ToolTipText = resources.GetString("tabPageCsv.ToolTipText");
			this.tabPageCsv.Visible = ((bool)(resources.GetObject("tabPageCsv.Visible")));
			// 
			// sdbExternalCsvKeysEditor
			// 
			this.sdbExternalCsvKeysEditor.AccessibleDescription = resources.GetString("sdbExternalCsvKeysEditor.AccessibleDescription");
			this.sdbExternalCsvKeysEditor.AccessibleName = resources.GetString("sdbExternalCsvKeysEditor.AccessibleName");
			this.sdbExternalCsvKeysEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbExternalCsvKeysEditor.Anchor")));
			this.sdbExternalCsvKeysEditor.AutoScroll = ((bool)(resources.GetObject("sdbExternalCsvKeysEditor.AutoScroll")));
			this.sdbExternalCsvKeysEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbExternalCsvKeysEditor.AutoScrollMargin")));
			this.sdbExternalCsvKeysEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbExternalCsvKeysEditor.AutoScrollMinSize")));
			this.sdbExternalCsvKeysEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbExternalCsvKeysEditor.BackgroundImage")));
			this.sdbExternalCsvKeysEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbExternalCsvKeysEditor.Dock")));
			this.sdbExternalCsvKeysEditor.Enabled = ((bool)(resources.GetObject("sdbExternalCsvKeysEditor.Enabled")));
			this.sdbExternalCsvKeysEditor.Font = ((System.Drawing.Font)(resources.GetObject("sdbExternalCsvKeysEditor.Font")));
			this.sdbExternalCsvKeysEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbExternalCsvKeysEditor.ImeMode")));
			this.sdbExternalCsvKeysEditor.Location = ((System.Drawing.Point)(resources.GetObject("sdbExternalCsvKeysEditor.Location")));
			this.sdbExternalCsvKeysEditor.Name = "sdbExternalCsvKeysEditor";
			this.sdbExternalCsvKeysEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbExternalCsvKeysEditor.RightToLeft")));
			this.sdbExternalCsvKeysEditor.Size = ((System.Drawing.Size)(resources.GetObject("sdbExternalCsvKeysEditor.Size")));
			this.sdbExternalCsvKeysEditor.Study = null;
			this.sdbExternalCsvKeysEditor.TabIndex = ((int)(resources.GetObject("sdbExternalCsvKeysEditor.TabIndex")));
			this.sdbExternalCsvKeysEditor.Visible = ((bool)(resources.GetObject("sdbExternalCsvKeysEditor.Visible")));
			// 
			// buttonNewCsv
			// 
			this.buttonNewCsv.AccessibleDescription = resources.GetString("buttonNewCsv.AccessibleDescription");
			this.buttonNewCsv.AccessibleName = resources.GetString("buttonNewCsv.AccessibleName");
			this.buttonNewCsv.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonNewCsv.Anchor")));
			this.buttonNewCsv.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonNewCsv.BackgroundImage")));
			this.buttonNewCsv.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonNewCsv.Dock")));
			this.buttonNewCsv.Enabled = ((bool)(resources.GetObject("buttonNewCsv.Enabled")));
			this.buttonNewCsv.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonNewCsv.FlatStyle")));
			this.buttonNewCsv.Font = ((System.Drawing.Font)(resources.GetObject("buttonNewCsv.Font")));
			this.buttonNewCsv.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewCsv.Image")));
			this.buttonNewCsv.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNewCsv.ImageAlign")));
			this.buttonNewCsv.ImageIndex = ((int)(resources.GetObject("buttonNewCsv.ImageIndex")));
			this.buttonNewCsv.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonNewCsv.ImeMode")));
			this.buttonNewCsv.Location = ((System.Drawing.Point)(resources.GetObject("buttonNewCsv.Location")));
			this.buttonNewCsv.Name = "buttonNewCsv";
			this.buttonNewCsv.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonNewCsv.RightToLeft")));
			this.buttonNewCsv.Size = ((System.Drawing.Size)(resources.GetObject("buttonNewCsv.Size")));
			this.buttonNewCsv.TabIndex = ((int)(resources.GetObject("buttonNewCsv.TabIndex")));
			this.buttonNewCsv.Text = resources.GetString("buttonNewCsv.Text");
			this.buttonNewCsv.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonNewCsv.TextAlign")));
			this.buttonNewCsv.Visible = ((bool)(resources.GetObject("buttonNewCsv.Visible")));
			this.buttonNewCsv.Click += new System.EventHandler(this.buttonNewCsv_Click);
			// 
			// FExternalTablesDlg
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonNewCsv);
			this.Controls.Add(this.groupBoxIndexKeys);
			this.Controls.Add(this.buttonSuppress);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxDataFile);
			this.Controls.Add(this.comboBoxImportLink);
			this.Controls.Add(this.labelImportLink);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FExternalTablesDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FExternalTablesDlg_Closing);
			this.Load += new System.EventHandler(this.FExternalTablesDlg_Load);
			this.groupBoxDataFile.ResumeLayout(false);
			this.groupBoxIndexKeys.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageStd.ResumeLayout(false);
			this.tabPageCsv.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Global Study-Variables

		private void FExternalTablesDlg_Load(object sender, System.EventArgs e)
		{
			// The editors get the study before any rows are added or filled below.
			sdbExternalStdKeysEditor.Study = m_study;
			sdbExternalCsvKeysEditor.Study = m_study;

			// The dialog edits these clones; the study only receives the list again in Closing or
			// after a removal.
			for (int a = 0; a < m_study.ImportLinks.Count; a++)
				m_importLinks.Add(((SDBImportLink)m_study.ImportLinks[a]).Clone());
			
			lastLinkNumber = m_study.LastLinkNumber;
			comboBoxImportLinkNewIndex = -1;

			//----- fill key editors with the study's text variables
			if (m_study.variables.Count > 0)
			{
				bool goodOne = false;
				for (int i = 0; i < m_study.variables.Count; i++)
				{
					SDBVariable _var = (SDBVariable)m_study.variables[i];
					if (_var.type == EVariableType.TEXT)
					{
						sdbExternalStdKeysEditor.AddVariable(_var);
						sdbExternalCsvKeysEditor.AddVariable(_var);
						goodOne = true;
					}
				}
				// A study whose variables include no TEXT one cannot supply keys, so the dialog
				// closes at once; a study with no variables at all skips this check.
				if (goodOne == false)
				{
					SDBMessages.DisplayError("SDBExternalKey.Errors.NoTextVariableError", "SDBExternalKey.Errors.NoTextTypeVariable", null);
					Close();
					return;
				}
			}

			bool foundSdbKey = false;
			bool foundCsvKey = false;

			int foundLink = 0;

			// Names go into the combo in list order; selecting index 0 for the first link fires
			// the combo handler, which shows that link.
			for (int i = 0; i < m_importLinks.Count; i++)
			{
				SDBImportLink link = (SDBImportLink)m_importLinks[i];
				comboBoxImportLink.Items.Add(link.Name);
				if (i == 0)
				{
					textBoxDataFile.Text = link.File;
					groupBoxDataFile.Enabled = true;
					comboBoxImportLink.SelectedIndex = 0;
				}
				// Only the first link of each key kind fills its editor: five rows are added and
				// the link's keys copied into them in order, the rest reset, e.g. two keys fill
				// rows 0 and 1 and reset rows 2 to 4. Whichever kind appears first selects its tab
				// and disables the other page.
				switch (link.ExternalKeys[0].GetType().Name)
				{
					case "SDBExternalStdKey" :
					{
						if (foundSdbKey)
							break;
						foundLink = 0;
						sdbExternalStdKeysEditor.Enabled = true;
						for (int j = 0; j < 5; j++)
							sdbExternalStdKeysEditor.ExternalKeysList.AddItem();

						foreach (ListViewItem viewItem in sdbExternalStdKeysEditor.ExternalKeysList.Items)
						{
							SDBExternalKeyDisplayWrapper editItem = (SDBExternalKeyDisplayWrapper)viewItem.Tag;
							if (link.ExternalKeys.Count > foundLink)
							{
								((SDBExternalStdKey) editItem.data).SetValues((SDBExternalStdKey)link.ExternalKeys[foundLink++]);
								if (!foundCsvKey)
								{
									tabControl.SelectedIndex = 0;
									tabPageCsv.Enabled = false;
								}
							}
							else
							{
								((SDBExternalStdKey) editItem.data).ResetItem();
							}
						}
						foundSdbKey = true;
						break;
					}
					case "SDBExternalCsvKey" :
					{
						if (foundCsvKey)
							break;
						foundLink = 0;
						sdbExternalCsvKeysEditor.Enabled = true;
						for (int j = 0; j < 5; j++)
							sdbExternalCsvKeysEditor.ExternalKeysList.AddItem();

						foreach (ListViewItem viewItem in sdbExternalCsvKeysEditor.ExternalKeysList.Items)
						{
							SDBExternalCsvKeyDisplayWrapper editItem = (SDBExternalCsvKeyDisplayWrapper)viewItem.Tag;
							if (link.ExternalKeys.Count > foundLink)
							{
								((SDBExternalCsvKey) editItem.data).SetValues((SDBExternalCsvKey)link.ExternalKeys[foundLink++]);
								if (!foundSdbKey)
								{
									tabControl.SelectedIndex = 1;
									tabPageStd.Enabled = false;
								}
							}
							else
							{
								((SDBExternalCsvKey) editItem.data).ResetItem();
							}
						}
						foundCsvKey = true;
						break;
					}
				}
			}
			Refresh();
		}
		#endregion

		#region Events handler
		private void buttonDataFileOpenFileDlg_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Filter = "ASCII files (*.asc)|*.asc|txt files (*.txt)|*.txt|All files (*.*)|*.*";
			// FilterIndex is 1-based, so 3 selects the "All files" entry.
			openFileDlg.FilterIndex = 3;
			openFileDlg.RestoreDirectory = true;
			if (openFileDlg.ShowDialog() == DialogResult.OK)
				if (openFileDlg.OpenFile() != null)
				{
					// Only the text box changes here; the link's File is set when the link passes
					// validation.
					textBoxDataFile.Text = openFileDlg.FileName;
					// update form
					m_modified = true;
				}
		}

		/// <summary>
		/// A No answer keeps the dialog open; otherwise m_cancel makes Closing skip validation, so
		/// edits since the last removal are not written to the study.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			String warningMessage = FMain.message("Warning.Quit.AskConfirmation");
			String warningTitle =  FMain.message("Warning.CancelModifications");
			//... If yes,closing alert box without save
			if (m_modified && 
				MessageBox.Show(this, warningMessage, warningTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
				== DialogResult.No)
			{
				//... cancel form closing
				DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}

			m_cancel = true;
			Close();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Closing then validates the shown link and, only if it passes, writes the working
			// list and link number to the study.
			m_cancel = false;
			Close();
		}
		#endregion

		#region Buttons events handler

		/// <summary>
		/// The shown link must validate before a new one is added; on failure the error has already
		/// been shown and no link is added.
		/// </summary>
		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			// first, be sure that previous index key setting is accepted
			if (ImportLinkValidation(comboBoxImportLink.SelectedIndex))
			{
				SDBImportLink newLink = new SDBImportLink(m_study, lastLinkNumber);
				m_importLinks.Add(newLink);
				lastLinkNumber++;

				groupBoxDataFile.Enabled = true;

				// set new empty values for index keys in list
				ResetExternalKeys();

				sdbExternalStdKeysEditor.Enabled = true;
				sdbExternalStdKeysEditor.Visible = true;
				sdbExternalCsvKeysEditor.Enabled = false;
				sdbExternalCsvKeysEditor.Visible = false;

				// m_validating is off while switching to the standard tab, because the combo still
				// selects the previous link and the tab handler would otherwise force the tab back
				// to that link's key kind.
				m_validating = false;
				tabControl.SelectedIndex = 0;
				tabPageCsv.Enabled = false;
				tabPageStd.Enabled = true;
				m_validating = true;
				
				for (int j = 0; j < 5; j++)
					sdbExternalStdKeysEditor.ExternalKeysList.AddItem();

				comboBoxImportLink.Items.Add(newLink.Name);
				// Selecting the new item fires the combo handler; with m_validating off it skips a
				// second validation of the previous link and just shows the new one, which has no
				// keys, so its rows are reset and the tab stays.
				m_validating = false;
				comboBoxImportLink.SelectedIndex = m_importLinks.Count - 1;
				comboBoxImportLinkNewIndex = comboBoxImportLink.SelectedIndex;
				m_validating = true;

				m_modified = true;
			}
		}

		/// <summary>
		/// Same flow as buttonNew_Click for CSV keys: the CSV editor and tab 1 are shown and the
		/// standard editor hidden.
		/// </summary>
		private void buttonNewCsv_Click(object sender, System.EventArgs e)
		{
			// first, be sure that previous index key setting is accepted
			if (ImportLinkValidation(comboBoxImportLink.SelectedIndex))
			{
				SDBImportLink newLink = new SDBImportLink(m_study, lastLinkNumber);
				m_importLinks.Add(newLink);
				lastLinkNumber++;

				groupBoxDataFile.Enabled = true;

				// set new empty values for index keys in list
				ResetExternalCsvKeys();

				sdbExternalCsvKeysEditor.Enabled = true;
				sdbExternalCsvKeysEditor.Visible = true;
				sdbExternalStdKeysEditor.Enabled = false;
				sdbExternalStdKeysEditor.Visible = false;

				m_validating = false;
				tabControl.SelectedIndex = 1;
				tabPageStd.Enabled = false;
				tabPageCsv.Enabled = true;
				m_validating = true;
				
				for (int j = 0; j < 5; j++)
					sdbExternalCsvKeysEditor.ExternalKeysList.AddItem();

				comboBoxImportLink.Items.Add(newLink.Name);
				m_validating = false;
				comboBoxImportLink.SelectedIndex = m_importLinks.Count - 1;
				comboBoxImportLinkNewIndex = comboBoxImportLink.SelectedIndex;
				m_validating = true;

				m_modified = true;
			}
		}

		private void buttonSuppress_Click(object sender, System.EventArgs e)
		{
			int index = comboBoxImportLink.SelectedIndex;
			if (index == -1)
				return;		// nothing to do

			// warn user if something is already modified
			if (buttonCancel.Enabled)
			{
				if (System.Windows.Forms.DialogResult.No ==  SDBMessages.DisplayWarning("Warning",
					"SDBImportLink.Warning.CancelNotAllowed",  new string[]{" "}))
				{
					return;
				}
			}
			// reset flags
			buttonCancel.Enabled = false;

			SDBImportLink link = (SDBImportLink)m_importLinks[comboBoxImportLink.SelectedIndex];
			// A link just made with New has no keys yet and is not in the study, so nothing is
			// removed from the study for it.
			string stdCsvKey = link.ExternalKeys.Count > 0 ? link.ExternalKeys[0].GetType().Name : "";

			// retrieve import index number
			int foundLink = -1;
			int key = -1;

			// foundLink becomes the link's position among the links whose first key is of the same
			// kind: for links [Std, Csv, Std], removing the third gives key 0, 0, 1, so foundLink
			// is 1.
			foreach (SDBImportLink link2 in m_importLinks)
			{
				if (link2.ExternalKeys.Count > 0 && link2.ExternalKeys[0].GetType().Name == stdCsvKey)
					key++;
				if (link.Equals(link2))
					foundLink = key;
			}

			// A link still used in the study is kept and the removal stops; a link with no keys
			// matches neither case and is only dropped from the list.
			switch(stdCsvKey)
			{
				case "SDBExternalStdKey":
					{
						if (m_study.isImportStdLinkUsed(foundLink))
						{
							SDBMessages.DisplayError("SDBImportLink.Errors.UsedInStudy", "SDBImportLink.Errors.ExistsInStudy", null);
							return;
						}
						m_study.RemoveImportStdLink(foundLink);
						break;
					}
				case "SDBExternalCsvKey":
					{
						if (m_study.isImportCsvLinkUsed(foundLink))
						{
							SDBMessages.DisplayError("SDBImportLink.Errors.UsedInStudy", "SDBImportLink.Errors.ExistsInStudy", null);
							return;
						}
						m_study.RemoveImportCsvLink(foundLink);
						break;
					}
			}

			// reset combos & store new adresses list
			textBoxDataFile.Text = "";
			m_importLinks.RemoveAt(index);
			comboBoxImportLink.Items.Remove(comboBoxImportLink.SelectedItem);
			if (comboBoxImportLink.Items.Count == 0)
			{
				groupBoxDataFile.Enabled = false;
				sdbExternalStdKeysEditor.Enabled = false;
				sdbExternalCsvKeysEditor.Enabled = false;
				comboBoxImportLinkNewIndex = -1;
				comboBoxImportLink.SelectedIndex = -1;
				ResetExternalKeys();
				ResetExternalCsvKeys();
				index = -1;
			}
			else
			{
				m_exSelectedIndex = -1;
				// m_exSelectedIndex is cleared so the combo handler does not validate a removed
				// index; the first item starting with "L" is then selected and shown.
				comboBoxImportLink.SelectedIndex = comboBoxImportLink.FindString("L");
				ImportLink_Show();
			}
			// records persistent values in study
			m_study.LastLinkNumber = lastLinkNumber;
			m_study.ImportLinks = m_importLinks;

			m_modified = true;
		}

		/// <summary>
		/// Calls Reset on the visible tab's list, then drops from the selected link the keys at the
		/// still-selected rows; a link must be selected.
		/// </summary>
		private void buttonResetIndexKey_Click(object sender, System.EventArgs e)
		{
			if (tabControl.SelectedIndex == 0)
			{
				sdbExternalStdKeysEditor.ExternalKeysList.Reset();
				RemoveExternalKeys(sdbExternalStdKeysEditor.ExternalKeysList.SelectedItems);
			}
			else
			{
				sdbExternalCsvKeysEditor.ExternalKeysList.Reset();
				RemoveExternalKeys(sdbExternalCsvKeysEditor.ExternalKeysList.SelectedItems);
			}
			m_modified = true;
		}

		/// <summary>
		/// Drops the link keys that stand at the given rows; a row past the last key holds none.
		/// The keys are gathered first, as each removal shifts the positions after it.
		/// </summary>
		private void RemoveExternalKeys(ListView.SelectedListViewItemCollection rows)
		{
			ArrayList keys = ((SDBImportLink)m_importLinks[comboBoxImportLink.SelectedIndex]).ExternalKeys;
			ArrayList removed = new ArrayList();
			foreach (ListViewItem item in rows)
			{
				if (item.Index < keys.Count)
					removed.Add(keys[item.Index]);
			}
			// E.g. keys [k0, k1, k2] with rows 0 and 2 selected gather [k0, k2] and leave [k1];
			// removing by position would, once k0 was gone, find no key at 2.
			foreach (object key in removed)
				keys.Remove(key);
		}

		private void ResetExternalKeys()
//			selects all standard keys and resets them
//		------------------------------------------------------------------
		{
			// Every row is selected first so that Reset covers the whole list, whereas
			// buttonResetIndexKey_Click calls it with only the user's selection.
			foreach (ListViewItem viewItem in sdbExternalStdKeysEditor.ExternalKeysList.Items)
			{
				viewItem.Selected = true;
			}
			sdbExternalStdKeysEditor.ExternalKeysList.Reset();
			Refresh();
		}

		private void ResetExternalCsvKeys()
		//			selects all CSV keys and resets them
		//		------------------------------------------------------------------
		{
			foreach (ListViewItem viewItem in sdbExternalCsvKeysEditor.ExternalKeysList.Items)
			{
				viewItem.Selected = true;
			}
			sdbExternalCsvKeysEditor.ExternalKeysList.Reset();
			Refresh();
		}


		/// <summary>
		/// Rebuilds the link's keys from the visible tab's rows, keeping in row order only keys
		/// that are Full, then requires every key variable of dimension above 1 to share one
		/// dimension. On a mismatch the keys are cleared and false returned; success sets
		/// m_modified, so Cancel will ask.
		/// </summary>
		private bool SaveExternalKeys(int index)
		{
			// check that all variables have the same dimension
			// save extEditor in m_importLinks
			SDBImportLink link = (SDBImportLink) m_importLinks[index];

			link.ExternalKeys.Clear();
			// Standard keys are built from three values and CSV keys from two, taken from each
			// row's GetValues list.
			if (tabControl.SelectedIndex == 0)
				foreach (ListViewItem viewItem in sdbExternalStdKeysEditor.ExternalKeysList.Items)
				{
					SDBExternalKeyDisplayWrapper editItem = (SDBExternalKeyDisplayWrapper)viewItem.Tag;
					ArrayList lStdKey = new ArrayList();
					lStdKey = (ArrayList)((SDBExternalKey)editItem.data).GetValues();

					SDBExternalStdKey keyStdTmpobj = new SDBExternalStdKey(lStdKey[0], lStdKey[1], lStdKey[2]);

					if (keyStdTmpobj.Full())
					{
						link.ExternalKeys.Add((SDBExternalKey)keyStdTmpobj);	// cast 
					}
				}
			else
				foreach (ListViewItem viewItem in sdbExternalCsvKeysEditor.ExternalKeysList.Items)
				{
					SDBExternalCsvKeyDisplayWrapper editItem = (SDBExternalCsvKeyDisplayWrapper)viewItem.Tag;
					ArrayList lStdKey = new ArrayList();
					lStdKey = (ArrayList)((SDBExternalKey)editItem.data).GetValues();

					SDBExternalCsvKey keyCsvTmpobj = new SDBExternalCsvKey(lStdKey[0], lStdKey[1]);

					if (keyCsvTmpobj.Full())
					{
						link.ExternalKeys.Add((SDBExternalKey)keyCsvTmpobj);	// cast 
					}
				}

			ArrayList dimList = new ArrayList();
			dimList.Clear();
			foreach (SDBExternalKey editItem in ((SDBImportLink)m_importLinks[index]).ExternalKeys)
			{
				// A key with no variables ends the scan.
				if (editItem.Variables.Count == 0)
					break;			// no more keys
				SDBVariable var = m_study.GetVariable(editItem.Variable);
				if (var.dimension > 1)
					dimList.Add(var.dimension);
			}
			// Dimensions of 1 are never compared: variables of dimension 3, 1 and 3 give [3, 3]
			// and pass, while 3 and 2 fail.
			if (dimList.Count > 0 )
			{
				int aDim = 0;
				foreach (int bDim in dimList)
				{
					if (aDim == 0)
						aDim = bDim;
					if (aDim != bDim)
					{
						link.ExternalKeys.Clear();
						SDBMessages.DisplayError(link.Name,
							"SDBImportLink.Errors.NotSameDimension", null);
						return false;
					}
				}
			}

			m_modified = true;
			return true;
		}


		/// <summary>
		/// Validates the shown link against the current controls and saves into it; true when there
		/// is nothing to check. Keys are saved before the file is checked, so they are replaced
		/// even when the file check fails; each failure shows an error and sets the combo back to
		/// m_exSelectedIndex.
		/// </summary>
		private bool ImportLinkValidation(int index)
		{
			if (m_importLinks.Count == 0 || index == -1)
				return true;

			SDBImportLink link = (SDBImportLink)m_importLinks[index];

			//...then, save
			if (! SaveExternalKeys(index))		// validate/save IndexKeys
				return false;

			// test datafile
			if (textBoxDataFile.Text == "")
			{
				SDBMessages.DisplayError("File.Errors.EmptyFileName", "SDBImportLink.Errors.NoFileName", null);
				comboBoxImportLink.SelectedIndex = m_exSelectedIndex;
				return false;
			}
			FileInfo fi = new FileInfo(textBoxDataFile.Text);
			if (!fi.Exists)
			{
				SDBMessages.DisplayError("File.Errors.MustExist", "File.Errors.MustExist", null);
				comboBoxImportLink.SelectedIndex = m_exSelectedIndex;
				return false;
			}

			// The file is stored only once it exists on disk.
			link.File = textBoxDataFile.Text;

			// at least one Index Key must be set
			if (link.ExternalKeys.Count == 0)
			{
				SDBMessages.DisplayError("SDBImportLink.Errors.NoExternalKeySet", "SDBImportLink.Errors.NoExternalKey", null);
				comboBoxImportLink.SelectedIndex = m_exSelectedIndex;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Loads the selected link into the shared controls: its file, the tab of its first key's
		/// kind (a link without keys keeps the current tab), and its keys into the editor rows,
		/// resetting rows past the last key. Both editors are then enabled and shown again, undoing
		/// what New hid.
		/// </summary>
		private void ImportLink_Show()
		{
			SDBImportLink link = (SDBImportLink)m_importLinks[comboBoxImportLink.SelectedIndex];

			textBoxDataFile.Text = link.File;

			int foundLink = 0;
			if (link.ExternalKeys.Count > 0)
			{
				if (link.ExternalKeys[0].GetType().Name == "SDBExternalStdKey")
				{
					tabControl.SelectedIndex = 0;
					tabPageCsv.Enabled = false;
					tabPageStd.Enabled = true;
				}
				else
				{
					tabControl.SelectedIndex = 1;
					tabPageStd.Enabled = false;
					tabPageCsv.Enabled = true;
				}
			}
			if (tabControl.SelectedIndex == 0)
				foreach (ListViewItem viewItem in sdbExternalStdKeysEditor.ExternalKeysList.Items)
				{
					SDBExternalKeyDisplayWrapper editItem = (SDBExternalKeyDisplayWrapper)viewItem.Tag;
					if (link.ExternalKeys.Count > foundLink)
					{
						((SDBExternalStdKey) editItem.data).SetValues((SDBExternalStdKey) link.ExternalKeys[foundLink++]);
					}
					else
					{
						((SDBExternalStdKey) editItem.data).ResetItem();
					}
				}
			else
			{
				tabControl.SelectedIndex = 1;
				foreach (ListViewItem viewItem in sdbExternalCsvKeysEditor.ExternalKeysList.Items)
				{
					SDBExternalCsvKeyDisplayWrapper editItem = (SDBExternalCsvKeyDisplayWrapper)viewItem.Tag;
					if (link.ExternalKeys.Count > foundLink)
					{
						((SDBExternalCsvKey) editItem.data).SetValues((SDBExternalCsvKey) link.ExternalKeys[foundLink++]);
					}
					else
					{
						((SDBExternalCsvKey) editItem.data).ResetItem();
					}
				}
			}
			groupBoxDataFile.Enabled = true;
			sdbExternalStdKeysEditor.Enabled = true;
			sdbExternalStdKeysEditor.Visible = true;
			sdbExternalCsvKeysEditor.Enabled = true;
			sdbExternalCsvKeysEditor.Visible = true;
			Refresh();
		}

		private void comboBoxImportLink_SelectedIndexChanged(object sender, System.EventArgs e)
//			catches selection event raised by user
//		------------------------------
		{
			// ignores raised event when behaviour is
			// Index == -1		-> combo just has been reset (no more items)
			// exSelected == Index	-> don't need to proceed
			if (comboBoxImportLink.SelectedIndex != -1 &&
				m_exSelectedIndex != comboBoxImportLink.SelectedIndex)
			{
				// if new import link to set, first validate previous
				if (m_exSelectedIndex != -1 && m_validating)
					ImportLinkValidation(m_exSelectedIndex);

				// The validation above must come first, as the text box and editors still hold the
				// previous link's data until this call overwrites them. If it fails it sets the
				// selection back to m_exSelectedIndex; that nested event is ignored, and this call
				// then shows the previous link again.
				ImportLink_Show();

				m_exSelectedIndex = comboBoxImportLink.SelectedIndex;	
			}
		}

		/// <summary>
		/// Runs for every close, including those from Ok and Cancel; with no link selected nothing
		/// is validated or written back.
		/// </summary>
		private void FExternalTablesDlg_Closing(object sender, CancelEventArgs e)
		{
			if (m_cancel)
				return;
			if (comboBoxImportLink.SelectedIndex == -1)
				return;
			if (! ImportLinkValidation(comboBoxImportLink.SelectedIndex))
			{
				e.Cancel = true;	// user has clicked on Ok but there's a problem with the datas
				return;
			}

			// records persistent values in study
			m_study.LastLinkNumber = lastLinkNumber;
			m_study.ImportLinks = m_importLinks;
		}
		#endregion

		/// <summary>
		/// For a link that already has keys, a change to the other kind's tab is turned back;
		/// setting SelectedIndex fires this handler again, which then finds the tab matching and
		/// stops. Links without keys, and changes made while m_validating is off, are left alone.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (comboBoxImportLink.SelectedIndex == -1)
				return;
			SDBImportLink link = (SDBImportLink) m_importLinks[comboBoxImportLink.SelectedIndex];

			if (link.ExternalKeys.Count > 0 && m_validating == true)
			{
				// keep the tab matching the type of the link's keys
				if (link.ExternalKeys[0].GetType().Name == "SDBExternalStdKey" && tabControl.SelectedIndex != 0)
				{
					tabControl.SelectedIndex = 0;
					return;
				}
				if (link.ExternalKeys[0].GetType().Name == "SDBExternalCsvKey" && tabControl.SelectedIndex != 1)
				{
					tabControl.SelectedIndex = 1;
					return;
				}
			}
		}
	}
}
