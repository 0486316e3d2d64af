/*
 * Edits an SDBRecordType in place through a modal dialog. On load, the rule list and three fields
 * are filled from the record type. On OK, the record number and the two sub-record values are
 * validated and written back. A clone taken in the constructor restores the record type after
 * Cancel or any close without an accepted OK. The OK handler clears m_canClose before validating
 * and sets it again only after every check passes, or when there is no record type, so the Closing
 * handler can keep the form open after a failed check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Study {
    /// <summary>
    /// Summary description for FRecordTypeDlg.
    /// </summary>
    public class FRecordTypeDlg : System.Windows.Forms.Form {
        private System.Windows.Forms.Label labelRecordNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownRecordNumber;
        private System.Windows.Forms.GroupBox groupBoxRules;
        private System.Windows.Forms.GroupBox groupBoxSubRecords;
        private System.Windows.Forms.TextBox textBoxSubRecordStep;
        private System.Windows.Forms.Label labelSubRecordStep;
        private System.Windows.Forms.TextBox textBoxSubRecordNumber;
        private System.Windows.Forms.Label labelSubRecordNumber;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private SDBListViewRecordTypeRules listViewRecordTypeRules;
        private System.Windows.Forms.ColumnHeader RecordTypeRulesCH1;
        private System.Windows.Forms.ColumnHeader RecordTypeRulesCH2;
        private System.Windows.Forms.ColumnHeader RecordTypeRulesCH3;
        private System.Windows.Forms.ColumnHeader RecordTypeRulesCH4;
        private System.Windows.Forms.ColumnHeader RecordTypeRulesCH0;
        private System.Windows.Forms.ContextMenu contextMenu;
        private System.Windows.Forms.MenuItem menuItemRecordTypeRuleNew;
        private System.Windows.Forms.MenuItem menuItemRecordTypeRuleDelete;
        /// <summary>
        /// Record type being edited
        /// </summary>
        private SDBRecordType m_recordType;
        // copy is used to reset initial state if user cancels
        private SDBRecordType m_copyRecordType;
        /// <summary>
        /// The button Click handlers set this before Closing runs. False means an OK check failed
        /// and the close must be vetoed.
        /// </summary>
        private bool m_canClose = true;
        public FRecordTypeDlg(SDBRecordType recordType) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // store record type
            m_recordType = recordType;
            // The clone is taken before the form can change anything, so it holds the state to
            // restore. A null record type leaves the copy null, and every restore call is skipped
            // by its null check.
            m_copyRecordType = (null != m_recordType) ? m_recordType.Clone() : null;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRecordTypeDlg));
            this.labelRecordNumber = new System.Windows.Forms.Label();
            this.numericUpDownRecordNumber = new System.Windows.Forms.NumericUpDown();
            this.groupBoxRules = new System.Windows.Forms.GroupBox();
            this.listViewRecordTypeRules = new SDBListViewRecordTypeRules();
            this.RecordTypeRulesCH0 = new System.Windows.Forms.ColumnHeader();
            this.RecordTypeRulesCH1 = new System.Windows.Forms.ColumnHeader();
            this.RecordTypeRulesCH2 = new System.Windows.Forms.ColumnHeader();
            this.RecordTypeRulesCH3 = new System.Windows.Forms.ColumnHeader();
            this.RecordTypeRulesCH4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemRecordTypeRuleNew = new System.Windows.Forms.MenuItem();
            this.menuItemRecordTypeRuleDelete = new System.Windows.Forms.MenuItem();
            this.groupBoxSubRecords = new System.Windows.Forms.GroupBox();
            this.textBoxSubRecordNumber = new System.Windows.Forms.TextBox();
            this.labelSubRecordNumber = new System.Windows.Forms.Label();
            this.labelSubRecordStep = new System.Windows.Forms.Label();
            this.textBoxSubRecordStep = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRecordNumber)).BeginInit();
            this.groupBoxRules.SuspendLayout();
            this.groupBoxSubRecords.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelRecordNumber
            // 
            this.labelRecordNumber.AccessibleDescription = resources.GetString("labelRecordNumber.AccessibleDescription");
            this.labelRecordNumber.AccessibleName = resources.GetString("labelRecordNumber.AccessibleName");
            this.labelRecordNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordNumber.Anchor")));
            this.labelRecordNumber.AutoSize = ((bool)(resources.GetObject("labelRecordNumber.AutoSize")));
            this.labelRecordNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordNumber.Dock")));
            this.labelRecordNumber.Enabled = ((bool)(resources.GetObject("labelRecordNumber.Enabled")));
            this.labelRecordNumber.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordNumber.Font")));
            this.labelRecordNumber.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordNumber.Image")));
            this.labelRecordNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordNumber.ImageAlign")));
            this.labelRecordNumber.ImageIndex = ((int)(resources.GetObject("labelRecordNumber.ImageIndex")));
            this.labelRecordNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordNumber.ImeMode")));
            this.labelRecordNumber.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordNumber.Location")));
            this.labelRecordNumber.Name = "labelRecordNumber";
            this.labelRecordNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordNumber.RightToLeft")));
            this.labelRecordNumber.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordNumber.Size")));
            this.labelRecordNumber.TabIndex = ((int)(resources.GetObject("labelRecordNumber.TabIndex")));
            this.labelRecordNumber.Text = resources.GetString("labelRecordNumber.Text");
            this.labelRecordNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordNumber.TextAlign")));
            this.labelRecordNumber.Visible = ((bool)(resources.GetObject("labelRecordNumber.Visible")));
            // 
            // numericUpDownRecordNumber
            // 
            this.numericUpDownRecordNumber.AccessibleDescription = resources.GetString("numericUpDownRecordNumber.AccessibleDescription");
            this.numericUpDownRecordNumber.AccessibleName = resources.GetString("numericUpDownRecordNumber.AccessibleName");
            this.numericUpDownRecordNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownRecordNumber.Anchor")));
            this.numericUpDownRecordNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownRecordNumber.Dock")));
            this.numericUpDownRecordNumber.Enabled = ((bool)(resources.GetObject("numericUpDownRecordNumber.Enabled")));
            this.numericUpDownRecordNumber.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownRecordNumber.Font")));
            this.numericUpDownRecordNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownRecordNumber.ImeMode")));
            this.numericUpDownRecordNumber.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownRecordNumber.Location")));
            this.numericUpDownRecordNumber.Maximum = new decimal(new int[] {
																			   32000,
																			   0,
																			   0,
																			   0});
            this.numericUpDownRecordNumber.Minimum = new decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
            this.numericUpDownRecordNumber.Name = "numericUpDownRecordNumber";
            this.numericUpDownRecordNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownRecordNumber.RightToLeft")));
            this.numericUpDownRecordNumber.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownRecordNumber.Size")));
            this.numericUpDownRecordNumber.TabIndex = ((int)(resources.GetObject("numericUpDownRecordNumber.TabIndex")));
            this.numericUpDownRecordNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownRecordNumber.TextAlign")));
            this.numericUpDownRecordNumber.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownRecordNumber.ThousandsSeparator")));
            this.numericUpDownRecordNumber.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownRecordNumber.UpDownAlign")));
            this.numericUpDownRecordNumber.Value = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
            this.numericUpDownRecordNumber.Visible = ((bool)(resources.GetObject("numericUpDownRecordNumber.Visible")));
            // 
            // groupBoxRules
            // 
            this.groupBoxRules.AccessibleDescription = resources.GetString("groupBoxRules.AccessibleDescription");
            this.groupBoxRules.AccessibleName = resources.GetString("groupBoxRules.AccessibleName");
            this.groupBoxRules.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRules.Anchor")));
            this.groupBoxRules.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRules.BackgroundImage")));
            this.groupBoxRules.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.listViewRecordTypeRules});
            this.groupBoxRules.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRules.Dock")));
            this.groupBoxRules.Enabled = ((bool)(resources.GetObject("groupBoxRules.Enabled")));
            this.groupBoxRules.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRules.Font")));
            this.groupBoxRules.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRules.ImeMode")));
            this.groupBoxRules.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRules.Location")));
            this.groupBoxRules.Name = "groupBoxRules";
            this.groupBoxRules.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRules.RightToLeft")));
            this.groupBoxRules.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRules.Size")));
            this.groupBoxRules.TabIndex = ((int)(resources.GetObject("groupBoxRules.TabIndex")));
            this.groupBoxRules.TabStop = false;
            this.groupBoxRules.Text = resources.GetString("groupBoxRules.Text");
            this.groupBoxRules.Visible = ((bool)(resources.GetObject("groupBoxRules.Visible")));
            // 
            // listViewRecordTypeRules
            // 
            this.listViewRecordTypeRules.AccessibleDescription = resources.GetString("listViewRecordTypeRules.AccessibleDescription");
            this.listViewRecordTypeRules.AccessibleName = resources.GetString("listViewRecordTypeRules.AccessibleName");
            this.listViewRecordTypeRules.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewRecordTypeRules.Alignment")));
            this.listViewRecordTypeRules.AllowReplace = true;
            this.listViewRecordTypeRules.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewRecordTypeRules.Anchor")));
            this.listViewRecordTypeRules.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewRecordTypeRules.BackgroundImage")));
            this.listViewRecordTypeRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									   this.RecordTypeRulesCH0,
																									   this.RecordTypeRulesCH1,
																									   this.RecordTypeRulesCH2,
																									   this.RecordTypeRulesCH3,
																									   this.RecordTypeRulesCH4});
            this.listViewRecordTypeRules.ContextMenu = this.contextMenu;
            this.listViewRecordTypeRules.DeleteTagEvent = null;
            this.listViewRecordTypeRules.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewRecordTypeRules.Dock")));
            this.listViewRecordTypeRules.Enabled = ((bool)(resources.GetObject("listViewRecordTypeRules.Enabled")));
            this.listViewRecordTypeRules.Find = null;
            this.listViewRecordTypeRules.Font = ((System.Drawing.Font)(resources.GetObject("listViewRecordTypeRules.Font")));
            this.listViewRecordTypeRules.FullRowSelect = true;
            this.listViewRecordTypeRules.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewRecordTypeRules.ImeMode")));
            this.listViewRecordTypeRules.LabelWrap = ((bool)(resources.GetObject("listViewRecordTypeRules.LabelWrap")));
            this.listViewRecordTypeRules.Location = ((System.Drawing.Point)(resources.GetObject("listViewRecordTypeRules.Location")));
            this.listViewRecordTypeRules.MeasureItem = null;
            this.listViewRecordTypeRules.Name = "listViewRecordTypeRules";
            this.listViewRecordTypeRules.NewTagEvent = null;
            this.listViewRecordTypeRules.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewRecordTypeRules.RightToLeft")));
            this.listViewRecordTypeRules.selectedColumn = 0;
            this.listViewRecordTypeRules.Size = ((System.Drawing.Size)(resources.GetObject("listViewRecordTypeRules.Size")));
            this.listViewRecordTypeRules.TabIndex = ((int)(resources.GetObject("listViewRecordTypeRules.TabIndex")));
            this.listViewRecordTypeRules.Text = resources.GetString("listViewRecordTypeRules.Text");
            this.listViewRecordTypeRules.View = System.Windows.Forms.View.Details;
            this.listViewRecordTypeRules.Visible = ((bool)(resources.GetObject("listViewRecordTypeRules.Visible")));
            // 
            // RecordTypeRulesCH0
            // 
            this.RecordTypeRulesCH0.Text = resources.GetString("RecordTypeRulesCH0.Text");
            this.RecordTypeRulesCH0.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RecordTypeRulesCH0.TextAlign")));
            this.RecordTypeRulesCH0.Width = ((int)(resources.GetObject("RecordTypeRulesCH0.Width")));
            // 
            // RecordTypeRulesCH1
            // 
            this.RecordTypeRulesCH1.Text = resources.GetString("RecordTypeRulesCH1.Text");
            this.RecordTypeRulesCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RecordTypeRulesCH1.TextAlign")));
            this.RecordTypeRulesCH1.Width = ((int)(resources.GetObject("RecordTypeRulesCH1.Width")));
            // 
            // RecordTypeRulesCH2
            // 
            this.RecordTypeRulesCH2.Text = resources.GetString("RecordTypeRulesCH2.Text");
            this.RecordTypeRulesCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RecordTypeRulesCH2.TextAlign")));
            this.RecordTypeRulesCH2.Width = ((int)(resources.GetObject("RecordTypeRulesCH2.Width")));
            // 
            // RecordTypeRulesCH3
            // 
            this.RecordTypeRulesCH3.Text = resources.GetString("RecordTypeRulesCH3.Text");
            this.RecordTypeRulesCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RecordTypeRulesCH3.TextAlign")));
            this.RecordTypeRulesCH3.Width = ((int)(resources.GetObject("RecordTypeRulesCH3.Width")));
            // 
            // RecordTypeRulesCH4
            // 
            this.RecordTypeRulesCH4.Text = resources.GetString("RecordTypeRulesCH4.Text");
            this.RecordTypeRulesCH4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RecordTypeRulesCH4.TextAlign")));
            this.RecordTypeRulesCH4.Width = ((int)(resources.GetObject("RecordTypeRulesCH4.Width")));
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemRecordTypeRuleNew,
																						this.menuItemRecordTypeRuleDelete});
            this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
            // 
            // menuItemRecordTypeRuleNew
            // 
            this.menuItemRecordTypeRuleNew.Enabled = ((bool)(resources.GetObject("menuItemRecordTypeRuleNew.Enabled")));
            this.menuItemRecordTypeRuleNew.Index = 0;
            this.menuItemRecordTypeRuleNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRecordTypeRuleNew.Shortcut")));
            this.menuItemRecordTypeRuleNew.ShowShortcut = ((bool)(resources.GetObject("menuItemRecordTypeRuleNew.ShowShortcut")));
            this.menuItemRecordTypeRuleNew.Text = resources.GetString("menuItemRecordTypeRuleNew.Text");
            this.menuItemRecordTypeRuleNew.Visible = ((bool)(resources.GetObject("menuItemRecordTypeRuleNew.Visible")));
            this.menuItemRecordTypeRuleNew.Click += new System.EventHandler(this.menuItemRecordTypeRuleNew_Click);
            // 
            // menuItemRecordTypeRuleDelete
            // 
            this.menuItemRecordTypeRuleDelete.Enabled = ((bool)(resources.GetObject("menuItemRecordTypeRuleDelete.Enabled")));
            this.menuItemRecordTypeRuleDelete.Index = 1;
            this.menuItemRecordTypeRuleDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRecordTypeRuleDelete.Shortcut")));
            this.menuItemRecordTypeRuleDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemRecordTypeRuleDelete.ShowShortcut")));
            this.menuItemRecordTypeRuleDelete.Text = resources.GetString("menuItemRecordTypeRuleDelete.Text");
            this.menuItemRecordTypeRuleDelete.Visible = ((bool)(resources.GetObject("menuItemRecordTypeRuleDelete.Visible")));
            this.menuItemRecordTypeRuleDelete.Click += new System.EventHandler(this.menuItemRecordTypeRuleDelete_Click);
            // 
            // groupBoxSubRecords
            // 
            this.groupBoxSubRecords.AccessibleDescription = resources.GetString("groupBoxSubRecords.AccessibleDescription");
            this.groupBoxSubRecords.AccessibleName = resources.GetString("groupBoxSubRecords.AccessibleName");
            this.groupBoxSubRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxSubRecords.Anchor")));
            this.groupBoxSubRecords.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxSubRecords.BackgroundImage")));
            this.groupBoxSubRecords.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.textBoxSubRecordNumber,
																							 this.labelSubRecordNumber,
																							 this.labelSubRecordStep,
																							 this.textBoxSubRecordStep});
            this.groupBoxSubRecords.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxSubRecords.Dock")));
            this.groupBoxSubRecords.Enabled = ((bool)(resources.GetObject("groupBoxSubRecords.Enabled")));
            this.groupBoxSubRecords.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxSubRecords.Font")));
            this.groupBoxSubRecords.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxSubRecords.ImeMode")));
            this.groupBoxSubRecords.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxSubRecords.Location")));
            this.groupBoxSubRecords.Name = "groupBoxSubRecords";
            this.groupBoxSubRecords.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxSubRecords.RightToLeft")));
            this.groupBoxSubRecords.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxSubRecords.Size")));
            this.groupBoxSubRecords.TabIndex = ((int)(resources.GetObject("groupBoxSubRecords.TabIndex")));
            this.groupBoxSubRecords.TabStop = false;
            this.groupBoxSubRecords.Text = resources.GetString("groupBoxSubRecords.Text");
            this.groupBoxSubRecords.Visible = ((bool)(resources.GetObject("groupBoxSubRecords.Visible")));
            // 
            // textBoxSubRecordNumber
            // 
            this.textBoxSubRecordNumber.AccessibleDescription = resources.GetString("textBoxSubRecordNumber.AccessibleDescription");
            this.textBoxSubRecordNumber.AccessibleName = resources.GetString("textBoxSubRecordNumber.AccessibleName");
            this.textBoxSubRecordNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxSubRecordNumber.Anchor")));
            this.textBoxSubRecordNumber.AutoSize = ((bool)(resources.GetObject("textBoxSubRecordNumber.AutoSize")));
            this.textBoxSubRecordNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxSubRecordNumber.BackgroundImage")));
            this.textBoxSubRecordNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxSubRecordNumber.Dock")));
            this.textBoxSubRecordNumber.Enabled = ((bool)(resources.GetObject("textBoxSubRecordNumber.Enabled")));
            this.textBoxSubRecordNumber.Font = ((System.Drawing.Font)(resources.GetObject("textBoxSubRecordNumber.Font")));
            this.textBoxSubRecordNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxSubRecordNumber.ImeMode")));
            this.textBoxSubRecordNumber.Location = ((System.Drawing.Point)(resources.GetObject("textBoxSubRecordNumber.Location")));
            this.textBoxSubRecordNumber.MaxLength = ((int)(resources.GetObject("textBoxSubRecordNumber.MaxLength")));
            this.textBoxSubRecordNumber.Multiline = ((bool)(resources.GetObject("textBoxSubRecordNumber.Multiline")));
            this.textBoxSubRecordNumber.Name = "textBoxSubRecordNumber";
            this.textBoxSubRecordNumber.PasswordChar = ((char)(resources.GetObject("textBoxSubRecordNumber.PasswordChar")));
            this.textBoxSubRecordNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxSubRecordNumber.RightToLeft")));
            this.textBoxSubRecordNumber.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxSubRecordNumber.ScrollBars")));
            this.textBoxSubRecordNumber.Size = ((System.Drawing.Size)(resources.GetObject("textBoxSubRecordNumber.Size")));
            this.textBoxSubRecordNumber.TabIndex = ((int)(resources.GetObject("textBoxSubRecordNumber.TabIndex")));
            this.textBoxSubRecordNumber.Text = resources.GetString("textBoxSubRecordNumber.Text");
            this.textBoxSubRecordNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxSubRecordNumber.TextAlign")));
            this.textBoxSubRecordNumber.Visible = ((bool)(resources.GetObject("textBoxSubRecordNumber.Visible")));
            this.textBoxSubRecordNumber.WordWrap = ((bool)(resources.GetObject("textBoxSubRecordNumber.WordWrap")));
            // 
            // labelSubRecordNumber
            // 
            this.labelSubRecordNumber.AccessibleDescription = resources.GetString("labelSubRecordNumber.AccessibleDescription");
            this.labelSubRecordNumber.AccessibleName = resources.GetString("labelSubRecordNumber.AccessibleName");
            this.labelSubRecordNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSubRecordNumber.Anchor")));
            this.labelSubRecordNumber.AutoSize = ((bool)(resources.GetObject("labelSubRecordNumber.AutoSize")));
            this.labelSubRecordNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSubRecordNumber.Dock")));
            this.labelSubRecordNumber.Enabled = ((bool)(resources.GetObject("labelSubRecordNumber.Enabled")));
            this.labelSubRecordNumber.Font = ((System.Drawing.Font)(resources.GetObject("labelSubRecordNumber.Font")));
            this.labelSubRecordNumber.Image = ((System.Drawing.Image)(resources.GetObject("labelSubRecordNumber.Image")));
            this.labelSubRecordNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSubRecordNumber.ImageAlign")));
            this.labelSubRecordNumber.ImageIndex = ((int)(resources.GetObject("labelSubRecordNumber.ImageIndex")));
            this.labelSubRecordNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSubRecordNumber.ImeMode")));
            this.labelSubRecordNumber.Location = ((System.Drawing.Point)(resources.GetObject("labelSubRecordNumber.Location")));
            this.labelSubRecordNumber.Name = "labelSubRecordNumber";
            this.labelSubRecordNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSubRecordNumber.RightToLeft")));
            this.labelSubRecordNumber.Size = ((System.Drawing.Size)(resources.GetObject("labelSubRecordNumber.Size")));
            this.labelSubRecordNumber.TabIndex = ((int)(resources.GetObject("labelSubRecordNumber.TabIndex")));
            this.labelSubRecordNumber.Text = resources.GetString("labelSubRecordNumber.Text");
            this.labelSubRecordNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSubRecordNumber.TextAlign")));
            this.labelSubRecordNumber.Visible = ((bool)(resources.GetObject("labelSubRecordNumber.Visible")));
            // 
            // labelSubRecordStep
            // 
            this.labelSubRecordStep.AccessibleDescription = resources.GetString("labelSubRecordStep.AccessibleDescription");
            this.labelSubRecordStep.AccessibleName = resources.GetString("labelSubRecordStep.AccessibleName");
            this.labelSubRecordStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSubRecordStep.Anchor")));
            this.labelSubRecordStep.AutoSize = ((bool)(resources.GetObject("labelSubRecordStep.AutoSize")));
            this.labelSubRecordStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSubRecordStep.Dock")));
            this.labelSubRecordStep.Enabled = ((bool)(resources.GetObject("labelSubRecordStep.Enabled")));
            this.labelSubRecordStep.Font = ((System.Drawing.Font)(resources.GetObject("labelSubRecordStep.Font")));
            this.labelSubRecordStep.Image = ((System.Drawing.Image)(resources.GetObject("labelSubRecordStep.Image")));
            this.labelSubRecordStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSubRecordStep.ImageAlign")));
            this.labelSubRecordStep.ImageIndex = ((int)(resources.GetObject("labelSubRecordStep.ImageIndex")));
            this.labelSubRecordStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSubRecordStep.ImeMode")));
            this.labelSubRecordStep.Location = ((System.Drawing.Point)(resources.GetObject("labelSubRecordStep.Location")));
            this.labelSubRecordStep.Name = "labelSubRecordStep";
            this.labelSubRecordStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSubRecordStep.RightToLeft")));
            this.labelSubRecordStep.Size = ((System.Drawing.Size)(resources.GetObject("labelSubRecordStep.Size")));
            this.labelSubRecordStep.TabIndex = ((int)(resources.GetObject("labelSubRecordStep.TabIndex")));
            this.labelSubRecordStep.Text = resources.GetString("labelSubRecordStep.Text");
            this.labelSubRecordStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSubRecordStep.TextAlign")));
            this.labelSubRecordStep.Visible = ((bool)(resources.GetObject("labelSubRecordStep.Visible")));
            // 
            // textBoxSubRecordStep
            // 
            this.textBoxSubRecordStep.AccessibleDescription = resources.GetString("textBoxSubRecordStep.AccessibleDescription");
            this.textBoxSubRecordStep.AccessibleName = resources.GetString("textBoxSubRecordStep.AccessibleName");
            this.textBoxSubRecordStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxSubRecordStep.Anchor")));
            this.textBoxSubRecordStep.AutoSize = ((bool)(resources.GetObject("textBoxSubRecordStep.AutoSize")));
            this.textBoxSubRecordStep.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxSubRecordStep.BackgroundImage")));
            this.textBoxSubRecordStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxSubRecordStep.Dock")));
            this.textBoxSubRecordStep.Enabled = ((bool)(resources.GetObject("textBoxSubRecordStep.Enabled")));
            this.textBoxSubRecordStep.Font = ((System.Drawing.Font)(resources.GetObject("textBoxSubRecordStep.Font")));
            this.textBoxSubRecordStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxSubRecordStep.ImeMode")));
            this.textBoxSubRecordStep.Location = ((System.Drawing.Point)(resources.GetObject("textBoxSubRecordStep.Location")));
            this.textBoxSubRecordStep.MaxLength = ((int)(resources.GetObject("textBoxSubRecordStep.MaxLength")));
            this.textBoxSubRecordStep.Multiline = ((bool)(resources.GetObject("textBoxSubRecordStep.Multiline")));
            this.textBoxSubRecordStep.Name = "textBoxSubRecordStep";
            this.textBoxSubRecordStep.PasswordChar = ((char)(resources.GetObject("textBoxSubRecordStep.PasswordChar")));
            this.textBoxSubRecordStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxSubRecordStep.RightToLeft")));
            this.textBoxSubRecordStep.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxSubRecordStep.ScrollBars")));
            this.textBoxSubRecordStep.Size = ((System.Drawing.Size)(resources.GetObject("textBoxSubRecordStep.Size")));
            this.textBoxSubRecordStep.TabIndex = ((int)(resources.GetObject("textBoxSubRecordStep.TabIndex")));
            this.textBoxSubRecordStep.Text = resources.GetString("textBoxSubRecordStep.Text");
            this.textBoxSubRecordStep.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxSubRecordStep.TextAlign")));
            this.textBoxSubRecordStep.Visible = ((bool)(resources.GetObject("textBoxSubRecordStep.Visible")));
            this.textBoxSubRecordStep.WordWrap = ((bool)(resources.GetObject("textBoxSubRecordStep.WordWrap")));
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
            this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
            this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
            this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
            this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
            this.buttonOK.Text = resources.GetString("buttonOK.Text");
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
            this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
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
            // FRecordTypeDlg
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.groupBoxSubRecords,
																		  this.groupBoxRules,
																		  this.numericUpDownRecordNumber,
																		  this.labelRecordNumber});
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
            this.Name = "FRecordTypeDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FRecordTypeDlg_Closing);
            this.Load += new System.EventHandler(this.FRecordTypeDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRecordNumber)).EndInit();
            this.groupBoxRules.ResumeLayout(false);
            this.groupBoxSubRecords.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private void FRecordTypeDlg_Load(object sender, System.EventArgs e) {
            if (null != m_recordType) {
                listViewRecordTypeRules.Load(m_recordType);
                // init fields
                numericUpDownRecordNumber.Value = m_recordType.recordNumber;
                textBoxSubRecordStep.Text = m_recordType.subRecordsStep.ToString();
                textBoxSubRecordNumber.Text = m_recordType.subRecordsNumber.ToString();
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e) {
            m_canClose = true;
            // reset initial state
            if (null != m_recordType) {
                // Closing also restores from the same copy afterwards, because this button's
                // DialogResult is Cancel.
                m_recordType.InitFrom(m_copyRecordType);
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e) {
            // The flag is cleared first, so each early return below leaves the dialog open.
            m_canClose = false;
            // save any changes
            if (null != m_recordType) {
                // validate record number
                if (ValidateRecordNumber()) {
                    // The number is stored before the sub-record fields are checked. If a later
                    // check fails, the record type already holds the new number while the dialog
                    // stays open, until OK succeeds or a close restores the clone.
                    m_recordType.recordNumber = Convert.ToInt32(numericUpDownRecordNumber.Value);
                } else {
                    SDBMessages.DisplayError(Text, "Study.Errors.InvalidRecordTypeNumber", null);
                    numericUpDownRecordNumber.Focus();
                    return;
                }
                if (ValidateSubRecordData(textBoxSubRecordStep.Text)) {
                    m_recordType.subRecordsStep = Convert.ToInt32(textBoxSubRecordStep.Text);
                } else {
                    SDBMessages.DisplayError(Text, "Study.Errors.InvalidRecordTypeSubRecordStep", null);
                    textBoxSubRecordStep.Focus();
                    return;
                }
                if (ValidateSubRecordData(textBoxSubRecordNumber.Text)) {
                    m_recordType.subRecordsNumber = Convert.ToInt32(textBoxSubRecordNumber.Text);
                } else {
                    SDBMessages.DisplayError(Text, "Study.Errors.InvalidRecordTypeSubRecordNumber", null);
                    textBoxSubRecordNumber.Focus();
                    return;
                }
            }
            m_canClose = true;
        }

        private void menuItemRecordTypeRuleNew_Click(object sender, System.EventArgs e) {
            listViewRecordTypeRules.Insert();
        }

        private void menuItemRecordTypeRuleDelete_Click(object sender, System.EventArgs e) {
            listViewRecordTypeRules.Delete();
        }

        /// <summary>
        /// Accepts any text Convert.ToInt32 can parse, negatives included: "12" and "-3" pass.
        /// Empty text, "abc" or "99999999999" throw, and the method returns false.
        /// </summary>
        private bool ValidateSubRecordData(string text) {
            try {
                Convert.ToInt32(text);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Siblings are compared by reference, so the record type's own current number never counts
        /// as a clash. With siblings numbered 1 and 3, entering 3 fails and 2 passes. This
        /// dereferences m_recordType, so it is only called after the null check in buttonOK_Click.
        /// </summary>
        private bool ValidateRecordNumber() {
            int recordNumber = Convert.ToInt32(numericUpDownRecordNumber.Value);
            foreach (SDBRecordType recordType in m_recordType.Siblings) {
                if (recordType != m_recordType && recordType.recordNumber == recordNumber)
                    return false;
            }
            return true;
        }

        private void FRecordTypeDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!m_canClose) {
                // Vetoing keeps the dialog on screen so the focused field can be corrected.
                e.Cancel = true;
            } else {
                e.Cancel = false;
                // any close other than an accepted OK restores the initial state
                if (this.DialogResult != System.Windows.Forms.DialogResult.OK && null != m_recordType) {
                    m_recordType.InitFrom(m_copyRecordType);
                }
            }
            // Resetting after a veto lets a later close through the title bar succeed. That path
            // bypasses both button handlers, so DialogResult is not OK and the restore above runs.
            m_canClose = true;
        }
    }
}
