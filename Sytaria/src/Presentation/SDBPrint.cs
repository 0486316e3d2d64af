/*
 * Builds a print dialog and a paginating print document for a list of SDBTableSettings. The dialog
 * fills a printer list and writes the chosen printer, copy count and index flag into its
 * SDBPrintDocument. On the first PrintPage, the document lays out every table and a document
 * index, and may put index pages in front by shifting each table's first page number. It then
 * prints the index pages, followed by each table's pages in list order. BeginPrint must reset its
 * cursors before any page is printed.
 */
#pragma warning disable 1591

using System;
using System.Drawing.Printing;
using System.Collections;

namespace Sytaria.Presentation
{

	public class SDBPrintDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelPrinter;
		private System.Windows.Forms.ComboBox comboBoxPrinters;
		private System.Windows.Forms.Label labelNbCopies;
		private System.Windows.Forms.NumericUpDown numericUpDownNbCopies;
		private System.Windows.Forms.CheckBox checkBoxPrintIndex;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonProperties;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Used without null checks by Load and every handler, so it must be set through Document
		/// before the dialog is shown.
		/// </summary>
		private SDBPrintDocument m_printDocument;

		public SDBPrintDocument Document
		{
			get
			{
				return m_printDocument;
			}
			set
			{
				m_printDocument = value;
			}
		}

		public SDBPrintDialog()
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
				if( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBPrintDialog));
			this.labelPrinter = new System.Windows.Forms.Label();
			this.comboBoxPrinters = new System.Windows.Forms.ComboBox();
			this.buttonProperties = new System.Windows.Forms.Button();
			this.labelNbCopies = new System.Windows.Forms.Label();
			this.numericUpDownNbCopies = new System.Windows.Forms.NumericUpDown();
			this.checkBoxPrintIndex = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNbCopies)).BeginInit();
			this.SuspendLayout();
			// 
			// labelPrinter
			// 
			this.labelPrinter.AccessibleDescription = resources.GetString("labelPrinter.AccessibleDescription");
			this.labelPrinter.AccessibleName = resources.GetString("labelPrinter.AccessibleName");
			this.labelPrinter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPrinter.Anchor")));
			this.labelPrinter.AutoSize = ((bool)(resources.GetObject("labelPrinter.AutoSize")));
			this.labelPrinter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPrinter.Dock")));
			this.labelPrinter.Enabled = ((bool)(resources.GetObject("labelPrinter.Enabled")));
			this.labelPrinter.Font = ((System.Drawing.Font)(resources.GetObject("labelPrinter.Font")));
			this.labelPrinter.Image = ((System.Drawing.Image)(resources.GetObject("labelPrinter.Image")));
			this.labelPrinter.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrinter.ImageAlign")));
			this.labelPrinter.ImageIndex = ((int)(resources.GetObject("labelPrinter.ImageIndex")));
			this.labelPrinter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPrinter.ImeMode")));
			this.labelPrinter.Location = ((System.Drawing.Point)(resources.GetObject("labelPrinter.Location")));
			this.labelPrinter.Name = "labelPrinter";
			this.labelPrinter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPrinter.RightToLeft")));
			this.labelPrinter.Size = ((System.Drawing.Size)(resources.GetObject("labelPrinter.Size")));
			this.labelPrinter.TabIndex = ((int)(resources.GetObject("labelPrinter.TabIndex")));
			this.labelPrinter.Text = resources.GetString("labelPrinter.Text");
			this.labelPrinter.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPrinter.TextAlign")));
			this.labelPrinter.Visible = ((bool)(resources.GetObject("labelPrinter.Visible")));
			// 
			// comboBoxPrinters
			// 
			this.comboBoxPrinters.AccessibleDescription = resources.GetString("comboBoxPrinters.AccessibleDescription");
			this.comboBoxPrinters.AccessibleName = resources.GetString("comboBoxPrinters.AccessibleName");
			this.comboBoxPrinters.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxPrinters.Anchor")));
			this.comboBoxPrinters.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxPrinters.BackgroundImage")));
			this.comboBoxPrinters.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxPrinters.Dock")));
			this.comboBoxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrinters.Enabled = ((bool)(resources.GetObject("comboBoxPrinters.Enabled")));
			this.comboBoxPrinters.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPrinters.Font")));
			this.comboBoxPrinters.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxPrinters.ImeMode")));
			this.comboBoxPrinters.IntegralHeight = ((bool)(resources.GetObject("comboBoxPrinters.IntegralHeight")));
			this.comboBoxPrinters.ItemHeight = ((int)(resources.GetObject("comboBoxPrinters.ItemHeight")));
			this.comboBoxPrinters.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPrinters.Location")));
			this.comboBoxPrinters.MaxDropDownItems = ((int)(resources.GetObject("comboBoxPrinters.MaxDropDownItems")));
			this.comboBoxPrinters.MaxLength = ((int)(resources.GetObject("comboBoxPrinters.MaxLength")));
			this.comboBoxPrinters.Name = "comboBoxPrinters";
			this.comboBoxPrinters.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxPrinters.RightToLeft")));
			this.comboBoxPrinters.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPrinters.Size")));
			this.comboBoxPrinters.TabIndex = ((int)(resources.GetObject("comboBoxPrinters.TabIndex")));
			this.comboBoxPrinters.Text = resources.GetString("comboBoxPrinters.Text");
			this.comboBoxPrinters.Visible = ((bool)(resources.GetObject("comboBoxPrinters.Visible")));
			this.comboBoxPrinters.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrinters_SelectedIndexChanged);
			// 
			// buttonProperties
			// 
			this.buttonProperties.AccessibleDescription = resources.GetString("buttonProperties.AccessibleDescription");
			this.buttonProperties.AccessibleName = resources.GetString("buttonProperties.AccessibleName");
			this.buttonProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonProperties.Anchor")));
			this.buttonProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonProperties.BackgroundImage")));
			this.buttonProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonProperties.Dock")));
			this.buttonProperties.Enabled = ((bool)(resources.GetObject("buttonProperties.Enabled")));
			this.buttonProperties.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonProperties.FlatStyle")));
			this.buttonProperties.Font = ((System.Drawing.Font)(resources.GetObject("buttonProperties.Font")));
			this.buttonProperties.Image = ((System.Drawing.Image)(resources.GetObject("buttonProperties.Image")));
			this.buttonProperties.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonProperties.ImageAlign")));
			this.buttonProperties.ImageIndex = ((int)(resources.GetObject("buttonProperties.ImageIndex")));
			this.buttonProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonProperties.ImeMode")));
			this.buttonProperties.Location = ((System.Drawing.Point)(resources.GetObject("buttonProperties.Location")));
			this.buttonProperties.Name = "buttonProperties";
			this.buttonProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonProperties.RightToLeft")));
			this.buttonProperties.Size = ((System.Drawing.Size)(resources.GetObject("buttonProperties.Size")));
			this.buttonProperties.TabIndex = ((int)(resources.GetObject("buttonProperties.TabIndex")));
			this.buttonProperties.Text = resources.GetString("buttonProperties.Text");
			this.buttonProperties.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonProperties.TextAlign")));
			this.buttonProperties.Visible = ((bool)(resources.GetObject("buttonProperties.Visible")));
			this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
			// 
			// labelNbCopies
			// 
			this.labelNbCopies.AccessibleDescription = resources.GetString("labelNbCopies.AccessibleDescription");
			this.labelNbCopies.AccessibleName = resources.GetString("labelNbCopies.AccessibleName");
			this.labelNbCopies.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNbCopies.Anchor")));
			this.labelNbCopies.AutoSize = ((bool)(resources.GetObject("labelNbCopies.AutoSize")));
			this.labelNbCopies.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNbCopies.Dock")));
			this.labelNbCopies.Enabled = ((bool)(resources.GetObject("labelNbCopies.Enabled")));
			this.labelNbCopies.Font = ((System.Drawing.Font)(resources.GetObject("labelNbCopies.Font")));
			this.labelNbCopies.Image = ((System.Drawing.Image)(resources.GetObject("labelNbCopies.Image")));
			this.labelNbCopies.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNbCopies.ImageAlign")));
			this.labelNbCopies.ImageIndex = ((int)(resources.GetObject("labelNbCopies.ImageIndex")));
			this.labelNbCopies.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNbCopies.ImeMode")));
			this.labelNbCopies.Location = ((System.Drawing.Point)(resources.GetObject("labelNbCopies.Location")));
			this.labelNbCopies.Name = "labelNbCopies";
			this.labelNbCopies.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNbCopies.RightToLeft")));
			this.labelNbCopies.Size = ((System.Drawing.Size)(resources.GetObject("labelNbCopies.Size")));
			this.labelNbCopies.TabIndex = ((int)(resources.GetObject("labelNbCopies.TabIndex")));
			this.labelNbCopies.Text = resources.GetString("labelNbCopies.Text");
			this.labelNbCopies.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNbCopies.TextAlign")));
			this.labelNbCopies.Visible = ((bool)(resources.GetObject("labelNbCopies.Visible")));
			// 
			// numericUpDownNbCopies
			// 
			this.numericUpDownNbCopies.AccessibleDescription = resources.GetString("numericUpDownNbCopies.AccessibleDescription");
			this.numericUpDownNbCopies.AccessibleName = resources.GetString("numericUpDownNbCopies.AccessibleName");
			this.numericUpDownNbCopies.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownNbCopies.Anchor")));
			this.numericUpDownNbCopies.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownNbCopies.Dock")));
			this.numericUpDownNbCopies.Enabled = ((bool)(resources.GetObject("numericUpDownNbCopies.Enabled")));
			this.numericUpDownNbCopies.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownNbCopies.Font")));
			this.numericUpDownNbCopies.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownNbCopies.ImeMode")));
			this.numericUpDownNbCopies.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownNbCopies.Location")));
			this.numericUpDownNbCopies.Maximum = new System.Decimal(new int[] {
																				  999,
																				  0,
																				  0,
																				  0});
			this.numericUpDownNbCopies.Minimum = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			this.numericUpDownNbCopies.Name = "numericUpDownNbCopies";
			this.numericUpDownNbCopies.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownNbCopies.RightToLeft")));
			this.numericUpDownNbCopies.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownNbCopies.Size")));
			this.numericUpDownNbCopies.TabIndex = ((int)(resources.GetObject("numericUpDownNbCopies.TabIndex")));
			this.numericUpDownNbCopies.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownNbCopies.TextAlign")));
			this.numericUpDownNbCopies.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownNbCopies.ThousandsSeparator")));
			this.numericUpDownNbCopies.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownNbCopies.UpDownAlign")));
			this.numericUpDownNbCopies.Value = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownNbCopies.Visible = ((bool)(resources.GetObject("numericUpDownNbCopies.Visible")));
			// 
			// checkBoxPrintIndex
			// 
			this.checkBoxPrintIndex.AccessibleDescription = resources.GetString("checkBoxPrintIndex.AccessibleDescription");
			this.checkBoxPrintIndex.AccessibleName = resources.GetString("checkBoxPrintIndex.AccessibleName");
			this.checkBoxPrintIndex.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxPrintIndex.Anchor")));
			this.checkBoxPrintIndex.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxPrintIndex.Appearance")));
			this.checkBoxPrintIndex.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxPrintIndex.BackgroundImage")));
			this.checkBoxPrintIndex.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintIndex.CheckAlign")));
			this.checkBoxPrintIndex.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxPrintIndex.Dock")));
			this.checkBoxPrintIndex.Enabled = ((bool)(resources.GetObject("checkBoxPrintIndex.Enabled")));
			this.checkBoxPrintIndex.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxPrintIndex.FlatStyle")));
			this.checkBoxPrintIndex.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxPrintIndex.Font")));
			this.checkBoxPrintIndex.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxPrintIndex.Image")));
			this.checkBoxPrintIndex.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintIndex.ImageAlign")));
			this.checkBoxPrintIndex.ImageIndex = ((int)(resources.GetObject("checkBoxPrintIndex.ImageIndex")));
			this.checkBoxPrintIndex.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxPrintIndex.ImeMode")));
			this.checkBoxPrintIndex.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxPrintIndex.Location")));
			this.checkBoxPrintIndex.Name = "checkBoxPrintIndex";
			this.checkBoxPrintIndex.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxPrintIndex.RightToLeft")));
			this.checkBoxPrintIndex.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxPrintIndex.Size")));
			this.checkBoxPrintIndex.TabIndex = ((int)(resources.GetObject("checkBoxPrintIndex.TabIndex")));
			this.checkBoxPrintIndex.Text = resources.GetString("checkBoxPrintIndex.Text");
			this.checkBoxPrintIndex.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxPrintIndex.TextAlign")));
			this.checkBoxPrintIndex.Visible = ((bool)(resources.GetObject("checkBoxPrintIndex.Visible")));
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
			// 
			// SDBPrintDialog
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
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxPrintIndex);
			this.Controls.Add(this.numericUpDownNbCopies);
			this.Controls.Add(this.labelNbCopies);
			this.Controls.Add(this.buttonProperties);
			this.Controls.Add(this.comboBoxPrinters);
			this.Controls.Add(this.labelPrinter);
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
			this.Name = "SDBPrintDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.SDBPrintDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNbCopies)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// With no installed printers, OK and Properties are disabled, so the dialog can only be
		/// cancelled.
		/// </summary>
		private void SDBPrintDialog_Load(object sender, System.EventArgs e)
		{
			comboBoxPrinters.Items.Clear();

			string sPrinter = m_printDocument.PrinterSettings.PrinterName;
			foreach (string sName in PrinterSettings.InstalledPrinters)
			{
				comboBoxPrinters.Items.Add(sName);
			}

			if (comboBoxPrinters.Items.Count == 0)
			{
				buttonOK.Enabled = false;
				buttonProperties.Enabled = false;
			}
			else
			{
				string sDefault = m_printDocument.PrinterSettings.PrinterName;
				if (sDefault != null && sDefault.Length > 0 && comboBoxPrinters.FindStringExact(sDefault) != -1)
				{
					comboBoxPrinters.SelectedItem = sDefault;
				}

				// sPrinter was read from the same property as sDefault, so a non-null name is
				// simply selected again; only a null name falls back to the first printer.
				if (sPrinter != null)
				{
					comboBoxPrinters.SelectedItem = sPrinter;
				}
				else
				{
					comboBoxPrinters.SelectedIndex = 0;
				}
			}
		}

		private void buttonProperties_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.PageSetupDialog pageSetup = new System.Windows.Forms.PageSetupDialog();
			pageSetup.Document = m_printDocument;
			// The page setup dialog edits the document's settings directly; on OK the list is
			// resynced to whatever printer it ended with.
			if (pageSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				comboBoxPrinters.SelectedItem = m_printDocument.PrinterSettings.PrinterName;
			}
		}

		private void comboBoxPrinters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each selection change, including those made in Load, writes straight into the
			// document, and Cancel does not undo it.
			m_printDocument.PrinterSettings.PrinterName = (string)comboBoxPrinters.SelectedItem;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			m_printDocument.PrintIndex = checkBoxPrintIndex.Checked;
			// The control's 1–999 range always fits the short cast.
			m_printDocument.PrinterSettings.Copies = (short)numericUpDownNbCopies.Value;
			Close();
		}
	}
	
	public class SDBPrintDocument : PrintDocument
	{
		/// <summary>
		/// Holds SDBTableSettings printed in list order; element 0 also supplies the index styles
		/// and study title.
		/// </summary>
		private ArrayList m_tableSettings;
		private bool m_firstPage;
		private int m_pTableIndex;
		/// <summary>
		/// While the pages are built it counts absolute page numbers from 1; afterwards it is the
		/// page cursor inside the current table.
		/// </summary>
		private int m_pPageIndex;
		private bool m_printIndex;
		private SyneTia.Core.SDBDocumentIndex m_documentIndex;

		//properties
		public bool PrintIndex { get { return m_printIndex; } set { m_printIndex = value; } }
		public ArrayList TableSettings { get { return m_tableSettings; } set { m_tableSettings = value; } }

		public SDBPrintDocument()
		{
			InitializeComponent();
		}
		//constructors
		public SDBPrintDocument(SDBTableSettings tableSettings)
		{
			m_tableSettings = new ArrayList();
			m_tableSettings.Add(tableSettings);

			InitializeComponent();
		}

		public SDBPrintDocument(ArrayList tableSettings)
		{
			m_tableSettings = tableSettings;

			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.SDBPrintDocument_BeginPrint);
			this.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.SDBPrintDocument_EndPrint);
			this.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.SDBPrintDocument_QueryPageSettings);
			this.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.SDBPrintDocument_PrintPage);
		}
		/// <summary>
		/// Resetting here lets the same document be printed again, for example after a preview,
		/// with pages rebuilt; with no tables nothing is reset and no page is printed.
		/// </summary>
		private void SDBPrintDocument_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			if (m_tableSettings != null)
			{
				m_firstPage = true;
				m_pTableIndex = 0;
			}
		}
		private void SDBPrintDocument_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
		}
		private void SDBPrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// Mono's printer graphics place and measure text in points whatever the page unit, lines in
			// the page unit: points scaled to hundredths of an inch make both agree, as in the preview.
			if (Type.GetType("Mono.Runtime") != null && !PrintController.IsPreview)
			{
				e.Graphics.PageUnit = System.Drawing.GraphicsUnit.Point;
				e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
			}
			if (m_tableSettings != null)
			{
				// Example: tables of 3 and 2 pages get FirstPage 1 and 4; a one-page index then
				// shifts them to 2 and 5.
				if (m_firstPage)
				{
					Sytaria.Requests.SDBRequestFolder folder = null;
					Sytaria.Requests.SDBRequest request = null;

					SDBTableSettings st = m_tableSettings[0] as SDBTableSettings;
					request = st.request;
					m_documentIndex = new SyneTia.Core.SDBDocumentIndex(st.data.indexStyles);
					m_documentIndex.Add(0, request.study.title, 0);
					m_pPageIndex = 1;

					foreach (SDBTableSettings ts in m_tableSettings)
					{
						request = ts.request;

						if (m_documentIndex != null)
						{
							m_documentIndex.Styles = ts.data.indexStyles;

							// Folders are compared by reference, so a folder heading is added each
							// time the folder differs from the previous table's.
							if (request.folder != folder)
							{
								m_documentIndex.Add(1, request.folder.title, 0);
								folder = request.folder;
							}
							m_documentIndex.Add(2, ts.request.title, 0);
						}
						ts.FirstPage = m_pPageIndex;
						// All layout uses the first page's margin bounds.
						ts.BuildPrinterPages(e.Graphics, e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height, m_documentIndex,false);
						m_pPageIndex += ts.PageCount;
					}
					if (m_printIndex)
					{
						int iPageCount;

						iPageCount = m_documentIndex.BuildPrinterPages(e.Graphics, e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height);
						m_documentIndex.UpdatePageNumbers(iPageCount);

						foreach (SDBTableSettings settings in m_tableSettings)
						{
							settings.FirstPage += iPageCount;
						}
					}
					m_firstPage = false;
					m_pPageIndex = 0;
				}
				// Index pages print before any table page.
				if (m_documentIndex != null && m_documentIndex.HasMorePages())
				{
					m_documentIndex.PaintToPrinter(e.Graphics, e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height);
					e.HasMorePages = true;
				}
				else
				{
					bool bLastPage;
					SDBTableSettings st = m_tableSettings[m_pTableIndex] as SDBTableSettings;
					// An empty table paints nothing but still advances through GetNextPage.
					if (st.PrintPages.Count > 0)
						st.PaintToPrinter(e.Graphics, e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width, e.MarginBounds.Height, m_pPageIndex);
					bLastPage = !st.GetNextPage(ref m_pPageIndex);
					if (bLastPage)
					{
						m_pTableIndex++;
						m_pPageIndex = 0;
						// With two tables, finishing table 1 sets the cursor to 2 and printing
						// stops.
						e.HasMorePages = (m_pTableIndex < m_tableSettings.Count);
					}
					else
					{
						e.HasMorePages = true;
					}
				}
			}
		}
		/// <summary>
		/// Raised before each page, so margins come from the table the cursor points at, which has
		/// already moved on when the previous table ended.
		/// </summary>
		private void SDBPrintDocument_QueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			e.PageSettings.Margins.Top = (this.m_tableSettings[this.m_pTableIndex] as SDBTableSettings).marginTop;
			e.PageSettings.Margins.Bottom = (this.m_tableSettings[this.m_pTableIndex] as SDBTableSettings).marginBottom;
			e.PageSettings.Margins.Left = (this.m_tableSettings[this.m_pTableIndex] as SDBTableSettings).marginLeft;
			e.PageSettings.Margins.Right = (this.m_tableSettings[this.m_pTableIndex] as SDBTableSettings).marginRight;
		}
		public new SDBPrintDocument Clone()
		{
			// The copy shares the same table list and index, while the flags and cursors are
			// copied as values.
			return MemberwiseClone() as SDBPrintDocument;
		}
	}

	public class SDBPrinterHPagePart : SDBPrinterPagePart
	{
		public SDBPrinterHPagePart(int from)
			: base(from)
		{
			// Build only records the size; this class adds nothing else to its base.
			this.m_direction = 1;
		}
		public override void Build(int size)
		{
			this.m_size = size;
		}
	}
}

#pragma warning restore 1591
