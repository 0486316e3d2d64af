/*
 * Lets the user edit a variable's import function in a modal dialog. Display takes the list item,
 * stores its variable and shows the form. On load, the form opens a transaction on the variable,
 * copies any existing import settings into the controls and fills the link list through LoadLinks.
 * OK builds a new import function from the controls and commits. Cancel rolls back, and so does
 * Display's finally block if the transaction is still open. The link handling shares m_linkName,
 * m_dimLink and m_transactionOpen.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Sytaria.Functions;

namespace Sytaria.Study
{
	/// <summary>
	/// Editor dialog for the import function of a variable.
	/// </summary>
	public class FFunctionImportDlg : SDBListView.SDBListViewButtonEditorDlg
	{
		private Button buttonOk;
		private Button buttonCancel;
		private RadioButton radioButtonValue;
		private RadioButton radioButtonRank;
		private GroupBox groupBoxRecords;
		private Label labelRecordsFrom;
		private CheckBox checkBoxSpacesToZero;
		private GroupBox groupBoxByValue;
		private Label labelValuesStep;
		private Label labelNumberOfValues;
		private SDBVariable m_variable;
		private NumericUpDown numericUpDownNumberOfValues;
		private NumericUpDown numericUpDownValuesStep;
		private Label labelOccurStep;
		private NumericUpDown numericUpDownOccurStep;
		private NumericUpDown numericUpDownFrom;
		private Label labelRecordsTo;
		private NumericUpDown numericUpDownTo;
		private GroupBox groupBoxMultiResponses;
		private Label labelImportLink;
		private ComboBox comboBoxImportLinks;
		private Container components;
		/// <summary>
		/// Stays -1 unless the existing import function holds a link index; Load passes it to
		/// LoadLinks to preselect that link.
		/// </summary>
		private int m_initialIndex = -1;
		/// <summary>
		/// One flag per combo entry, at the same index; true when the link's key variable has this
		/// variable's dimension and both exceed 1.
		/// </summary>
		private ArrayList m_dimLink = new ArrayList();
		/// <summary>
		/// Names of every link whose first key is a std key, including links LoadLinks rejects. Its
		/// indices can therefore differ from the combo's.
		/// </summary>
		private ArrayList m_linkName = new ArrayList();
		/// <summary>
		/// Set right after StartTransaction in Load and cleared by OK (after Commit) or Cancel
		/// (after Rollback).
		/// </summary>
		private bool m_transactionOpen = false;

		public FFunctionImportDlg()
		{
			InitializeComponent();
			m_variable = (SDBVariable)m_object;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(FFunctionImportDlg));
			this.buttonOk = new Button();
			this.buttonCancel = new Button();
			this.groupBoxMultiResponses = new GroupBox();
			this.radioButtonRank = new RadioButton();
			this.radioButtonValue = new RadioButton();
			this.groupBoxRecords = new GroupBox();
			this.comboBoxImportLinks = new ComboBox();
			this.numericUpDownFrom = new NumericUpDown();
			this.numericUpDownTo = new NumericUpDown();
			this.labelRecordsTo = new Label();
			this.labelRecordsFrom = new Label();
			this.labelImportLink = new Label();
			this.checkBoxSpacesToZero = new CheckBox();
			this.groupBoxByValue = new GroupBox();
			this.numericUpDownValuesStep = new NumericUpDown();
			this.labelValuesStep = new Label();
			this.labelNumberOfValues = new Label();
			this.numericUpDownNumberOfValues = new NumericUpDown();
			this.numericUpDownOccurStep = new NumericUpDown();
			this.labelOccurStep = new Label();
			this.groupBoxMultiResponses.SuspendLayout();
			this.groupBoxRecords.SuspendLayout();
			((ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
			((ISupportInitialize)(this.numericUpDownTo)).BeginInit();
			this.groupBoxByValue.SuspendLayout();
			((ISupportInitialize)(this.numericUpDownValuesStep)).BeginInit();
			((ISupportInitialize)(this.numericUpDownNumberOfValues)).BeginInit();
			((ISupportInitialize)(this.numericUpDownOccurStep)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
			this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
			this.buttonOk.Anchor = ((AnchorStyles)(resources.GetObject("buttonOk.Anchor")));
			this.buttonOk.BackgroundImage = ((Image)(resources.GetObject("buttonOk.BackgroundImage")));
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Dock = ((DockStyle)(resources.GetObject("buttonOk.Dock")));
			this.buttonOk.Enabled = ((bool)(resources.GetObject("buttonOk.Enabled")));
			this.buttonOk.FlatStyle = ((FlatStyle)(resources.GetObject("buttonOk.FlatStyle")));
			this.buttonOk.Font = ((Font)(resources.GetObject("buttonOk.Font")));
			this.buttonOk.Image = ((Image)(resources.GetObject("buttonOk.Image")));
			this.buttonOk.ImageAlign = ((ContentAlignment)(resources.GetObject("buttonOk.ImageAlign")));
			this.buttonOk.ImageIndex = ((int)(resources.GetObject("buttonOk.ImageIndex")));
			this.buttonOk.ImeMode = ((ImeMode)(resources.GetObject("buttonOk.ImeMode")));
			this.buttonOk.Location = ((Point)(resources.GetObject("buttonOk.Location")));
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.RightToLeft = ((RightToLeft)(resources.GetObject("buttonOk.RightToLeft")));
			this.buttonOk.Size = ((Size)(resources.GetObject("buttonOk.Size")));
			this.buttonOk.TabIndex = ((int)(resources.GetObject("buttonOk.TabIndex")));
			this.buttonOk.Text = resources.GetString("buttonOk.Text");
			this.buttonOk.TextAlign = ((ContentAlignment)(resources.GetObject("buttonOk.TextAlign")));
			this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
			this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Dock = ((DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxMultiResponses
			// 
			this.groupBoxMultiResponses.AccessibleDescription = resources.GetString("groupBoxMultiResponses.AccessibleDescription");
			this.groupBoxMultiResponses.AccessibleName = resources.GetString("groupBoxMultiResponses.AccessibleName");
			this.groupBoxMultiResponses.Anchor = ((AnchorStyles)(resources.GetObject("groupBoxMultiResponses.Anchor")));
			this.groupBoxMultiResponses.BackgroundImage = ((Image)(resources.GetObject("groupBoxMultiResponses.BackgroundImage")));
			this.groupBoxMultiResponses.Controls.Add(this.radioButtonRank);
			this.groupBoxMultiResponses.Controls.Add(this.radioButtonValue);
			this.groupBoxMultiResponses.Dock = ((DockStyle)(resources.GetObject("groupBoxMultiResponses.Dock")));
			this.groupBoxMultiResponses.Enabled = ((bool)(resources.GetObject("groupBoxMultiResponses.Enabled")));
			this.groupBoxMultiResponses.Font = ((Font)(resources.GetObject("groupBoxMultiResponses.Font")));
			this.groupBoxMultiResponses.ImeMode = ((ImeMode)(resources.GetObject("groupBoxMultiResponses.ImeMode")));
			this.groupBoxMultiResponses.Location = ((Point)(resources.GetObject("groupBoxMultiResponses.Location")));
			this.groupBoxMultiResponses.Name = "groupBoxMultiResponses";
			this.groupBoxMultiResponses.RightToLeft = ((RightToLeft)(resources.GetObject("groupBoxMultiResponses.RightToLeft")));
			this.groupBoxMultiResponses.Size = ((Size)(resources.GetObject("groupBoxMultiResponses.Size")));
			this.groupBoxMultiResponses.TabIndex = ((int)(resources.GetObject("groupBoxMultiResponses.TabIndex")));
			this.groupBoxMultiResponses.TabStop = false;
			this.groupBoxMultiResponses.Text = resources.GetString("groupBoxMultiResponses.Text");
			this.groupBoxMultiResponses.Visible = ((bool)(resources.GetObject("groupBoxMultiResponses.Visible")));
			// 
			// radioButtonRank
			// 
			this.radioButtonRank.AccessibleDescription = resources.GetString("radioButtonRank.AccessibleDescription");
			this.radioButtonRank.AccessibleName = resources.GetString("radioButtonRank.AccessibleName");
			this.radioButtonRank.Anchor = ((AnchorStyles)(resources.GetObject("radioButtonRank.Anchor")));
			this.radioButtonRank.Appearance = ((Appearance)(resources.GetObject("radioButtonRank.Appearance")));
			this.radioButtonRank.BackgroundImage = ((Image)(resources.GetObject("radioButtonRank.BackgroundImage")));
			this.radioButtonRank.CheckAlign = ((ContentAlignment)(resources.GetObject("radioButtonRank.CheckAlign")));
			this.radioButtonRank.Dock = ((DockStyle)(resources.GetObject("radioButtonRank.Dock")));
			this.radioButtonRank.Enabled = ((bool)(resources.GetObject("radioButtonRank.Enabled")));
			this.radioButtonRank.FlatStyle = ((FlatStyle)(resources.GetObject("radioButtonRank.FlatStyle")));
			this.radioButtonRank.Font = ((Font)(resources.GetObject("radioButtonRank.Font")));
			this.radioButtonRank.Image = ((Image)(resources.GetObject("radioButtonRank.Image")));
			this.radioButtonRank.ImageAlign = ((ContentAlignment)(resources.GetObject("radioButtonRank.ImageAlign")));
			this.radioButtonRank.ImageIndex = ((int)(resources.GetObject("radioButtonRank.ImageIndex")));
			this.radioButtonRank.ImeMode = ((ImeMode)(resources.GetObject("radioButtonRank.ImeMode")));
			this.radioButtonRank.Location = ((Point)(resources.GetObject("radioButtonRank.Location")));
			this.radioButtonRank.Name = "radioButtonRank";
			this.radioButtonRank.RightToLeft = ((RightToLeft)(resources.GetObject("radioButtonRank.RightToLeft")));
			this.radioButtonRank.Size = ((Size)(resources.GetObject("radioButtonRank.Size")));
			this.radioButtonRank.TabIndex = ((int)(resources.GetObject("radioButtonRank.TabIndex")));
			this.radioButtonRank.Text = resources.GetString("radioButtonRank.Text");
			this.radioButtonRank.TextAlign = ((ContentAlignment)(resources.GetObject("radioButtonRank.TextAlign")));
			this.radioButtonRank.Visible = ((bool)(resources.GetObject("radioButtonRank.Visible")));
			this.radioButtonRank.CheckedChanged += new EventHandler(this.radioButtonRank_CheckedChanged);
			// 
			// radioButtonValue
			// 
			this.radioButtonValue.AccessibleDescription = resources.GetString("radioButtonValue.AccessibleDescription");
			this.radioButtonValue.AccessibleName = resources.GetString("radioButtonValue.AccessibleName");
			this.radioButtonValue.Anchor = ((AnchorStyles)(resources.GetObject("radioButtonValue.Anchor")));
			this.radioButtonValue.Appearance = ((Appearance)(resources.GetObject("radioButtonValue.Appearance")));
			this.radioButtonValue.BackgroundImage = ((Image)(resources.GetObject("radioButtonValue.BackgroundImage")));
			this.radioButtonValue.CheckAlign = ((ContentAlignment)(resources.GetObject("radioButtonValue.CheckAlign")));
			this.radioButtonValue.Checked = true;
			this.radioButtonValue.Dock = ((DockStyle)(resources.GetObject("radioButtonValue.Dock")));
			this.radioButtonValue.Enabled = ((bool)(resources.GetObject("radioButtonValue.Enabled")));
			this.radioButtonValue.FlatStyle = ((FlatStyle)(resources.GetObject("radioButtonValue.FlatStyle")));
			this.radioButtonValue.Font = ((Font)(resources.GetObject("radioButtonValue.Font")));
			this.radioButtonValue.Image = ((Image)(resources.GetObject("radioButtonValue.Image")));
			this.radioButtonValue.ImageAlign = ((ContentAlignment)(resources.GetObject("radioButtonValue.ImageAlign")));
			this.radioButtonValue.ImageIndex = ((int)(resources.GetObject("radioButtonValue.ImageIndex")));
			this.radioButtonValue.ImeMode = ((ImeMode)(resources.GetObject("radioButtonValue.ImeMode")));
			this.radioButtonValue.Location = ((Point)(resources.GetObject("radioButtonValue.Location")));
			this.radioButtonValue.Name = "radioButtonValue";
			this.radioButtonValue.RightToLeft = ((RightToLeft)(resources.GetObject("radioButtonValue.RightToLeft")));
			this.radioButtonValue.Size = ((Size)(resources.GetObject("radioButtonValue.Size")));
			this.radioButtonValue.TabIndex = ((int)(resources.GetObject("radioButtonValue.TabIndex")));
			this.radioButtonValue.TabStop = true;
			this.radioButtonValue.Text = resources.GetString("radioButtonValue.Text");
			this.radioButtonValue.TextAlign = ((ContentAlignment)(resources.GetObject("radioButtonValue.TextAlign")));
			this.radioButtonValue.Visible = ((bool)(resources.GetObject("radioButtonValue.Visible")));
			this.radioButtonValue.CheckedChanged += new EventHandler(this.radioButtonValue_CheckedChanged);
			// 
			// groupBoxRecords
			// 
			this.groupBoxRecords.AccessibleDescription = resources.GetString("groupBoxRecords.AccessibleDescription");
			this.groupBoxRecords.AccessibleName = resources.GetString("groupBoxRecords.AccessibleName");
			this.groupBoxRecords.Anchor = ((AnchorStyles)(resources.GetObject("groupBoxRecords.Anchor")));
			this.groupBoxRecords.BackgroundImage = ((Image)(resources.GetObject("groupBoxRecords.BackgroundImage")));
			this.groupBoxRecords.Controls.Add(this.comboBoxImportLinks);
			this.groupBoxRecords.Controls.Add(this.numericUpDownFrom);
			this.groupBoxRecords.Controls.Add(this.numericUpDownTo);
			this.groupBoxRecords.Controls.Add(this.labelRecordsTo);
			this.groupBoxRecords.Controls.Add(this.labelRecordsFrom);
			this.groupBoxRecords.Controls.Add(this.labelImportLink);
			this.groupBoxRecords.Dock = ((DockStyle)(resources.GetObject("groupBoxRecords.Dock")));
			this.groupBoxRecords.Enabled = ((bool)(resources.GetObject("groupBoxRecords.Enabled")));
			this.groupBoxRecords.Font = ((Font)(resources.GetObject("groupBoxRecords.Font")));
			this.groupBoxRecords.ImeMode = ((ImeMode)(resources.GetObject("groupBoxRecords.ImeMode")));
			this.groupBoxRecords.Location = ((Point)(resources.GetObject("groupBoxRecords.Location")));
			this.groupBoxRecords.Name = "groupBoxRecords";
			this.groupBoxRecords.RightToLeft = ((RightToLeft)(resources.GetObject("groupBoxRecords.RightToLeft")));
			this.groupBoxRecords.Size = ((Size)(resources.GetObject("groupBoxRecords.Size")));
			this.groupBoxRecords.TabIndex = ((int)(resources.GetObject("groupBoxRecords.TabIndex")));
			this.groupBoxRecords.TabStop = false;
			this.groupBoxRecords.Text = resources.GetString("groupBoxRecords.Text");
			this.groupBoxRecords.Visible = ((bool)(resources.GetObject("groupBoxRecords.Visible")));
			// 
			// comboBoxImportLinks
			// 
			this.comboBoxImportLinks.AccessibleDescription = resources.GetString("comboBoxImportLinks.AccessibleDescription");
			this.comboBoxImportLinks.AccessibleName = resources.GetString("comboBoxImportLinks.AccessibleName");
			this.comboBoxImportLinks.Anchor = ((AnchorStyles)(resources.GetObject("comboBoxImportLinks.Anchor")));
			this.comboBoxImportLinks.BackgroundImage = ((Image)(resources.GetObject("comboBoxImportLinks.BackgroundImage")));
			this.comboBoxImportLinks.Dock = ((DockStyle)(resources.GetObject("comboBoxImportLinks.Dock")));
			this.comboBoxImportLinks.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxImportLinks.Enabled = ((bool)(resources.GetObject("comboBoxImportLinks.Enabled")));
			this.comboBoxImportLinks.Font = ((Font)(resources.GetObject("comboBoxImportLinks.Font")));
			this.comboBoxImportLinks.ImeMode = ((ImeMode)(resources.GetObject("comboBoxImportLinks.ImeMode")));
			this.comboBoxImportLinks.IntegralHeight = ((bool)(resources.GetObject("comboBoxImportLinks.IntegralHeight")));
			this.comboBoxImportLinks.ItemHeight = ((int)(resources.GetObject("comboBoxImportLinks.ItemHeight")));
			this.comboBoxImportLinks.Location = ((Point)(resources.GetObject("comboBoxImportLinks.Location")));
			this.comboBoxImportLinks.MaxDropDownItems = ((int)(resources.GetObject("comboBoxImportLinks.MaxDropDownItems")));
			this.comboBoxImportLinks.MaxLength = ((int)(resources.GetObject("comboBoxImportLinks.MaxLength")));
			this.comboBoxImportLinks.Name = "comboBoxImportLinks";
			this.comboBoxImportLinks.RightToLeft = ((RightToLeft)(resources.GetObject("comboBoxImportLinks.RightToLeft")));
			this.comboBoxImportLinks.Size = ((Size)(resources.GetObject("comboBoxImportLinks.Size")));
			this.comboBoxImportLinks.TabIndex = ((int)(resources.GetObject("comboBoxImportLinks.TabIndex")));
			this.comboBoxImportLinks.Text = resources.GetString("comboBoxImportLinks.Text");
			this.comboBoxImportLinks.Visible = ((bool)(resources.GetObject("comboBoxImportLinks.Visible")));
			this.comboBoxImportLinks.SelectedIndexChanged += new EventHandler(this.comboBoxImportLinks_SelectedIndexChanged);
			// 
			// numericUpDownFrom
			// 
			this.numericUpDownFrom.AccessibleDescription = resources.GetString("numericUpDownFrom.AccessibleDescription");
			this.numericUpDownFrom.AccessibleName = resources.GetString("numericUpDownFrom.AccessibleName");
			this.numericUpDownFrom.Anchor = ((AnchorStyles)(resources.GetObject("numericUpDownFrom.Anchor")));
			this.numericUpDownFrom.Dock = ((DockStyle)(resources.GetObject("numericUpDownFrom.Dock")));
			this.numericUpDownFrom.Enabled = ((bool)(resources.GetObject("numericUpDownFrom.Enabled")));
			this.numericUpDownFrom.Font = ((Font)(resources.GetObject("numericUpDownFrom.Font")));
			this.numericUpDownFrom.ImeMode = ((ImeMode)(resources.GetObject("numericUpDownFrom.ImeMode")));
			this.numericUpDownFrom.Location = ((Point)(resources.GetObject("numericUpDownFrom.Location")));
			this.numericUpDownFrom.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDownFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownFrom.Name = "numericUpDownFrom";
			this.numericUpDownFrom.RightToLeft = ((RightToLeft)(resources.GetObject("numericUpDownFrom.RightToLeft")));
			this.numericUpDownFrom.Size = ((Size)(resources.GetObject("numericUpDownFrom.Size")));
			this.numericUpDownFrom.TabIndex = ((int)(resources.GetObject("numericUpDownFrom.TabIndex")));
			this.numericUpDownFrom.TextAlign = ((HorizontalAlignment)(resources.GetObject("numericUpDownFrom.TextAlign")));
			this.numericUpDownFrom.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownFrom.ThousandsSeparator")));
			this.numericUpDownFrom.UpDownAlign = ((LeftRightAlignment)(resources.GetObject("numericUpDownFrom.UpDownAlign")));
			this.numericUpDownFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownFrom.Visible = ((bool)(resources.GetObject("numericUpDownFrom.Visible")));
			this.numericUpDownFrom.ValueChanged += new EventHandler(this.numericUpDownFrom_ValueChanged);
			// 
			// numericUpDownTo
			// 
			this.numericUpDownTo.AccessibleDescription = resources.GetString("numericUpDownTo.AccessibleDescription");
			this.numericUpDownTo.AccessibleName = resources.GetString("numericUpDownTo.AccessibleName");
			this.numericUpDownTo.Anchor = ((AnchorStyles)(resources.GetObject("numericUpDownTo.Anchor")));
			this.numericUpDownTo.Dock = ((DockStyle)(resources.GetObject("numericUpDownTo.Dock")));
			this.numericUpDownTo.Enabled = ((bool)(resources.GetObject("numericUpDownTo.Enabled")));
			this.numericUpDownTo.Font = ((Font)(resources.GetObject("numericUpDownTo.Font")));
			this.numericUpDownTo.ImeMode = ((ImeMode)(resources.GetObject("numericUpDownTo.ImeMode")));
			this.numericUpDownTo.Location = ((Point)(resources.GetObject("numericUpDownTo.Location")));
			this.numericUpDownTo.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDownTo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownTo.Name = "numericUpDownTo";
			this.numericUpDownTo.RightToLeft = ((RightToLeft)(resources.GetObject("numericUpDownTo.RightToLeft")));
			this.numericUpDownTo.Size = ((Size)(resources.GetObject("numericUpDownTo.Size")));
			this.numericUpDownTo.TabIndex = ((int)(resources.GetObject("numericUpDownTo.TabIndex")));
			this.numericUpDownTo.TextAlign = ((HorizontalAlignment)(resources.GetObject("numericUpDownTo.TextAlign")));
			this.numericUpDownTo.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownTo.ThousandsSeparator")));
			this.numericUpDownTo.UpDownAlign = ((LeftRightAlignment)(resources.GetObject("numericUpDownTo.UpDownAlign")));
			this.numericUpDownTo.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownTo.Visible = ((bool)(resources.GetObject("numericUpDownTo.Visible")));
			this.numericUpDownTo.ValueChanged += new EventHandler(this.numericUpDownTo_ValueChanged);
			// 
			// labelRecordsTo
			// 
			this.labelRecordsTo.AccessibleDescription = resources.GetString("labelRecordsTo.AccessibleDescription");
			this.labelRecordsTo.AccessibleName = resources.GetString("labelRecordsTo.AccessibleName");
			this.labelRecordsTo.Anchor = ((AnchorStyles)(resources.GetObject("labelRecordsTo.Anchor")));
			this.labelRecordsTo.AutoSize = ((bool)(resources.GetObject("labelRecordsTo.AutoSize")));
			this.labelRecordsTo.Dock = ((DockStyle)(resources.GetObject("labelRecordsTo.Dock")));
			this.labelRecordsTo.Enabled = ((bool)(resources.GetObject("labelRecordsTo.Enabled")));
			this.labelRecordsTo.Font = ((Font)(resources.GetObject("labelRecordsTo.Font")));
			this.labelRecordsTo.Image = ((Image)(resources.GetObject("labelRecordsTo.Image")));
			this.labelRecordsTo.ImageAlign = ((ContentAlignment)(resources.GetObject("labelRecordsTo.ImageAlign")));
			this.labelRecordsTo.ImageIndex = ((int)(resources.GetObject("labelRecordsTo.ImageIndex")));
			this.labelRecordsTo.ImeMode = ((ImeMode)(resources.GetObject("labelRecordsTo.ImeMode")));
			this.labelRecordsTo.Location = ((Point)(resources.GetObject("labelRecordsTo.Location")));
			this.labelRecordsTo.Name = "labelRecordsTo";
			this.labelRecordsTo.RightToLeft = ((RightToLeft)(resources.GetObject("labelRecordsTo.RightToLeft")));
			this.labelRecordsTo.Size = ((Size)(resources.GetObject("labelRecordsTo.Size")));
			this.labelRecordsTo.TabIndex = ((int)(resources.GetObject("labelRecordsTo.TabIndex")));
			this.labelRecordsTo.Text = resources.GetString("labelRecordsTo.Text");
			this.labelRecordsTo.TextAlign = ((ContentAlignment)(resources.GetObject("labelRecordsTo.TextAlign")));
			this.labelRecordsTo.Visible = ((bool)(resources.GetObject("labelRecordsTo.Visible")));
			// 
			// labelRecordsFrom
			// 
			this.labelRecordsFrom.AccessibleDescription = resources.GetString("labelRecordsFrom.AccessibleDescription");
			this.labelRecordsFrom.AccessibleName = resources.GetString("labelRecordsFrom.AccessibleName");
			this.labelRecordsFrom.Anchor = ((AnchorStyles)(resources.GetObject("labelRecordsFrom.Anchor")));
			this.labelRecordsFrom.AutoSize = ((bool)(resources.GetObject("labelRecordsFrom.AutoSize")));
			this.labelRecordsFrom.Dock = ((DockStyle)(resources.GetObject("labelRecordsFrom.Dock")));
			this.labelRecordsFrom.Enabled = ((bool)(resources.GetObject("labelRecordsFrom.Enabled")));
			this.labelRecordsFrom.Font = ((Font)(resources.GetObject("labelRecordsFrom.Font")));
			this.labelRecordsFrom.Image = ((Image)(resources.GetObject("labelRecordsFrom.Image")));
			this.labelRecordsFrom.ImageAlign = ((ContentAlignment)(resources.GetObject("labelRecordsFrom.ImageAlign")));
			this.labelRecordsFrom.ImageIndex = ((int)(resources.GetObject("labelRecordsFrom.ImageIndex")));
			this.labelRecordsFrom.ImeMode = ((ImeMode)(resources.GetObject("labelRecordsFrom.ImeMode")));
			this.labelRecordsFrom.Location = ((Point)(resources.GetObject("labelRecordsFrom.Location")));
			this.labelRecordsFrom.Name = "labelRecordsFrom";
			this.labelRecordsFrom.RightToLeft = ((RightToLeft)(resources.GetObject("labelRecordsFrom.RightToLeft")));
			this.labelRecordsFrom.Size = ((Size)(resources.GetObject("labelRecordsFrom.Size")));
			this.labelRecordsFrom.TabIndex = ((int)(resources.GetObject("labelRecordsFrom.TabIndex")));
			this.labelRecordsFrom.Text = resources.GetString("labelRecordsFrom.Text");
			this.labelRecordsFrom.TextAlign = ((ContentAlignment)(resources.GetObject("labelRecordsFrom.TextAlign")));
			this.labelRecordsFrom.Visible = ((bool)(resources.GetObject("labelRecordsFrom.Visible")));
			// 
			// labelImportLink
			// 
			this.labelImportLink.AccessibleDescription = resources.GetString("labelImportLink.AccessibleDescription");
			this.labelImportLink.AccessibleName = resources.GetString("labelImportLink.AccessibleName");
			this.labelImportLink.Anchor = ((AnchorStyles)(resources.GetObject("labelImportLink.Anchor")));
			this.labelImportLink.AutoSize = ((bool)(resources.GetObject("labelImportLink.AutoSize")));
			this.labelImportLink.Dock = ((DockStyle)(resources.GetObject("labelImportLink.Dock")));
			this.labelImportLink.Enabled = ((bool)(resources.GetObject("labelImportLink.Enabled")));
			this.labelImportLink.Font = ((Font)(resources.GetObject("labelImportLink.Font")));
			this.labelImportLink.Image = ((Image)(resources.GetObject("labelImportLink.Image")));
			this.labelImportLink.ImageAlign = ((ContentAlignment)(resources.GetObject("labelImportLink.ImageAlign")));
			this.labelImportLink.ImageIndex = ((int)(resources.GetObject("labelImportLink.ImageIndex")));
			this.labelImportLink.ImeMode = ((ImeMode)(resources.GetObject("labelImportLink.ImeMode")));
			this.labelImportLink.Location = ((Point)(resources.GetObject("labelImportLink.Location")));
			this.labelImportLink.Name = "labelImportLink";
			this.labelImportLink.RightToLeft = ((RightToLeft)(resources.GetObject("labelImportLink.RightToLeft")));
			this.labelImportLink.Size = ((Size)(resources.GetObject("labelImportLink.Size")));
			this.labelImportLink.TabIndex = ((int)(resources.GetObject("labelImportLink.TabIndex")));
			this.labelImportLink.Text = resources.GetString("labelImportLink.Text");
			this.labelImportLink.TextAlign = ((ContentAlignment)(resources.GetObject("labelImportLink.TextAlign")));
			this.labelImportLink.Visible = ((bool)(resources.GetObject("labelImportLink.Visible")));
			this.labelImportLink.Click += new EventHandler(this.labelImportLink_Click);
			// 
			// checkBoxSpacesToZero
			// 
			this.checkBoxSpacesToZero.AccessibleDescription = resources.GetString("checkBoxSpacesToZero.AccessibleDescription");
			this.checkBoxSpacesToZero.AccessibleName = resources.GetString("checkBoxSpacesToZero.AccessibleName");
			this.checkBoxSpacesToZero.Anchor = ((AnchorStyles)(resources.GetObject("checkBoxSpacesToZero.Anchor")));
			this.checkBoxSpacesToZero.Appearance = ((Appearance)(resources.GetObject("checkBoxSpacesToZero.Appearance")));
			this.checkBoxSpacesToZero.BackgroundImage = ((Image)(resources.GetObject("checkBoxSpacesToZero.BackgroundImage")));
			this.checkBoxSpacesToZero.CheckAlign = ((ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.CheckAlign")));
			this.checkBoxSpacesToZero.Dock = ((DockStyle)(resources.GetObject("checkBoxSpacesToZero.Dock")));
			this.checkBoxSpacesToZero.Enabled = ((bool)(resources.GetObject("checkBoxSpacesToZero.Enabled")));
			this.checkBoxSpacesToZero.FlatStyle = ((FlatStyle)(resources.GetObject("checkBoxSpacesToZero.FlatStyle")));
			this.checkBoxSpacesToZero.Font = ((Font)(resources.GetObject("checkBoxSpacesToZero.Font")));
			this.checkBoxSpacesToZero.Image = ((Image)(resources.GetObject("checkBoxSpacesToZero.Image")));
			this.checkBoxSpacesToZero.ImageAlign = ((ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.ImageAlign")));
			this.checkBoxSpacesToZero.ImageIndex = ((int)(resources.GetObject("checkBoxSpacesToZero.ImageIndex")));
			this.checkBoxSpacesToZero.ImeMode = ((ImeMode)(resources.GetObject("checkBoxSpacesToZero.ImeMode")));
			this.checkBoxSpacesToZero.Location = ((Point)(resources.GetObject("checkBoxSpacesToZero.Location")));
			this.checkBoxSpacesToZero.Name = "checkBoxSpacesToZero";
			this.checkBoxSpacesToZero.RightToLeft = ((RightToLeft)(resources.GetObject("checkBoxSpacesToZero.RightToLeft")));
			this.checkBoxSpacesToZero.Size = ((Size)(resources.GetObject("checkBoxSpacesToZero.Size")));
			this.checkBoxSpacesToZero.TabIndex = ((int)(resources.GetObject("checkBoxSpacesToZero.TabIndex")));
			this.checkBoxSpacesToZero.Text = resources.GetString("checkBoxSpacesToZero.Text");
			this.checkBoxSpacesToZero.TextAlign = ((ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.TextAlign")));
			this.checkBoxSpacesToZero.Visible = ((bool)(resources.GetObject("checkBoxSpacesToZero.Visible")));
			// 
			// groupBoxByValue
			// 
			this.groupBoxByValue.AccessibleDescription = resources.GetString("groupBoxByValue.AccessibleDescription");
			this.groupBoxByValue.AccessibleName = resources.GetString("groupBoxByValue.AccessibleName");
			this.groupBoxByValue.Anchor = ((AnchorStyles)(resources.GetObject("groupBoxByValue.Anchor")));
			this.groupBoxByValue.BackgroundImage = ((Image)(resources.GetObject("groupBoxByValue.BackgroundImage")));
			this.groupBoxByValue.Controls.Add(this.numericUpDownValuesStep);
			this.groupBoxByValue.Controls.Add(this.labelValuesStep);
			this.groupBoxByValue.Controls.Add(this.labelNumberOfValues);
			this.groupBoxByValue.Controls.Add(this.numericUpDownNumberOfValues);
			this.groupBoxByValue.Dock = ((DockStyle)(resources.GetObject("groupBoxByValue.Dock")));
			this.groupBoxByValue.Enabled = ((bool)(resources.GetObject("groupBoxByValue.Enabled")));
			this.groupBoxByValue.Font = ((Font)(resources.GetObject("groupBoxByValue.Font")));
			this.groupBoxByValue.ImeMode = ((ImeMode)(resources.GetObject("groupBoxByValue.ImeMode")));
			this.groupBoxByValue.Location = ((Point)(resources.GetObject("groupBoxByValue.Location")));
			this.groupBoxByValue.Name = "groupBoxByValue";
			this.groupBoxByValue.RightToLeft = ((RightToLeft)(resources.GetObject("groupBoxByValue.RightToLeft")));
			this.groupBoxByValue.Size = ((Size)(resources.GetObject("groupBoxByValue.Size")));
			this.groupBoxByValue.TabIndex = ((int)(resources.GetObject("groupBoxByValue.TabIndex")));
			this.groupBoxByValue.TabStop = false;
			this.groupBoxByValue.Text = resources.GetString("groupBoxByValue.Text");
			this.groupBoxByValue.Visible = ((bool)(resources.GetObject("groupBoxByValue.Visible")));
			// 
			// numericUpDownValuesStep
			// 
			this.numericUpDownValuesStep.AccessibleDescription = resources.GetString("numericUpDownValuesStep.AccessibleDescription");
			this.numericUpDownValuesStep.AccessibleName = resources.GetString("numericUpDownValuesStep.AccessibleName");
			this.numericUpDownValuesStep.Anchor = ((AnchorStyles)(resources.GetObject("numericUpDownValuesStep.Anchor")));
			this.numericUpDownValuesStep.Dock = ((DockStyle)(resources.GetObject("numericUpDownValuesStep.Dock")));
			this.numericUpDownValuesStep.Enabled = ((bool)(resources.GetObject("numericUpDownValuesStep.Enabled")));
			this.numericUpDownValuesStep.Font = ((Font)(resources.GetObject("numericUpDownValuesStep.Font")));
			this.numericUpDownValuesStep.ImeMode = ((ImeMode)(resources.GetObject("numericUpDownValuesStep.ImeMode")));
			this.numericUpDownValuesStep.Location = ((Point)(resources.GetObject("numericUpDownValuesStep.Location")));
			this.numericUpDownValuesStep.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDownValuesStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownValuesStep.Name = "numericUpDownValuesStep";
			this.numericUpDownValuesStep.RightToLeft = ((RightToLeft)(resources.GetObject("numericUpDownValuesStep.RightToLeft")));
			this.numericUpDownValuesStep.Size = ((Size)(resources.GetObject("numericUpDownValuesStep.Size")));
			this.numericUpDownValuesStep.TabIndex = ((int)(resources.GetObject("numericUpDownValuesStep.TabIndex")));
			this.numericUpDownValuesStep.TextAlign = ((HorizontalAlignment)(resources.GetObject("numericUpDownValuesStep.TextAlign")));
			this.numericUpDownValuesStep.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownValuesStep.ThousandsSeparator")));
			this.numericUpDownValuesStep.UpDownAlign = ((LeftRightAlignment)(resources.GetObject("numericUpDownValuesStep.UpDownAlign")));
			this.numericUpDownValuesStep.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownValuesStep.Visible = ((bool)(resources.GetObject("numericUpDownValuesStep.Visible")));
			// 
			// labelValuesStep
			// 
			this.labelValuesStep.AccessibleDescription = resources.GetString("labelValuesStep.AccessibleDescription");
			this.labelValuesStep.AccessibleName = resources.GetString("labelValuesStep.AccessibleName");
			this.labelValuesStep.Anchor = ((AnchorStyles)(resources.GetObject("labelValuesStep.Anchor")));
			this.labelValuesStep.AutoSize = ((bool)(resources.GetObject("labelValuesStep.AutoSize")));
			this.labelValuesStep.Dock = ((DockStyle)(resources.GetObject("labelValuesStep.Dock")));
			this.labelValuesStep.Enabled = ((bool)(resources.GetObject("labelValuesStep.Enabled")));
			this.labelValuesStep.Font = ((Font)(resources.GetObject("labelValuesStep.Font")));
			this.labelValuesStep.Image = ((Image)(resources.GetObject("labelValuesStep.Image")));
			this.labelValuesStep.ImageAlign = ((ContentAlignment)(resources.GetObject("labelValuesStep.ImageAlign")));
			this.labelValuesStep.ImageIndex = ((int)(resources.GetObject("labelValuesStep.ImageIndex")));
			this.labelValuesStep.ImeMode = ((ImeMode)(resources.GetObject("labelValuesStep.ImeMode")));
			this.labelValuesStep.Location = ((Point)(resources.GetObject("labelValuesStep.Location")));
			this.labelValuesStep.Name = "labelValuesStep";
			this.labelValuesStep.RightToLeft = ((RightToLeft)(resources.GetObject("labelValuesStep.RightToLeft")));
			this.labelValuesStep.Size = ((Size)(resources.GetObject("labelValuesStep.Size")));
			this.labelValuesStep.TabIndex = ((int)(resources.GetObject("labelValuesStep.TabIndex")));
			this.labelValuesStep.Text = resources.GetString("labelValuesStep.Text");
			this.labelValuesStep.TextAlign = ((ContentAlignment)(resources.GetObject("labelValuesStep.TextAlign")));
			this.labelValuesStep.Visible = ((bool)(resources.GetObject("labelValuesStep.Visible")));
			// 
			// labelNumberOfValues
			// 
			this.labelNumberOfValues.AccessibleDescription = resources.GetString("labelNumberOfValues.AccessibleDescription");
			this.labelNumberOfValues.AccessibleName = resources.GetString("labelNumberOfValues.AccessibleName");
			this.labelNumberOfValues.Anchor = ((AnchorStyles)(resources.GetObject("labelNumberOfValues.Anchor")));
			this.labelNumberOfValues.AutoSize = ((bool)(resources.GetObject("labelNumberOfValues.AutoSize")));
			this.labelNumberOfValues.Dock = ((DockStyle)(resources.GetObject("labelNumberOfValues.Dock")));
			this.labelNumberOfValues.Enabled = ((bool)(resources.GetObject("labelNumberOfValues.Enabled")));
			this.labelNumberOfValues.Font = ((Font)(resources.GetObject("labelNumberOfValues.Font")));
			this.labelNumberOfValues.Image = ((Image)(resources.GetObject("labelNumberOfValues.Image")));
			this.labelNumberOfValues.ImageAlign = ((ContentAlignment)(resources.GetObject("labelNumberOfValues.ImageAlign")));
			this.labelNumberOfValues.ImageIndex = ((int)(resources.GetObject("labelNumberOfValues.ImageIndex")));
			this.labelNumberOfValues.ImeMode = ((ImeMode)(resources.GetObject("labelNumberOfValues.ImeMode")));
			this.labelNumberOfValues.Location = ((Point)(resources.GetObject("labelNumberOfValues.Location")));
			this.labelNumberOfValues.Name = "labelNumberOfValues";
			this.labelNumberOfValues.RightToLeft = ((RightToLeft)(resources.GetObject("labelNumberOfValues.RightToLeft")));
			this.labelNumberOfValues.Size = ((Size)(resources.GetObject("labelNumberOfValues.Size")));
			this.labelNumberOfValues.TabIndex = ((int)(resources.GetObject("labelNumberOfValues.TabIndex")));
			this.labelNumberOfValues.Text = resources.GetString("labelNumberOfValues.Text");
			this.labelNumberOfValues.TextAlign = ((ContentAlignment)(resources.GetObject("labelNumberOfValues.TextAlign")));
			this.labelNumberOfValues.Visible = ((bool)(resources.GetObject("labelNumberOfValues.Visible")));
			// 
			// numericUpDownNumberOfValues
			// 
			this.numericUpDownNumberOfValues.AccessibleDescription = resources.GetString("numericUpDownNumberOfValues.AccessibleDescription");
			this.numericUpDownNumberOfValues.AccessibleName = resources.GetString("numericUpDownNumberOfValues.AccessibleName");
			this.numericUpDownNumberOfValues.Anchor = ((AnchorStyles)(resources.GetObject("numericUpDownNumberOfValues.Anchor")));
			this.numericUpDownNumberOfValues.Dock = ((DockStyle)(resources.GetObject("numericUpDownNumberOfValues.Dock")));
			this.numericUpDownNumberOfValues.Enabled = ((bool)(resources.GetObject("numericUpDownNumberOfValues.Enabled")));
			this.numericUpDownNumberOfValues.Font = ((Font)(resources.GetObject("numericUpDownNumberOfValues.Font")));
			this.numericUpDownNumberOfValues.ImeMode = ((ImeMode)(resources.GetObject("numericUpDownNumberOfValues.ImeMode")));
			this.numericUpDownNumberOfValues.Location = ((Point)(resources.GetObject("numericUpDownNumberOfValues.Location")));
			this.numericUpDownNumberOfValues.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDownNumberOfValues.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownNumberOfValues.Name = "numericUpDownNumberOfValues";
			this.numericUpDownNumberOfValues.RightToLeft = ((RightToLeft)(resources.GetObject("numericUpDownNumberOfValues.RightToLeft")));
			this.numericUpDownNumberOfValues.Size = ((Size)(resources.GetObject("numericUpDownNumberOfValues.Size")));
			this.numericUpDownNumberOfValues.TabIndex = ((int)(resources.GetObject("numericUpDownNumberOfValues.TabIndex")));
			this.numericUpDownNumberOfValues.TextAlign = ((HorizontalAlignment)(resources.GetObject("numericUpDownNumberOfValues.TextAlign")));
			this.numericUpDownNumberOfValues.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownNumberOfValues.ThousandsSeparator")));
			this.numericUpDownNumberOfValues.UpDownAlign = ((LeftRightAlignment)(resources.GetObject("numericUpDownNumberOfValues.UpDownAlign")));
			this.numericUpDownNumberOfValues.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownNumberOfValues.Visible = ((bool)(resources.GetObject("numericUpDownNumberOfValues.Visible")));
			// 
			// numericUpDownOccurStep
			// 
			this.numericUpDownOccurStep.AccessibleDescription = resources.GetString("numericUpDownOccurStep.AccessibleDescription");
			this.numericUpDownOccurStep.AccessibleName = resources.GetString("numericUpDownOccurStep.AccessibleName");
			this.numericUpDownOccurStep.Anchor = ((AnchorStyles)(resources.GetObject("numericUpDownOccurStep.Anchor")));
			this.numericUpDownOccurStep.Dock = ((DockStyle)(resources.GetObject("numericUpDownOccurStep.Dock")));
			this.numericUpDownOccurStep.Enabled = ((bool)(resources.GetObject("numericUpDownOccurStep.Enabled")));
			this.numericUpDownOccurStep.Font = ((Font)(resources.GetObject("numericUpDownOccurStep.Font")));
			this.numericUpDownOccurStep.ImeMode = ((ImeMode)(resources.GetObject("numericUpDownOccurStep.ImeMode")));
			this.numericUpDownOccurStep.Location = ((Point)(resources.GetObject("numericUpDownOccurStep.Location")));
			this.numericUpDownOccurStep.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDownOccurStep.Name = "numericUpDownOccurStep";
			this.numericUpDownOccurStep.RightToLeft = ((RightToLeft)(resources.GetObject("numericUpDownOccurStep.RightToLeft")));
			this.numericUpDownOccurStep.Size = ((Size)(resources.GetObject("numericUpDownOccurStep.Size")));
			this.numericUpDownOccurStep.TabIndex = ((int)(resources.GetObject("numericUpDownOccurStep.TabIndex")));
			this.numericUpDownOccurStep.TextAlign = ((HorizontalAlignment)(resources.GetObject("numericUpDownOccurStep.TextAlign")));
			this.numericUpDownOccurStep.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownOccurStep.ThousandsSeparator")));
			this.numericUpDownOccurStep.UpDownAlign = ((LeftRightAlignment)(resources.GetObject("numericUpDownOccurStep.UpDownAlign")));
			this.numericUpDownOccurStep.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownOccurStep.Visible = ((bool)(resources.GetObject("numericUpDownOccurStep.Visible")));
			// 
			// labelOccurStep
			// 
			this.labelOccurStep.AccessibleDescription = resources.GetString("labelOccurStep.AccessibleDescription");
			this.labelOccurStep.AccessibleName = resources.GetString("labelOccurStep.AccessibleName");
			this.labelOccurStep.Anchor = ((AnchorStyles)(resources.GetObject("labelOccurStep.Anchor")));
			this.labelOccurStep.AutoSize = ((bool)(resources.GetObject("labelOccurStep.AutoSize")));
			this.labelOccurStep.Dock = ((DockStyle)(resources.GetObject("labelOccurStep.Dock")));
			this.labelOccurStep.Enabled = ((bool)(resources.GetObject("labelOccurStep.Enabled")));
			this.labelOccurStep.Font = ((Font)(resources.GetObject("labelOccurStep.Font")));
			this.labelOccurStep.Image = ((Image)(resources.GetObject("labelOccurStep.Image")));
			this.labelOccurStep.ImageAlign = ((ContentAlignment)(resources.GetObject("labelOccurStep.ImageAlign")));
			this.labelOccurStep.ImageIndex = ((int)(resources.GetObject("labelOccurStep.ImageIndex")));
			this.labelOccurStep.ImeMode = ((ImeMode)(resources.GetObject("labelOccurStep.ImeMode")));
			this.labelOccurStep.Location = ((Point)(resources.GetObject("labelOccurStep.Location")));
			this.labelOccurStep.Name = "labelOccurStep";
			this.labelOccurStep.RightToLeft = ((RightToLeft)(resources.GetObject("labelOccurStep.RightToLeft")));
			this.labelOccurStep.Size = ((Size)(resources.GetObject("labelOccurStep.Size")));
			this.labelOccurStep.TabIndex = ((int)(resources.GetObject("labelOccurStep.TabIndex")));
			this.labelOccurStep.Text = resources.GetString("labelOccurStep.Text");
			this.labelOccurStep.TextAlign = ((ContentAlignment)(resources.GetObject("labelOccurStep.TextAlign")));
			this.labelOccurStep.Visible = ((bool)(resources.GetObject("labelOccurStep.Visible")));
			// 
			// FFunctionImportDlg
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.groupBoxByValue);
			this.Controls.Add(this.checkBoxSpacesToZero);
			this.Controls.Add(this.labelOccurStep);
			this.Controls.Add(this.groupBoxRecords);
			this.Controls.Add(this.groupBoxMultiResponses);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.numericUpDownOccurStep);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FFunctionImportDlg";
			this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new EventHandler(this.FFunctionImportDlg_Load);
			this.groupBoxMultiResponses.ResumeLayout(false);
			this.groupBoxRecords.ResumeLayout(false);
			((ISupportInitialize)(this.numericUpDownFrom)).EndInit();
			((ISupportInitialize)(this.numericUpDownTo)).EndInit();
			this.groupBoxByValue.ResumeLayout(false);
			((ISupportInitialize)(this.numericUpDownValuesStep)).EndInit();
			((ISupportInitialize)(this.numericUpDownNumberOfValues)).EndInit();
			((ISupportInitialize)(this.numericUpDownOccurStep)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// v must be an SDBListViewItemWrapper whose data is an SDBVariable, or the cast throws;
		/// this replaces the variable taken in the constructor.
		/// </summary>
		public override DialogResult Display(object v)
		{
			m_variable = (SDBVariable)((SDBListView.SDBListViewItemWrapper)v).data;
			try
			{
				return ShowDialog();
			}
			finally
			{
				// Closing by the window close box ends neither OK nor Cancel.
				if (m_transactionOpen)
				{
					m_transactionOpen = false;
					m_variable.Rollback();
				}
			}
		}

		/// <summary>
		/// Only the first key of each link is checked: the nameAdded flag breaks the loop on its
		/// second pass. If the key variable is not found, the link stays valid.
		/// </summary>
		private void LoadLinks(int index)
		{
			foreach (SDBImportLink link in m_variable.study.ImportLinks)
			{
				bool sameDimension = false;
				bool linkValid = true;
				bool nameAdded = false;
				foreach (SDBExternalKey key in link.ExternalKeys)
				{
					if (link.ExternalKeys[0].GetType().Name != "SDBExternalStdKey" || nameAdded)
						break;

					nameAdded = true;
					m_linkName.Add(link.Name);

					SDBVariable keyVariable = m_variable.study.GetVariable(key.Variable);
					if (keyVariable != null)
					{
						if (keyVariable.level <= m_variable.level || !m_variable.study.hasLevels)
						{
							// Example: this variable has dimension 3. A key of dimension 3 is
							// valid and marked same-dimension, a key of dimension 1 is valid but
							// not marked, and a key of dimension 2 is rejected; with this variable
							// at dimension 1, any key above 1 is rejected.
							if ((keyVariable.dimension != m_variable.dimension && m_variable.dimension > 1 && keyVariable.dimension > 1)
								|| (keyVariable.dimension > 1 && m_variable.dimension == 1))
							{
								linkValid = false;
								break;
							}
							if (keyVariable.dimension == m_variable.dimension && m_variable.dimension > 1 && keyVariable.dimension > 1)
								sameDimension = true;
						}
						else
						{
							linkValid = false;
							break;
						}
					}
				}
				if (linkValid && link.ExternalKeys[0].GetType().Name == "SDBExternalStdKey")
				{
					comboBoxImportLinks.Items.Add(link.Name);
					m_dimLink.Add(sameDimension);
				}
			}

			if (m_variable.dimension == 1)
			{
				labelOccurStep.Enabled = false;
				numericUpDownOccurStep.Enabled = false;
			}

			// The index counts positions in m_linkName (the std-key links), not combo entries.
			// FindString matches by prefix and returns the first hit.
			if (index != -1 && index < m_linkName.Count)
			{
				string linkName = (string)m_linkName[index];
				int position = comboBoxImportLinks.FindString(linkName);
				if (position != -1)
					comboBoxImportLinks.SelectedIndex = position;
			}
		}

		private void FFunctionImportDlg_Load(object sender, EventArgs e)
		{
			// Closing here happens before StartTransaction, so there is nothing to roll back.
			if (m_variable.study.ImportLinks.Count == 0)
			{
				Close();
				return;
			}

			bool hasImport = false;
			m_variable.StartTransaction();
			m_transactionOpen = true;
			// Any function other than an import is treated as no import.
			SDBFunctionImport importFunction = m_variable.run as SDBFunctionImport;
			if (importFunction != null)
			{
				hasImport = true;
				int linkIndex = importFunction.ImportLinkIndex;
				if (linkIndex != -1)
					m_initialIndex = linkIndex;
				// Setting From fires its ValueChanged handler, which may raise To and overwrite
				// ValuesStep; the by-value branch below restores ValuesStep. Stored values outside
				// 1..99999 make these assignments throw.
				numericUpDownFrom.Value = importFunction.From;
				numericUpDownTo.Value = importFunction.To;
			}
			LoadLinks(m_initialIndex);

			// Set after LoadLinks because selecting a same-dimension link there zeroes OccurStep;
			// this restores the stored value.
			if (hasImport)
				numericUpDownOccurStep.Value = importFunction.OccurStep;

			// A multiple variable without an import keeps the designer defaults: value mode
			// checked.
			if (m_variable.type != EVariableType.MULTIPLE)
			{
				groupBoxMultiResponses.Enabled = false;
				groupBoxByValue.Enabled = false;
				checkBoxSpacesToZero.Enabled = true;
			}
			else if (hasImport && importFunction.ByValue)
			{
				radioButtonValue.Checked = true;
				numericUpDownNumberOfValues.Value = importFunction.NbValues;
				numericUpDownValuesStep.Value = importFunction.ValueStep;
				checkBoxSpacesToZero.Enabled = false;
			}
			else if (hasImport && !importFunction.ByValue)
			{
				radioButtonRank.Checked = true;
				groupBoxByValue.Enabled = false;
				checkBoxSpacesToZero.Enabled = false;
			}

			// Returns before SpaceToZero is loaded, so the checkbox keeps its designer state for
			// these types.
			if (m_variable.type == EVariableType.TEXT || m_variable.type == EVariableType.BASE)
			{
				checkBoxSpacesToZero.Enabled = false;
				return;
			}

			if (hasImport)
				checkBoxSpacesToZero.Checked = importFunction.SpaceToZero;
		}

		private void radioButtonValue_CheckedChanged(object sender, EventArgs e)
		{
			groupBoxByValue.Enabled = true;
		}

		private void radioButtonRank_CheckedChanged(object sender, EventArgs e)
		{
			groupBoxByValue.Enabled = false;
		}

		/// <summary>
		/// Keeps To at least From and, in value mode, sets ValuesStep to To - From + 1; for example
		/// From 3, To 7 gives 5. Raising To here re-enters the To handler.
		/// </summary>
		private void numericUpDownFrom_ValueChanged(object sender, EventArgs e)
		{
			if (numericUpDownFrom.Value > numericUpDownTo.Value)
				numericUpDownTo.Value = numericUpDownFrom.Value;

			if (groupBoxByValue.Enabled)
			{
				int to = (int)numericUpDownTo.Value;
				int from = (int)numericUpDownFrom.Value;
				numericUpDownValuesStep.Value = 1 + to - from;
			}
		}

		private void numericUpDownTo_ValueChanged(object sender, EventArgs e)
		{
			// Lowering To below From pushes To back up to From; From itself is never lowered.
			if (numericUpDownFrom.Value > numericUpDownTo.Value)
				numericUpDownTo.Value = numericUpDownFrom.Value;

			if (groupBoxByValue.Enabled)
			{
				int to = (int)numericUpDownTo.Value;
				int from = (int)numericUpDownFrom.Value;
				numericUpDownValuesStep.Value = 1 + to - from;
			}
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			m_variable.Rollback();
			m_transactionOpen = false;
			Close();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Replaces any existing function and copies every control, enabled or not.
			m_variable.run = SDBFunction.newFunction(EFunctionType.IMPORT, m_variable);
			SDBFunctionImport importFunction = (SDBFunctionImport)m_variable.run;
			int to = (int)numericUpDownTo.Value;
			int from = (int)numericUpDownFrom.Value;
			importFunction.From = from;
			importFunction.To = to;
			importFunction.NbValues = (int)numericUpDownNumberOfValues.Value;
			importFunction.SpaceToZero = checkBoxSpacesToZero.Checked;
			importFunction.OccurStep = (int)numericUpDownOccurStep.Value;
			importFunction.ByValue = radioButtonValue.Checked;
			importFunction.ValueStep = (int)numericUpDownValuesStep.Value;
			// Maps the combo entry back to its position in m_linkName, which is the index
			// LoadLinks expects. Example: with links A (std key, rejected) and B (std key, valid),
			// the combo holds only B and this stores 1.
			importFunction.ImportLinkIndex = comboBoxImportLinks.SelectedIndex >= 0
				? m_linkName.IndexOf(comboBoxImportLinks.Items[comboBoxImportLinks.SelectedIndex])
				: -1;
			m_variable.size = (int)numericUpDownNumberOfValues.Value;
			m_variable.Commit();
			m_transactionOpen = false;
			Close();
		}

		private void comboBoxImportLinks_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_variable.dimension > 1)
			{
				// m_dimLink is parallel to the combo, so the combo index selects the matching
				// flag.
				bool sameDimension = (bool)m_dimLink[comboBoxImportLinks.SelectedIndex];
				labelOccurStep.Enabled = !sameDimension;
				numericUpDownOccurStep.Enabled = !sameDimension;
				if (sameDimension)
					numericUpDownOccurStep.Value = decimal.Zero;
			}
		}

		private void labelImportLink_Click(object sender, EventArgs e)
		{
		}
	}
}
