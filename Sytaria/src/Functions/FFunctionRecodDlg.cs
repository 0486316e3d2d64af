/*
 * Modal dialog that edits the recodification function of one study variable. Each row pairs a code
 * and its label with a source variable and a text of values or intervals that map onto that code.
 * Load opens a transaction on the variable and builds the rows from its numeric labels, merging in
 * any lines already stored in its recod function. The variable and values buttons, the list
 * button, the F5/F6 keys and the context menu then rewrite the SDBRecodLine wrapped behind each
 * row through GetValues and SetValues. OK rebuilds the function from the rows, turns each recod
 * text into bound pairs with ParseRecod, refills the variable's used-variables table and commits,
 * while Cancel or any close without an OK result rolls the transaction back.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using SDBListView;
using Sytaria.Study;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Utils;

using SDBGraphics;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for FFunctionRecodDlg.
	/// 
	/// Dialog for defining recodification.
	/// </summary>
	public class FFunctionRecodDlg : SDBListViewButtonEditorDlg
	{
        private Button buttonCancel;
		private Button buttonOk;
		/// <summary>
		/// When checked, a variable chosen through buttonVarToRecod is written into every row
		/// instead of only the selected ones; buttonOk_Click stores its state as the function's
		/// Unique flag.
		/// </summary>
		private CheckBox checkBoxUnique;
        private Button buttonVarToRecod;
        /// <summary>
        /// Study of the recoded variable, taken from it in the constructor; used to look up the
        /// source variables named in the rows.
        /// </summary>
        private SDBStudy m_study = null;
        /// <summary>
        /// The variable whose recod function is edited; every change goes through its transaction,
        /// started in Load and ended by Commit or Rollback.
        /// </summary>
        private SDBVariable m_variable = null;
        /// <summary>
        /// Label set of the recoded variable, read in Load; null when the variable has none, which
        /// only BASE variables are allowed.
        /// </summary>
        private SDBLabels m_labels = null;
        
        /// <summary>
        /// Editor whose RecodList holds the rows: column 0 code, 1 label, 2 source variable, 3
        /// recod text; each row's Tag is an SDBListViewItemWrapper over an SDBRecodLine.
        /// </summary>
        private SDBRecodEditor sdbRecodEditor;

        /// <summary>
        /// Display template shared by every row wrapper this dialog creates, so all rows render
        /// their SDBRecodLine the same way.
        /// </summary>
        SDBRecodDisplayTemplate m_recodTemplate = SDBRecodDisplayTemplate.Get();
        private ToolTip toolTipVarToRecod;
        /// <summary>
        /// Its items are added in a fixed order (copy, paste, reset, separator, insert, delete),
        /// and contextMenu_Popup reaches them by these positions.
        /// </summary>
        private ContextMenu contextMenu;
        private MenuItem menuItemReset;
        private MenuItem menuItemCopy;
        private MenuItem menuItemPaste;
        private Button buttonValues;
        private Button buttonList;
        private MenuItem menuItemInsert;
        private MenuItem menuItemDelete;
        private MenuItem menuItemSeparator;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="v">The display wrapper of the variable to recode</param>
		public FFunctionRecodDlg(object v)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable; any
            // other object makes these casts throw InvalidCastException.
            SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
            m_variable = (SDBVariable)wrapper.data;
            // The study comes from the variable itself, so m_study and m_variable.study are the
            // same object for the dialog's lifetime.
            m_study = ( (SDBVariable)wrapper.data ).study;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components, such as the tooltip, are released only on an explicit Dispose
			// and not when finalized.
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionRecodDlg));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.checkBoxUnique = new System.Windows.Forms.CheckBox();
            this.buttonVarToRecod = new System.Windows.Forms.Button();
            this.buttonValues = new System.Windows.Forms.Button();
            this.buttonList = new System.Windows.Forms.Button();
            this.sdbRecodEditor = new SDBRecodEditor();
            this.toolTipVarToRecod = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemCopy = new System.Windows.Forms.MenuItem();
            this.menuItemPaste = new System.Windows.Forms.MenuItem();
            this.menuItemReset = new System.Windows.Forms.MenuItem();
            this.menuItemSeparator = new System.Windows.Forms.MenuItem();
            this.menuItemInsert = new System.Windows.Forms.MenuItem();
            this.menuItemDelete = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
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
            this.toolTipVarToRecod.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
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
            this.toolTipVarToRecod.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
            this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // checkBoxUnique
            // 
            this.checkBoxUnique.AccessibleDescription = resources.GetString("checkBoxUnique.AccessibleDescription");
            this.checkBoxUnique.AccessibleName = resources.GetString("checkBoxUnique.AccessibleName");
            this.checkBoxUnique.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxUnique.Anchor")));
            this.checkBoxUnique.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxUnique.Appearance")));
            this.checkBoxUnique.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxUnique.BackgroundImage")));
            this.checkBoxUnique.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUnique.CheckAlign")));
            this.checkBoxUnique.Checked = true;
            this.checkBoxUnique.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUnique.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxUnique.Dock")));
            this.checkBoxUnique.Enabled = ((bool)(resources.GetObject("checkBoxUnique.Enabled")));
            this.checkBoxUnique.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxUnique.FlatStyle")));
            this.checkBoxUnique.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxUnique.Font")));
            this.checkBoxUnique.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxUnique.Image")));
            this.checkBoxUnique.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUnique.ImageAlign")));
            this.checkBoxUnique.ImageIndex = ((int)(resources.GetObject("checkBoxUnique.ImageIndex")));
            this.checkBoxUnique.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxUnique.ImeMode")));
            this.checkBoxUnique.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxUnique.Location")));
            this.checkBoxUnique.Name = "checkBoxUnique";
            this.checkBoxUnique.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxUnique.RightToLeft")));
            this.checkBoxUnique.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxUnique.Size")));
            this.checkBoxUnique.TabIndex = ((int)(resources.GetObject("checkBoxUnique.TabIndex")));
            this.checkBoxUnique.Text = resources.GetString("checkBoxUnique.Text");
            this.checkBoxUnique.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxUnique.TextAlign")));
            this.toolTipVarToRecod.SetToolTip(this.checkBoxUnique, resources.GetString("checkBoxUnique.ToolTip"));
            this.checkBoxUnique.Visible = ((bool)(resources.GetObject("checkBoxUnique.Visible")));
            this.checkBoxUnique.CheckedChanged += new System.EventHandler(this.checkBoxUnique_CheckedChanged);
            // 
            // buttonVarToRecod
            // 
            this.buttonVarToRecod.AccessibleDescription = resources.GetString("buttonVarToRecod.AccessibleDescription");
            this.buttonVarToRecod.AccessibleName = resources.GetString("buttonVarToRecod.AccessibleName");
            this.buttonVarToRecod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarToRecod.Anchor")));
            this.buttonVarToRecod.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarToRecod.BackgroundImage")));
            this.buttonVarToRecod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarToRecod.Dock")));
            this.buttonVarToRecod.Enabled = ((bool)(resources.GetObject("buttonVarToRecod.Enabled")));
            this.buttonVarToRecod.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarToRecod.FlatStyle")));
            this.buttonVarToRecod.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarToRecod.Font")));
            this.buttonVarToRecod.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarToRecod.Image")));
            this.buttonVarToRecod.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarToRecod.ImageAlign")));
            this.buttonVarToRecod.ImageIndex = ((int)(resources.GetObject("buttonVarToRecod.ImageIndex")));
            this.buttonVarToRecod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarToRecod.ImeMode")));
            this.buttonVarToRecod.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarToRecod.Location")));
            this.buttonVarToRecod.Name = "buttonVarToRecod";
            this.buttonVarToRecod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarToRecod.RightToLeft")));
            this.buttonVarToRecod.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarToRecod.Size")));
            this.buttonVarToRecod.TabIndex = ((int)(resources.GetObject("buttonVarToRecod.TabIndex")));
            this.buttonVarToRecod.Text = resources.GetString("buttonVarToRecod.Text");
            this.buttonVarToRecod.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarToRecod.TextAlign")));
            this.toolTipVarToRecod.SetToolTip(this.buttonVarToRecod, resources.GetString("buttonVarToRecod.ToolTip"));
            this.buttonVarToRecod.Visible = ((bool)(resources.GetObject("buttonVarToRecod.Visible")));
            this.buttonVarToRecod.Click += new System.EventHandler(this.buttonVarToRecod_Click);
            // 
            // buttonValues
            // 
            this.buttonValues.AccessibleDescription = resources.GetString("buttonValues.AccessibleDescription");
            this.buttonValues.AccessibleName = resources.GetString("buttonValues.AccessibleName");
            this.buttonValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonValues.Anchor")));
            this.buttonValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonValues.BackgroundImage")));
            this.buttonValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonValues.Dock")));
            this.buttonValues.Enabled = ((bool)(resources.GetObject("buttonValues.Enabled")));
            this.buttonValues.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonValues.FlatStyle")));
            this.buttonValues.Font = ((System.Drawing.Font)(resources.GetObject("buttonValues.Font")));
            this.buttonValues.Image = ((System.Drawing.Image)(resources.GetObject("buttonValues.Image")));
            this.buttonValues.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonValues.ImageAlign")));
            this.buttonValues.ImageIndex = ((int)(resources.GetObject("buttonValues.ImageIndex")));
            this.buttonValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonValues.ImeMode")));
            this.buttonValues.Location = ((System.Drawing.Point)(resources.GetObject("buttonValues.Location")));
            this.buttonValues.Name = "buttonValues";
            this.buttonValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonValues.RightToLeft")));
            this.buttonValues.Size = ((System.Drawing.Size)(resources.GetObject("buttonValues.Size")));
            this.buttonValues.TabIndex = ((int)(resources.GetObject("buttonValues.TabIndex")));
            this.buttonValues.Text = resources.GetString("buttonValues.Text");
            this.buttonValues.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonValues.TextAlign")));
            this.toolTipVarToRecod.SetToolTip(this.buttonValues, resources.GetString("buttonValues.ToolTip"));
            this.buttonValues.Visible = ((bool)(resources.GetObject("buttonValues.Visible")));
            this.buttonValues.Click += new System.EventHandler(this.buttonValues_Click);
            // 
            // buttonList
            // 
            this.buttonList.AccessibleDescription = resources.GetString("buttonList.AccessibleDescription");
            this.buttonList.AccessibleName = resources.GetString("buttonList.AccessibleName");
            this.buttonList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonList.Anchor")));
            this.buttonList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonList.BackgroundImage")));
            this.buttonList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonList.Dock")));
            this.buttonList.Enabled = ((bool)(resources.GetObject("buttonList.Enabled")));
            this.buttonList.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonList.FlatStyle")));
            this.buttonList.Font = ((System.Drawing.Font)(resources.GetObject("buttonList.Font")));
            this.buttonList.Image = ((System.Drawing.Image)(resources.GetObject("buttonList.Image")));
            this.buttonList.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonList.ImageAlign")));
            this.buttonList.ImageIndex = ((int)(resources.GetObject("buttonList.ImageIndex")));
            this.buttonList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonList.ImeMode")));
            this.buttonList.Location = ((System.Drawing.Point)(resources.GetObject("buttonList.Location")));
            this.buttonList.Name = "buttonList";
            this.buttonList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonList.RightToLeft")));
            this.buttonList.Size = ((System.Drawing.Size)(resources.GetObject("buttonList.Size")));
            this.buttonList.TabIndex = ((int)(resources.GetObject("buttonList.TabIndex")));
            this.buttonList.Text = resources.GetString("buttonList.Text");
            this.buttonList.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonList.TextAlign")));
            this.toolTipVarToRecod.SetToolTip(this.buttonList, resources.GetString("buttonList.ToolTip"));
            this.buttonList.Visible = ((bool)(resources.GetObject("buttonList.Visible")));
            this.buttonList.Click += new System.EventHandler(this.buttonList_Click);
            // 
            // sdbRecodEditor
            // 
            this.sdbRecodEditor.AccessibleDescription = resources.GetString("sdbRecodEditor.AccessibleDescription");
            this.sdbRecodEditor.AccessibleName = resources.GetString("sdbRecodEditor.AccessibleName");
            this.sdbRecodEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sdbRecodEditor.Anchor")));
            this.sdbRecodEditor.AutoScroll = ((bool)(resources.GetObject("sdbRecodEditor.AutoScroll")));
            this.sdbRecodEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sdbRecodEditor.AutoScrollMargin")));
            this.sdbRecodEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sdbRecodEditor.AutoScrollMinSize")));
            this.sdbRecodEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sdbRecodEditor.BackgroundImage")));
            this.sdbRecodEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sdbRecodEditor.Dock")));
            this.sdbRecodEditor.Enabled = ((bool)(resources.GetObject("sdbRecodEditor.Enabled")));
            this.sdbRecodEditor.Font = ((System.Drawing.Font)(resources.GetObject("sdbRecodEditor.Font")));
            this.sdbRecodEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sdbRecodEditor.ImeMode")));
            this.sdbRecodEditor.Location = ((System.Drawing.Point)(resources.GetObject("sdbRecodEditor.Location")));
            this.sdbRecodEditor.Name = "sdbRecodEditor";
            this.sdbRecodEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sdbRecodEditor.RightToLeft")));
            this.sdbRecodEditor.Size = ((System.Drawing.Size)(resources.GetObject("sdbRecodEditor.Size")));
            this.sdbRecodEditor.TabIndex = ((int)(resources.GetObject("sdbRecodEditor.TabIndex")));
            this.toolTipVarToRecod.SetToolTip(this.sdbRecodEditor, resources.GetString("sdbRecodEditor.ToolTip"));
            this.sdbRecodEditor.Variable = null;
            this.sdbRecodEditor.Visible = ((bool)(resources.GetObject("sdbRecodEditor.Visible")));
            this.sdbRecodEditor.listViewRecodKeyUp += new Sytaria.Functions.SDBRecodEditor.listViewRecodKeyUpHandler(this.menuItemInsert_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.Add(this.menuItemCopy);
            this.contextMenu.MenuItems.Add(this.menuItemPaste);
            this.contextMenu.MenuItems.Add(this.menuItemReset);
            this.contextMenu.MenuItems.Add(this.menuItemSeparator);
            this.contextMenu.MenuItems.Add(this.menuItemInsert);
            this.contextMenu.MenuItems.Add(this.menuItemDelete);
            this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
            this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Enabled = ((bool)(resources.GetObject("menuItemCopy.Enabled")));
            this.menuItemCopy.Index = 0;
            this.menuItemCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemCopy.Shortcut")));
            this.menuItemCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemCopy.ShowShortcut")));
            this.menuItemCopy.Text = resources.GetString("menuItemCopy.Text");
            this.menuItemCopy.Visible = ((bool)(resources.GetObject("menuItemCopy.Visible")));
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Enabled = ((bool)(resources.GetObject("menuItemPaste.Enabled")));
            this.menuItemPaste.Index = 1;
            this.menuItemPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemPaste.Shortcut")));
            this.menuItemPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemPaste.ShowShortcut")));
            this.menuItemPaste.Text = resources.GetString("menuItemPaste.Text");
            this.menuItemPaste.Visible = ((bool)(resources.GetObject("menuItemPaste.Visible")));
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemReset
            // 
            this.menuItemReset.Enabled = ((bool)(resources.GetObject("menuItemReset.Enabled")));
            this.menuItemReset.Index = 2;
            this.menuItemReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemReset.Shortcut")));
            this.menuItemReset.ShowShortcut = ((bool)(resources.GetObject("menuItemReset.ShowShortcut")));
            this.menuItemReset.Text = resources.GetString("menuItemReset.Text");
            this.menuItemReset.Visible = ((bool)(resources.GetObject("menuItemReset.Visible")));
            this.menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
            // 
            // menuItemSeparator
            // 
            this.menuItemSeparator.Enabled = ((bool)(resources.GetObject("menuItemSeparator.Enabled")));
            this.menuItemSeparator.Index = 3;
            this.menuItemSeparator.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemSeparator.Shortcut")));
            this.menuItemSeparator.ShowShortcut = ((bool)(resources.GetObject("menuItemSeparator.ShowShortcut")));
            this.menuItemSeparator.Text = resources.GetString("menuItemSeparator.Text");
            this.menuItemSeparator.Visible = ((bool)(resources.GetObject("menuItemSeparator.Visible")));
            // 
            // menuItemInsert
            // 
            this.menuItemInsert.Enabled = ((bool)(resources.GetObject("menuItemInsert.Enabled")));
            this.menuItemInsert.Index = 4;
            this.menuItemInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemInsert.Shortcut")));
            this.menuItemInsert.ShowShortcut = ((bool)(resources.GetObject("menuItemInsert.ShowShortcut")));
            this.menuItemInsert.Text = resources.GetString("menuItemInsert.Text");
            this.menuItemInsert.Visible = ((bool)(resources.GetObject("menuItemInsert.Visible")));
            this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Enabled = ((bool)(resources.GetObject("menuItemDelete.Enabled")));
            this.menuItemDelete.Index = 5;
            this.menuItemDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemDelete.Shortcut")));
            this.menuItemDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemDelete.ShowShortcut")));
            this.menuItemDelete.Text = resources.GetString("menuItemDelete.Text");
            this.menuItemDelete.Visible = ((bool)(resources.GetObject("menuItemDelete.Visible")));
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // FFunctionRecodDlg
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
            this.ContextMenu = this.contextMenu;
            this.Controls.Add(this.sdbRecodEditor);
            this.Controls.Add(this.buttonList);
            this.Controls.Add(this.buttonValues);
            this.Controls.Add(this.buttonVarToRecod);
            this.Controls.Add(this.checkBoxUnique);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.KeyPreview = true;
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FFunctionRecodDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTipVarToRecod.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FFunctionRecodDlg_Load);
            this.KeyUp += new KeyEventHandler(this.FFunctionRecodDlg_KeyUp);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Initialize edit mode.
		/// </summary>
		private void FFunctionRecodDlg_Load(object sender, System.EventArgs e)
		{
            // Opened before any change so that buttonOk_Click can commit, and Cancel or OnClosed
            // can roll back, everything done while the dialog is open.
            m_variable.StartTransaction();
            m_labels = m_variable.study.GetLabels(m_variable.labels);
            // A non-BASE variable without labels has no codes to recode; Close here runs OnClosed
            // with no OK result, which rolls back the transaction just opened.
            if (m_labels == null && m_variable.type != EVariableType.BASE)
            {
                SDBMessages.DisplayWarningOk("Warning", "SDBRecod.Warning.VariableWithNoFormat");
                this.Close();
                return;
            }

            // The editor receives the variable before any row is added.
            sdbRecodEditor.Variable = m_variable;
            // The variable's run must already be an SDBFunctionRecod; its RecodLines is a list of
            // SDBRecodLine.
            ArrayList orig = ((SDBFunctionRecod)m_variable.run).RecodLines;
            if ( orig.Count > 0 )
            { // Something is already defined.
                // The labels decide which rows appear: a stored line whose code matches no numeric
                // label gets no row, and it is not kept when OK rebuilds the function from the
                // rows.
                if (m_labels != null)
                {  // This variable has labels.
                    // Go through all the defined labels...
                    foreach (SDBLabel l in m_labels)
                    {
                        // The label's value string is compared to the stored Code by exact string
                        // equality, so "01" would not match "1".
                        string code = l.values;
                        string label = l.label;

                        bool found = false;

                        // Don't consider this label if it is not a number.
                        try { int.Parse(code); }
                        catch (Exception) { continue; }

                        // Every stored line with a matching code adds its own row, so a code
                        // stored twice shows twice.
                        foreach (SDBRecodLine rl in orig)
                        { // Found one in the already-defined recod list
                            if (rl.Code == code)
                            { // A label is already recoded
                                ListViewItem i = sdbRecodEditor.RecodList.Items.Add(code);
                                i.SubItems.Add(label);
                                i.SubItems.Add(rl.VariableInfo);
                                i.SubItems.Add(rl.Recodification);

                                // The row holds a new SDBRecodLine built from the label's text and
                                // the stored variable and recod, not the stored line object.
                                SDBRecodLine rec_line = new SDBRecodLine(code, label, rl.VariableInfo, rl.Recodification, rl.RecodificationValues, m_variable);
                                i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                                found = true;
                            }
                        }

                        // Found none.
                        if (!found)
                        {  // Not recoded in the function, Add it anyway.
                            ListViewItem i = sdbRecodEditor.RecodList.Items.Add(code);
                            i.SubItems.Add(label);
                            i.SubItems.Add("");
                            i.SubItems.Add("");

                            // An unrecoded label gets blank variable and recod columns and no
                            // parsed values.
                            SDBRecodLine rec_line = new SDBRecodLine(code, label, "", "", null, m_variable);
                            i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                        }
                    }
                }// Element with labels
                else if (m_variable.type == EVariableType.BASE)
                {
                    // BASE without labels: the stored lines are copied in order with their own
                    // codes and labels, since no label set exists to drive the rows.
                    foreach (SDBRecodLine rl in orig)
                    {
                        // Found one in the already-defined recod list
                        ListViewItem i = sdbRecodEditor.RecodList.Items.Add(rl.Code);
                        i.SubItems.Add(rl.Label);
                        i.SubItems.Add(rl.VariableInfo);
                        i.SubItems.Add(rl.Recodification);

                        SDBRecodLine rec_line = new SDBRecodLine(rl.Code, rl.Label, rl.VariableInfo, rl.Recodification, rl.RecodificationValues, m_variable);
                        i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                    }
                }

                // A function stored as not unique clears and disables the box; clearing Checked
                // fires CheckedChanged, which shows the variable column, and the box stays
                // disabled until buttonVarToRecod_Click finds one variable across all rows.
                if (!((SDBFunctionRecod)m_variable.run).Unique)
                {
                    checkBoxUnique.Checked = false;
                    checkBoxUnique.Enabled = false;
                }
                else
                {
                    HideColVar();
                }
            } // there is something already defined
            else
            { // Nothing defined yet.
                // With nothing stored yet, the button text is reloaded from the form's resources
                // and reused as its tooltip.
                System.Resources.ResourceManager res_man = new System.Resources.ResourceManager(typeof(FFunctionRecodDlg));
                this.buttonVarToRecod.Text = res_man.GetString("buttonVarToRecod.Text");
                toolTipVarToRecod.SetToolTip(this.buttonVarToRecod, buttonVarToRecod.Text);

                if (m_labels != null)
                { // labels exist
                    // The same filter as above applies here: labels whose value does not parse as
                    // an int are skipped.
                    foreach (SDBLabel l in m_labels)
                    {
                        string code = l.values;
                        string label = l.label;

                        // Don't consider this label if it is not a number.
                        try { int.Parse(code); }
                        catch (Exception) { continue; }

                        // Not recoded in the function, Add it anyway.
                        ListViewItem i = sdbRecodEditor.RecodList.Items.Add(code);
                        i.SubItems.Add(label);
                        i.SubItems.Add("");
                        i.SubItems.Add("");

                        SDBRecodLine rec_line = new SDBRecodLine(code, label, "", "", null, m_variable);
                        i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                    }
                } // labels exist
                else if (m_variable.type == EVariableType.BASE)
                { // base?
                    // A BASE variable without labels starts with one row, code "1" labelled
                    // "true"; more rows come from menuItemInsert_Click.
                    string code = "1";
                    string label = "true";
                    ListViewItem i = sdbRecodEditor.RecodList.Items.Add(code);
                    i.SubItems.Add(label);
                    i.SubItems.Add("");
                    i.SubItems.Add("");

                    SDBRecodLine rec_line = new SDBRecodLine(code, label, "", "", null, m_variable);
                    i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                }

                HideColVar();
            }

            // Initialize default item.
            if (sdbRecodEditor.RecodList.Items.Count > 0)
            {
                // Selecting the first row and column 3 puts keyboard editing on the recod column;
                // selectedColumn also decides what contextMenu_Popup shows.
                sdbRecodEditor.RecodList.Items[0].Selected = true;
                sdbRecodEditor.RecodList.selectedColumn = 3;
                sdbRecodEditor.RecodList.Select();
            }

		}
		/// <summary>
		/// Lets the user pick the source variable for the selected row, or for all rows when the
		/// unique box is checked, and writes its name into column 2.
		/// </summary>
		private void buttonVarToRecod_Click(object sender, System.EventArgs e)
		{
            if (sdbRecodEditor.RecodList.SelectedItems.Count > 0)
            {
                ListViewItem lvi = sdbRecodEditor.RecodList.SelectedItems[0];
                // GetValues returns the line's fields in the order the SDBRecodLine constructor
                // takes them here: 0 code, 1 label, 2 variable info, 3 recod text, 4 parsed
                // values.
                ArrayList tmpvalues = ((ArrayList)((SDBRecodLine)((SDBListViewItemWrapper)lvi.Tag).data).GetValues());
                ArrayList tmpvarlist = new ArrayList();

                // The title is stripped from the current variable info so the chooser can
                // preselect that variable.
                string vnot = SDBFunction.VarNameWithoutTitle(tmpvalues[2]);

                FChooseVariable fcv;
                // A variable is preselected only when the row already names one that exists in the
                // study's variable table.
                if ("" != vnot && m_study.variablesHT.ContainsKey(vnot))
                {
                    fcv = new FChooseVariable(m_variable, vnot, tmpvarlist, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
                }
                else
                {
                    fcv = new FChooseVariable(m_variable, tmpvarlist, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
                }

                if (fcv.ShowDialog() == DialogResult.OK)
                {
                    if (fcv.listViewVariables.SelectedIndices.Count > 0)
                    {

                        // Only the first selected variable in the chooser is used.
                        lvi = fcv.listViewVariables.Items[fcv.listViewVariables.SelectedIndices[0]];
                        //Only 1 Dim is Allowed
                        if (fcv.IsMoreThanOneDimension(lvi) && m_variable.dimension == 1)
                        {
                            // A source variable with more than one dimension is refused when the
                            // recoded variable has one dimension.
                            SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed");
                            return;
                        }

                        string varnot = fcv.GetVariableNameAndTitle(lvi);

                        vnot = SDBFunction.VarNameWithoutTitle(varnot);
                        // The chosen name, stripped of its title, is looked up in the study to
                        // compare dimensions.
                        SDBVariable var = m_variable.study.GetVariable(vnot);
                        // Both sides multi-dimensional with different counts are refused, for
                        // example a source of dimension 3 for a recoded variable of dimension 2.
                        if (var.dimension > 1 && m_variable.dimension > 1 &&
                            m_variable.dimension != var.dimension &&
                            fcv.IsMoreThanOneDimension(lvi))
                        {
                            SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch");
                            return;
                        }

                        if (checkBoxUnique.Checked)
                        { // Apply varible to all values.
                            foreach (ListViewItem to_recod in sdbRecodEditor.RecodList.Items)
                            {
                                SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)to_recod.Tag;
                                // Only position 2 changes; code, label, recod text and parsed
                                // values are copied back unchanged.
                                tmpvalues = (ArrayList)((SDBRecodLine)sdblvi.data).GetValues();
                                ((SDBRecodLine)sdblvi.data).SetValues(new SDBRecodLine(tmpvalues[0], tmpvalues[1], varnot, tmpvalues[3], (ArrayList)tmpvalues[4]));
                            }
                        }
                        else
                        { // Apply variable only to selected.
                            foreach (ListViewItem to_recod in sdbRecodEditor.RecodList.SelectedItems)
                            {
                                SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)to_recod.Tag;
                                tmpvalues = (ArrayList)((SDBRecodLine)sdblvi.data).GetValues();
                                ((SDBRecodLine)sdblvi.data).SetValues(new SDBRecodLine(tmpvalues[0], tmpvalues[1], varnot, tmpvalues[3], (ArrayList)tmpvalues[4]));
                            }

                            { // Check for unique again.
                              // Check for consistency in the column.
                                bool unique = Unique();
                                // If every row now names the same variable, the box is re-enabled
                                // and checked; otherwise it is disabled and cleared, and either
                                // change of Checked fires CheckedChanged.
                                checkBoxUnique.Enabled = unique;
                                checkBoxUnique.Checked = unique;
                            }

                        }
                    } // checking fcv.listViewVariables.SelectedIndices.Count
                } // fcv.ShowDialog()
            } // Checking count SelectedItems

		}


		/// <summary>
		/// Keeps the variable column in step with the box: ShowColVar runs when it is cleared,
		/// HideColVar when it is checked.
		/// </summary>
		private void checkBoxUnique_CheckedChanged(object sender, System.EventArgs e)
		{
            if (checkBoxUnique.Checked)
            {
                HideColVar();
            }
            else
            {
                ShowColVar();
            }
		}

		/// <summary>
		/// Opens a values chooser for the selected row and writes the chosen values and intervals
		/// back as that row's recod text.
		/// </summary>
		private void buttonValues_Click(object sender, System.EventArgs e)
		{
            // See if we have something selected.
            if (sdbRecodEditor.RecodList.SelectedItems.Count > 0)
            {

                ListViewItem lvi = sdbRecodEditor.RecodList.SelectedItems[0];
                ArrayList values = (ArrayList)((SDBRecodLine)((SDBListViewItemWrapper)lvi.Tag).data).GetValues();

                // Determine type
                SDBVariable var;
                // The value type comes from the row's source variable, not the recoded one, so a
                // source must be chosen first.
                string nv = SDBFunction.VarNameWithoutTitle(values[2]);
                if ("" != nv)
                {
                    var = m_study.GetVariable(nv);
                }
                else
                {
                    SDBMessages.DisplayWarningOk("Warning", "SDBRecod.Warning.NoVariableChoosen");
                    return;
                }


                // open up dlg
                FChooseRecodValues fcrlv = new FChooseRecodValues((string)values[3], var.type);
                // On OK the chooser's rows are read; on Cancel nothing in the row changes.
                if (fcrlv.ShowDialog() == DialogResult.OK)
                { // Values where chosen.


                    ArrayList intervals = new ArrayList();
                    SDBRecodValues item = null;
                    // Each chooser row wraps an SDBRecodValues whose GetValues gives the begin
                    // bound at 0 and the end bound at 1.
                    foreach (ListViewItem lmvi in fcrlv.listViewRecodValues.Items)
                    {
                        SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)lmvi.Tag;
                        values = new ArrayList();

                        // Acquire the values at this index.
                        values = (ArrayList)((SDBRecodValues)sdblvi.data).GetValues();

                        // Check if the value is either "" or "".
                        if (!("" == (string)values[0] && "" == (string)values[1]))
                        { // We have valid values...
                            // A row whose begin and end are both empty produces no interval.
                            item = new SDBRecodValues(values[0], values[1]);
                        }

                        if (null != item)
                        { // Add it to the intervals.
                            intervals.Add(item);
                            // Resetting item to null keeps a skipped row from adding the previous
                            // interval again.
                            item = null;
                        }
                    } // Loop to determine interval-bound values


                    // Now make the values string.
                    string item_list = "";
                    // For TEXT sources every bound is wrapped in double quotes by PutQuote.
                    bool text = var.type == EVariableType.TEXT;
                    int count = 0;
                    foreach (SDBRecodValues rv in intervals)
                    {
                        if (count > 0)
                        {
                            item_list += "; ";
                        }

                        // A bound equal to the localized indefinite text leaves that side open:
                        // with intervals (1, 5), (indefinite, 0) and (7, empty), a numeric source
                        // yields "1 - 5;  - 0; 7".
                        if (SDBMessages.GetMessage("Study.Indefinite") == rv.Begin)
                        { // Not bound..
                            item_list = item_list + " - " + PutQuote(rv.End, text);
                        }
                        else if (SDBMessages.GetMessage("Study.Indefinite") == rv.End)
                        { // Not constrained
                            item_list = item_list + PutQuote(rv.Begin, text) + " - ";
                        }
                        else if ("" != rv.Begin && "" != rv.End)
                        { // Regular interval.
                            item_list = item_list + PutQuote(rv.Begin, text) + " - " + PutQuote(rv.End, text);
                        }
                        else if ("" != rv.Begin)
                        {
                            item_list += PutQuote(rv.Begin, text);
                        }
                        else
                        {
                            item_list += PutQuote(rv.End, text);
                        }
                        count++;
                    }

                    // Update the SDBRecodValues.
                    SDBListViewItemWrapper svi = (SDBListViewItemWrapper)lvi.Tag;
                    // Only position 3 is replaced; the parsed values at position 4 stay as they
                    // were, because buttonOk_Click parses the text again.
                    values = (ArrayList)((SDBRecodLine)svi.data).GetValues();
                    ((SDBRecodLine)svi.data).SetValues(new SDBRecodLine(values[0], values[1], values[2], item_list, (ArrayList)values[4]));
                    // Redraws the list so the new recod text shows.
                    this.Refresh();
                } // ShowDialog
            } // SelectedItems.Count > 0
		}

		/// <summary>
		/// Opens a list of the source variable's labels for the selected row and writes the
		/// selected codes back as a recod text that joins runs of consecutive codes into intervals.
		/// </summary>
		private void buttonList_Click(object sender, System.EventArgs e)
		{
            if (sdbRecodEditor.RecodList.SelectedItems.Count > 0)
            {
                ListViewItem lvi = sdbRecodEditor.RecodList.SelectedItems[0];
                SDBListViewItemWrapper lvwi = (SDBListViewItemWrapper)lvi.Tag;
                ArrayList values = (ArrayList)((SDBRecodLine)lvwi.data).GetValues();

                // Determine type
                SDBVariable var;
                SDBLabels recodlabels;
                string nv = SDBFunction.VarNameWithoutTitle(values[2]);
                if ("" != nv)
                {
                    var = m_study.GetVariable(nv);
                    // Recuperation des labels
                    recodlabels = m_study.GetLabels(var.labels);

                    if (null == recodlabels)
                    {
                        SDBMessages.DisplayWarningOk("Warning", "SDBRecod.Warning.VariableWithNoFormat");
                        return;
                    }

                }
                else
                {
                    SDBMessages.DisplayWarningOk("Warning", "SDBRecod.Warning.NoVariableChoosen");
                    return;
                }


                // open up dlg
                FChooseRecodListDlg fc = new FChooseRecodListDlg(recodlabels);
                // The dialog is given the source's labels; only a selection made with OK is used.
                if (fc.ShowDialog() == DialogResult.OK)
                {
                    if (fc.listBoxCodes.SelectedIndices.Count > 0)
                    {
                        // flagplage marks a run of consecutive numeric codes still open, and
                        // flagstar holds the latest code of that run, written later as its end.
                        bool flagplage = false;

                        bool flagNA = false;
                        bool flagFirstNA = false;

                        string[] codeVal;
                        char[] numbers = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
                        string list_values = "";
                        string flagstar = "";
                        //Starts the construction of list_values string
                        for (int i = 0; i < fc.listBoxCodes.SelectedIndices.Count; i++)
                        {
                            // Each list entry is split on spaces and only the first token is used
                            // as the code.
                            codeVal = System.Text.RegularExpressions.Regex.Split((string)fc.listBoxCodes.SelectedItems[i], " ");



                            if (i == 0)
                            {
                                list_values = codeVal[0];

                                // An NA code selected first ends the loop, so the recod text is NA
                                // alone and later selections are ignored.
                                if (list_values.Equals("@" + SDBMessages.GetMessage("Study.NA")))
                                {
                                    flagFirstNA = true;
                                    break; //Special case, there's nothing else in the recod part
                                }
                            }
                            else
                            {
                                if ( // This is true if:
	                                 // we have the next interval (the index in the list is consecutive), and
	                                 // the code (shown in the list box) is not @NA, and
	                                 // it contains number.
                                    (fc.listBoxCodes.SelectedIndices[i] == fc.listBoxCodes.SelectedIndices[i - 1] + 1)
                                    &&
                                    !(codeVal[0].Equals("@" + SDBMessages.GetMessage("Study.NA")))
                                    && (codeVal[0].IndexOfAny(numbers) > -1)
                                    )
                                {
                                    // We don't write the code, but we remember that we need to write an interval.
                                    flagplage = true;
                                    // Trace: indices 0, 1, 2, 5 with codes 1, 2, 3, 7 give "1",
                                    // then flagstar "2" and "3", then index 5 breaks the run and
                                    // writes "1 - 3; 7".
                                    flagstar = codeVal[0];
                                }
                                else
                                    if (flagplage)
                                    {
                                        // I need to write an interval
                                        list_values = list_values + " - " + flagstar + "; " + codeVal[0];
                                        // After the run is written, the code that broke it starts
                                        // fresh and may open a new run.
                                        flagplage = false;

                                    }
                                    else
                                    {
                                        // Just append it.
                                        if (var.type == EVariableType.TEXT)
                                        {
                                            // TEXT codes are joined with ";" and no space, the
                                            // others with "; ".
                                            list_values = list_values + ";" + codeVal[0];
                                        }
                                        else
                                        {
                                            list_values = list_values + "; " + codeVal[0];
                                        }

                                    }
                            }
                        } // looping through seleced codes ( Init list_values string )

                        // A run still open after the last selection ends at its latest code, as in
                        // "1 - 2; 4 - 5" for indices 0, 1, 3, 4.
                        if (flagplage)
                        {   // close interval between a number and the end of the list of codes
                            list_values = list_values + " - " + flagstar;
                        }

                        // Notes whether the NA marker is present before the text may be rebuilt
                        // below.
                        if (-1 < list_values.IndexOf("@" + SDBMessages.GetMessage("Study.NA")))
                        { // @NA there
                            flagNA = true;
                        }

                        // When the text contains neither "-2" nor a double quote, it is replaced
                        // by the ToString of an SDBRecodValuesList built from the source type and
                        // the text.
                        if (-1 == list_values.IndexOf("-2") && -1 == list_values.IndexOf("\""))
                        {
                            // Write out in case we don't have intervals.
                            SDBRecodValuesList rvl = new SDBRecodValuesList(var.type, list_values);
                            list_values = rvl.ToString();
                        }

                        // If NA was in the text but the result is not NA alone, it is appended:
                        // directly after a leading NA, or after "; " when the rebuilt text no
                        // longer contains it.
                        if (flagNA && list_values != "@" + SDBMessages.GetMessage("Study.NA"))
                        {
                            if (flagFirstNA)
                                list_values += "@" + SDBMessages.GetMessage("Study.NA");
                            else if (-1 == list_values.IndexOf("@" + SDBMessages.GetMessage("Study.NA")))
                                list_values += "; @" + SDBMessages.GetMessage("Study.NA");
                        }

                        // Update the SDBRecodValues.
                        SDBListViewItemWrapper svi = (SDBListViewItemWrapper)sdbRecodEditor.RecodList.SelectedItems[0].Tag;
                        // The result goes into position 3 of the currently selected row; the other
                        // positions are written back unchanged.
                        values = (ArrayList)((SDBRecodLine)svi.data).GetValues();
                        ((SDBRecodLine)svi.data).SetValues(new SDBRecodLine(values[0], values[1], values[2], list_values, (ArrayList)values[4]));
                        this.Refresh();
                    }
                } // ShowDialog
            } // SelectedItems.Count > 0
		}

		/// <summary>
		/// Replaces the variable's run with a new RECOD function, then builds its lines from the
		/// rows, checks them, sets Valid, Unique and RecodLines, refills the used-variables table,
		/// commits and closes.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
            // Create the run.
            m_variable.run = SDBFunction.newFunction(EFunctionType.RECOD, m_variable);

            // Collect the values.
            ArrayList allridwla = new ArrayList();	// instance of RecodItemWithListAndVars
            // Holds the line built for the current row until it is added; reset to null after each
            // add.
            SDBRecodLine ridwla = null;				// instance of RecodItemWithListAndVars

            // Set when any row lacks a source variable or a recod text, which makes the saved
            // function invalid if the user accepts.
            bool someval = false;
            foreach (ListViewItem lmvi in sdbRecodEditor.RecodList.Items)
            {
                SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)lmvi.Tag;
                // Acquire the values at this index.
                ArrayList rl_values = new ArrayList();
                // Positions follow the SDBRecodLine constructor order: 0 code, 1 label, 2 variable
                // info, 3 recod text, 4 parsed values.
                rl_values = (ArrayList)((SDBRecodLine)sdblvi.data).GetValues();

                // Check if the recod value is either "" or "".
                if (rl_values[0] != null)
                {
                    // The title is stripped so the name can be looked up in the study.
                    string varnames = SDBFunction.VarNameWithoutTitle(rl_values[2]);
                    string recods = ((string)rl_values[3]).Trim();
                    // Only a row with both a variable and a recod text is parsed; for a SIMPLE
                    // source "1 - 3; 7" becomes pairs (1, 3) and (7, 7).
                    if (varnames.Trim().Length > 0 && recods.Length > 0)
                    {
                        SDBVariable v = m_study.GetVariable(varnames);
                        // ParseRecod uses the source variable's type, which decides the kind of
                        // sentinel bounds for open intervals and NA.
                        ridwla = new SDBRecodLine(rl_values[0], rl_values[1], rl_values[2], rl_values[3], ParseRecod(recods, v.type));
                    }
                    else
                    { // Empty values

                        // A row with a variable but no recod is kept without parsed values; a row
                        // with no variable is dropped, but it still counts as incomplete.
                        someval = true;
                        if ("" != varnames)
                        {
                            ridwla = new SDBRecodLine(rl_values[0], rl_values[1], rl_values[2], rl_values[3]);
                        }
                    }
                    // Only rows that produced a line are added, so the stored list can be shorter
                    // than the editor's rows.
                    if (null != ridwla)
                    { // Add it to allridwla.
                        allridwla.Add(ridwla);
                        ridwla = null;
                    }
                }
            } // Loop to determine the variable names.

            // Check for non empty variable names and recodes.
            if (allridwla.Count < 1)
            { // either variable name or recods are "".
                // With no line to store, DialogResult None cancels the close that the OK button's
                // own DialogResult would cause, so the dialog and its transaction stay open.
                SDBMessages.DisplayError(this.Text, "SDBRecod.Error.NoDefintion");
                this.DialogResult = DialogResult.None;
                return;
            } // either variable name or recods are ""


            if (someval)
            {
                // Incomplete rows ask the user whether to save anyway.
                string message = FMain.message("SDBRecod.Warning.IncompleteDefintion");
                string caption = FMain.message("Warning.SaveAsIs");

                // Answering No keeps the dialog open for more editing.
                if (DialogResult.No == MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                else
                {
                    ((SDBFunctionRecod)m_variable.run).Valid = false;
                    // Answering Yes saves the function marked invalid and records a study error
                    // against this variable.
                    m_study.AddError(0, 0, m_variable, "Study.Errors.InvalidRecofication");
                }
            }
            else
            {
                ((SDBFunctionRecod)m_variable.run).Valid = true;
            }


            // Assign values and recod to the function.
            ((SDBFunctionRecod)m_variable.run).Unique = checkBoxUnique.Checked;
            ((SDBFunctionRecod)m_variable.run).RecodLines = allridwla;

            // VarsUsedHT
            m_variable.VarsUsedHT.Clear();
            // The used-variables table is cleared and refilled from each stored line's variable
            // info, so it names only sources still referenced.
            foreach (SDBRecodLine rl in allridwla)
            {
                m_variable.AddToVarsUsed(rl.VariableInfo);
            }
            // Commit to file
            m_variable.Commit();
            // Close Window
            this.Close();
		}

        /// <summary>
        /// KeyPreview lets the form see keys before the focused control: F5 opens the values
        /// chooser and F6 the list chooser for the selected row.
        /// </summary>
        private void FFunctionRecodDlg_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                buttonValues_Click(sender, e);
            }
            if (e.KeyCode == Keys.F6)
            {
                buttonList_Click(sender, e);
            }
        }

        /// <summary>
        /// Turns a recod text into a list of three-item ArrayLists: lower bound, upper bound and
        /// the type name given by type.ToString(). A single value is stored as both bounds and open
        /// sides get sentinel values.
        /// </summary>
        public ArrayList ParseRecod(string recod, EVariableType type)
        {
            ArrayList parsed = new ArrayList();
            int temp;

            // An empty text yields an empty list, with no parsing.
            if (recod.Length == 0)
                return parsed;

            if (type == EVariableType.TEXT)
            {

                // Quotes are removed and "; " becomes ";", so "\"a\" - \"c\"; \"x\"" splits into
                // "a - c" and "x".
                recod = recod.Replace("\"", ""); //We don't need it anymore
                recod = recod.Replace("; ", ";");
                string[] codes = System.Text.RegularExpressions.Regex.Split(recod, ";");
                string[] values;
                foreach (string code in codes)
                {
                    // Any element containing "@" is taken as NA, with the NA text as both bounds.
                    if ((temp = code.IndexOf("@")) > -1)
                    {
                        string valuesNA = "@" + SDBMessages.GetMessage("Study.NA");
                        ArrayList inter = new ArrayList();
                        inter.Add(valuesNA);
                        inter.Add(valuesNA);
                        inter.Add(type.ToString());
                        parsed.Add(inter);
                    }
                    else if ((temp = code.IndexOf(" - ")) > -1)
                    { // It's an interval...

                        // With " - " as separator, "a - c" gives ("a", "c"), " - c" gives ("",
                        // "c") and "a - " gives ("a", ""); an empty string marks the open side.
                        values = System.Text.RegularExpressions.Regex.Split(code, " - ");
                        string first = values[0];
                        if ("" == values[0])
                        { // Not bound..
                            string second = values[1];
                            ArrayList inter = new ArrayList();
                            inter.Add("");
                            inter.Add(second);
                            inter.Add(type.ToString());
                            parsed.Add(inter);
                        }
                        else if ("" == values[1])
                        { // Not constrained
                            ArrayList inter = new ArrayList();
                            inter.Add(first);
                            inter.Add("");
                            inter.Add(type.ToString());
                            parsed.Add(inter);
                        }
                        else
                        { // Regular interval.
                            string second = values[1];
                            ArrayList inter = new ArrayList();
                            inter.Add(first);
                            inter.Add(second);
                            inter.Add(type.ToString());
                            parsed.Add(inter);
                        } // Regular interval?
                    } // if it's an interval.
                    else
                    {
                        // A plain element is stored as both bounds, so "x" becomes ("x", "x").
                        ArrayList inter = new ArrayList();
                        inter.Add(code);
                        inter.Add(code);
                        inter.Add(type.ToString());
                        parsed.Add(inter);
                    }
                } // Loop for intervals.
            } // EVariableType.TEXT
            else
            { // Not text
                string[] codes = System.Text.RegularExpressions.Regex.Split(recod, ";");
                foreach (string code in codes)
                {
                    if ((temp = code.IndexOf("@")) > -1)
                    {
                        ArrayList inter = new ArrayList();
                        // NA becomes int.MinValue twice for SIMPLE, BASE and MULTIPLE, and NaN
                        // twice for NUMERIC; other types add only the type name.
                        switch (type)
                        {
                            case EVariableType.SIMPLE:
                            case EVariableType.BASE:
                                inter.Add(int.MinValue);
                                inter.Add(int.MinValue);
                                break;
                            case EVariableType.MULTIPLE:
                                inter.Add(int.MinValue);
                                inter.Add(int.MinValue);
                                break;
                            case EVariableType.NUMERIC:
                                inter.Add(double.NaN);
                                inter.Add(double.NaN);
                                break;
                        }
                        inter.Add(type.ToString());
                        parsed.Add(inter);
                    }
                    else if ((temp = code.IndexOf("- ")) > -1)
                    { // It's an interval...
                        // With "- " as separator, "1 - 5" splits into "1 " and "5", read as 1 and
                        // 5 under the culture in SDBConfiguration.ci.
                        string[] values = System.Text.RegularExpressions.Regex.Split(code, "- ");
                        if (values.Length > 1)
                        {
                            if ("" == values[0])
                            { // Not bound..
                                // An open lower side gets int.MinValue for SIMPLE, BASE and
                                // MULTIPLE, or double.MinValue for NUMERIC; the upper bound is a
                                // double.
                                double second = Convert.ToDouble(values[1], SDBConfiguration.ci);
                                ArrayList inter = new ArrayList();
                                switch (type)
                                {
                                    case EVariableType.SIMPLE:
                                    case EVariableType.BASE:
                                        inter.Add(int.MinValue);
                                        break;
                                    case EVariableType.MULTIPLE:
                                        inter.Add(int.MinValue);
                                        break;
                                    case EVariableType.NUMERIC:
                                        inter.Add(double.MinValue);
                                        break;
                                }
                                inter.Add(second);
                                inter.Add(type.ToString());
                                parsed.Add(inter);
                            }
                            else if ("" == values[1])
                            { // Not constrained
                                // An open upper side gets int.MaxValue for SIMPLE, BASE and
                                // MULTIPLE, or double.MaxValue for NUMERIC, after the double lower
                                // bound.
                                double first = Convert.ToDouble(values[0], SDBConfiguration.ci);
                                ArrayList inter = new ArrayList();
                                inter.Add(first);
                                switch (type)
                                {
                                    case EVariableType.SIMPLE:
                                    case EVariableType.BASE:
                                        inter.Add(int.MaxValue);
                                        break;
                                    case EVariableType.MULTIPLE:
                                        inter.Add(int.MaxValue);
                                        break;
                                    case EVariableType.NUMERIC:
                                        inter.Add(double.MaxValue);
                                        break;
                                }
                                inter.Add(type.ToString());
                                parsed.Add(inter);
                            }
                            else
                            { // Regular interval.
                                double first = Convert.ToDouble(values[0], SDBConfiguration.ci);
                                double second = Convert.ToDouble(values[1], SDBConfiguration.ci);
                                ArrayList inter = new ArrayList();
                                inter.Add(first);
                                inter.Add(second);
                                inter.Add(type.ToString());
                                parsed.Add(inter);
                            }
                        }
                        else
                        {
                            ArrayList inter = new ArrayList();
                            inter.Add(Convert.ToDouble(code, SDBConfiguration.ci));
                            inter.Add(Convert.ToDouble(code, SDBConfiguration.ci));
                            inter.Add(type.ToString());
                            parsed.Add(inter);
                        }
                    } // if it's an interval.
                    else if ((temp = code.IndexOf(" -")) > -1)
                    { // It's an interval (not constrained)...
                        // Reached when the dash has no space after it, as in the trimmed last
                        // element "5 -", which splits into "5" and "" and becomes (5,
                        // int.MaxValue) for a SIMPLE source.
                        string[] values = System.Text.RegularExpressions.Regex.Split(code, " -");
                        if (values.Length > 1)
                        {
                            double first = Convert.ToDouble(values[0], SDBConfiguration.ci);
                            ArrayList inter = new ArrayList();
                            inter.Add(first);
                            switch (type)
                            {
                                case EVariableType.SIMPLE:
                                case EVariableType.BASE:
                                    inter.Add(int.MaxValue);
                                    break;
                                case EVariableType.MULTIPLE:
                                    inter.Add(int.MaxValue);
                                    break;
                                case EVariableType.NUMERIC:
                                    inter.Add(double.MaxValue);
                                    break;
                            }
                            inter.Add(type.ToString());
                            parsed.Add(inter);
                        }
                    } // if it's an interval (not constrained)..
                    else
                    { // It's not an interval...
                        // A plain number is stored as both bounds, so " 7" becomes (7, 7).
                        ArrayList inter = new ArrayList();
                        inter.Add(Convert.ToDouble(code, SDBConfiguration.ci));
                        inter.Add(Convert.ToDouble(code, SDBConfiguration.ci));
                        inter.Add(type.ToString());
                        parsed.Add(inter);
                    } // if it's an interval
                } // Loop for intervals.
            }
            return parsed;
        }


        /// <summary>
        /// Maps a recod text to zero-based label positions in l. NA maps to l.Count, one past the
        /// last position. Labels are read through GetLabelAtIndex with indexes 1 to Count.
        /// </summary>
        public ArrayList RecodToIndex(string recod, SDBLabels l, EVariableType type)
        {
            int i;
            // labelIndexes is the last zero-based position, so NA maps just past it.
            int labelIndexes = l.Count - 1;
            ArrayList parsed = new ArrayList();
            int temp;

            if (recod.Length == 0)
                return parsed;

            string[] codes = System.Text.RegularExpressions.Regex.Split(recod, ";");
            foreach (string code in codes)
            {
                if ((temp = code.IndexOf("@")) > -1)
                { // This is a @NA
                    parsed.Add(labelIndexes + 1);
                }
                else if ((temp = code.IndexOf("-")) > -1)
                { // It's an interval...
                    // The element is split on "-" and each side is read with Convert.ToInt32,
                    // which accepts the spaces around the dash.
                    string[] values = System.Text.RegularExpressions.Regex.Split(code, "-");
                    int first = Convert.ToInt32(values[0]);
                    // search indexes
                    if ("" != values[1])
                    { // Interval.
                        int second = Convert.ToInt32(values[1]);
                        // Every code from first to second that matches a label's value adds code
                        // minus one; with label values "1", "2", "3", "2 - 3" adds 1 and 2.
                        for (i = first; i < second + 1; i++)
                            for (int j = 0; j < l.Count; j++)
                                if (i.ToString() == l.GetLabelAtIndex(j + 1).values)
                                    parsed.Add(i - 1);
                    }
                    else
                    { // Constrained.
                        // An open upper side checks codes from first up to l.Count, each against
                        // the label at that same index, and adds code minus one.
                        for (i = first; i < l.Count + 1; i++)
                            if (i.ToString() == l.GetLabelAtIndex(i).values)
                                parsed.Add(i - 1);
                    } // Interval.
                } // if it's an interval.
                else
                {
                    // A single code adds the zero-based position of the label whose value equals
                    // it; with values "1", "2", "5", "5" adds 2.
                    for (i = 0; i < l.Count; i++)
                        if (code == l.GetLabelAtIndex(i + 1).values)
                            parsed.Add(i);
                } // Loop for intervals.
            }
            return parsed;
        }

		protected override void OnClosed(EventArgs e)
		{
            // Closing by the title-bar box rolls back the transaction opened in Load; after OK
            // commits in its Click, which Mono runs after Closed; after Cancel none is left.
            if (DialogResult != DialogResult.OK)
                m_variable.Rollback();
            base.OnClosed(e);
		}

		/// <summary>
		/// Cancel rolls back the transaction opened in Load before closing; the button's
		/// DialogResult is Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            m_variable.Rollback();
			this.Close();
		}

        /// <summary>
        /// Returns true when every row names the same source variable, comparing the names exactly
        /// as VarNameWithoutTitleOccurOK returns them; an empty list counts as unique.
        /// </summary>
        private bool Unique()
        {
            string varnames = null;
            foreach (ListViewItem lmvi in sdbRecodEditor.RecodList.Items)
            {
                SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)lmvi.Tag;
                // Acquire the values at this index.
                ArrayList values = new ArrayList();
                values = (ArrayList)((SDBRecodLine)sdblvi.data).GetValues();

                // The first row sets the reference name and the first different row ends the scan.
                string currvar = SDBFunction.VarNameWithoutTitleOccurOK(values[2]);
                if (null == varnames)
                    varnames = currvar;
                else if (varnames != currvar)
                    return false;
            }
            return true;
        }

        private void HideColVar()
        {
        }
        /// <summary>
        /// Puts the variable column back at position 2, between label and recod, only when it is
        /// not already in the list.
        /// </summary>
        private void ShowColVar()
        {
            if (!sdbRecodEditor.RecodList.Columns.Contains(sdbRecodEditor.ColumnHeaderVariable))
            {
                sdbRecodEditor.RecodList.Columns.Insert(2, sdbRecodEditor.ColumnHeaderVariable);
            }
        }

        /// <summary>
        /// Wraps the value in double quotes for TEXT sources, so a becomes "a"; other values are
        /// returned unchanged.
        /// </summary>
        private string PutQuote(string toQuote, bool text)
        {
            if (text)
                toQuote = '\"' + toQuote + '\"';

            return toQuote;
        }

        /// <summary>
        /// Clears the recod text and parsed values of every selected row, keeping its code, label
        /// and source variable.
        /// </summary>
        private void menuItemReset_Click(object sender, System.EventArgs e)
        {
            foreach (ListViewItem lvi in sdbRecodEditor.RecodList.SelectedItems)
            {
                SDBListViewItemWrapper sdblvi = (SDBListViewItemWrapper)lvi.Tag;
                //Reseting option type and the 2 math-options
                ArrayList values = (ArrayList)((SDBRecodLine)sdblvi.data).GetValues();
                ((SDBRecodLine)sdblvi.data).SetValues(new SDBRecodLine(values[0], values[1], values[2], "", new ArrayList()));
            }
            // Redraws so the cleared recod columns show.
            this.Refresh();
        }

        private void menuItemCopy_Click(object sender, System.EventArgs e)
        {
            // Copy and paste are handled by the list itself, which uses its own selected column.
            sdbRecodEditor.RecodList.Copy();
        }

        private void menuItemPaste_Click(object sender, System.EventArgs e)
        {
            sdbRecodEditor.RecodList.Paste();
        }

        /// <summary>
        /// Shows menu items by the list's selected column: copy and paste on the variable column,
        /// copy, paste and reset on the recod column, none of them on code or label. The
        /// separator's visibility is left as set in InitializeComponent.
        /// </summary>
        private void contextMenu_Popup(object sender, System.EventArgs e)
        {
            int col = sdbRecodEditor.RecodList.selectedColumn;
            if (2 == col)
            { // Variable
                contextMenu.MenuItems[0].Visible = true;
                contextMenu.MenuItems[1].Visible = true;
                contextMenu.MenuItems[2].Visible = false;
            }
            else if (3 == col)
            { // Recod
                contextMenu.MenuItems[0].Visible = true;
                contextMenu.MenuItems[1].Visible = true;
                contextMenu.MenuItems[2].Visible = true;
            }
            else
            { // Label or Category
                contextMenu.MenuItems[0].Visible = false;
                contextMenu.MenuItems[1].Visible = false;
                contextMenu.MenuItems[2].Visible = false;
            }

            // Insert and delete show only for BASE variables, the only type whose rows are not
            // fixed by labels.
            if (m_variable.type == EVariableType.BASE)
            {
                contextMenu.MenuItems[4].Visible = true;
                contextMenu.MenuItems[5].Visible = true;
            }
            else
            {
                contextMenu.MenuItems[4].Visible = false;
                contextMenu.MenuItems[5].Visible = false;
            }
        }

        /// <summary>
        /// Adds a BASE row that copies the first row's code, label and variable with an empty
        /// recod; also wired to the editor's listViewRecodKeyUp event.
        /// </summary>
        private void menuItemInsert_Click(object sender, System.EventArgs e)
        {
            if (m_variable.type == EVariableType.BASE && sdbRecodEditor.RecodList.Items.Count > 0)
            {
                ArrayList values = (ArrayList)((SDBRecodLine)((SDBListViewItemWrapper)sdbRecodEditor.RecodList.Items[0].Tag).data).GetValues();
                ListViewItem i = sdbRecodEditor.RecodList.Items.Add((string)values[0]);
                i.SubItems.Add((string)values[1]);
                i.SubItems.Add((string)values[2]);
                i.SubItems.Add("");

                // The new line has no parsed values; they are made from the recod text when OK is
                // pressed.
                SDBRecodLine rec_line = new SDBRecodLine(values[0], values[1], values[2], "", null, m_variable);
                i.Tag = new SDBListViewItemWrapper(sdbRecodEditor.RecodList, rec_line, m_recodTemplate);
                this.Refresh();
            }
        }

        /// <summary>
        /// Removes only the first selected row, even when more are selected.
        /// </summary>
        private void menuItemDelete_Click(object sender, System.EventArgs e)
        {
            if (sdbRecodEditor.RecodList.SelectedItems.Count > 0)
            {
                ListViewItem lvi = sdbRecodEditor.RecodList.SelectedItems[0];
                sdbRecodEditor.RecodList.Items.Remove(lvi);
                this.Refresh();
            }
        }
        

        /// <summary>
        /// Replaces every text between begin and end, where both are regular-expression patterns
        /// inserted as given. The lazy group with Singleline stops at the nearest end, even across
        /// newlines, so "&lt;a&gt;x&lt;/a&gt;&lt;a&gt;y&lt;/a&gt;" with replacement "z" gives
        /// "&lt;a&gt;z&lt;/a&gt;&lt;a&gt;z&lt;/a&gt;" when keeping tags, and "zz" otherwise.
        /// </summary>
        public string ReplaceStringBetweenTags(string orig, string begin, string end, string replacement, bool keepTags)
        {
            Regex r = new Regex(string.Format("({0})(.*?)({1})", begin, end), RegexOptions.Singleline);
            if (keepTags)
            {
                return r.Replace(orig, "$1" + replacement + "$3");
            }
            else
            {
                return r.Replace(orig, replacement);
            }
        }


	}
}
