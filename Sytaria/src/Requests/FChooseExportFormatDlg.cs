/*
 * Asks the user to pick an export format from a fixed list and exposes the choice as both an index
 * and a display name once OK is clicked. The constructor stores a clone of the caller's print
 * template, or a new document when none is given, and PrintTemplate returns that stored instance.
 * The format fields are filled only by the OK button handler. A dialog closed any other way
 * therefore reports their initial values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Sytaria.Utils;
using Sytaria.Presentation;

namespace Sytaria.Requests {
    /// <summary>
    /// Summary description for FChooseExportFormatDlg.
	/// </summary>
	public class FChooseExportFormatDlg : System.Windows.Forms.Form {

        #region Windows Form Designer generated code
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelFormat;
        private System.Windows.Forms.GroupBox groupBoxFormat;

        /// <summary>
        /// Index of the chosen entry in comboBoxFormat, in list order, so CSV is 0. It stays 0
        /// unless OK is clicked, so a cancelled dialog also reports 0.
        /// </summary>
        private int m_format = 0;

        /// <summary>
        /// Get the output format.
        /// </summary>
        /// <value>The output format.</value>
        public int format {
            get {
                return (m_format);
            }
        }
        /// <summary>
        /// The name of the output format.
        /// </summary>
        /// <value>The output format.</value>
        public string formatName {
            get {
                return (m_formatName);
            }
        }
        /// <summary>
        /// Display text of the chosen combo entry; empty unless OK is clicked.
        /// </summary>
        private string m_formatName = "";
        /// <summary>
        /// Get the PowerPoint template document.
        /// </summary>
        /// <value>The print document.</value>
        public SDBPrintDocument PrintTemplate {
            get {
                return m_printTemplate;
            }
        }
        /// <summary>
        /// Set in the constructor from a clone of the caller's template or from a new document.
        /// </summary>
        private SDBPrintDocument m_printTemplate = null;

        /// <summary>
        /// The constructor of the FChooseExportFormatDlg class.
        /// </summary>
        public FChooseExportFormatDlg(SDBPrintDocument printTemplate) {
            InitializeComponent();
            // A null template gets a fresh SDBPrintDocument, so the null case still yields a
            // document.
            if (printTemplate != null) {
                m_printTemplate = printTemplate.Clone();
            }
            else {
                m_printTemplate = new SDBPrintDocument();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.groupBoxFormat = new System.Windows.Forms.GroupBox();
            labelFormat = new System.Windows.Forms.Label();
            comboBoxFormat = new System.Windows.Forms.ComboBox();
            buttonOK = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            groupBoxFormat.SuspendLayout();
            this.SuspendLayout();
			//
			// labelFormat
			//
			labelFormat.Location = new System.Drawing.Point(9, 19);
			labelFormat.Name = "labelFormat";
			labelFormat.Size = new System.Drawing.Size(48, 16);
			labelFormat.TabIndex = 0;
			labelFormat.Text = "Format :";
			//
			// groupBoxFormat
			//
			groupBoxFormat.Controls.Add(comboBoxFormat);
			groupBoxFormat.Controls.Add(labelFormat);
			groupBoxFormat.Location = new System.Drawing.Point(7, 3);
			groupBoxFormat.Name = "groupBoxFormat";
			groupBoxFormat.Size = new System.Drawing.Size(396, 51);
			groupBoxFormat.TabIndex = 1;
			groupBoxFormat.TabStop = false;
			groupBoxFormat.Text = "Export format";
			//
			// comboBoxFormat
			//
			comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBoxFormat.Items.AddRange(new object[] {"CSV",
			"Microsoft Excel Xls",
			"Microsoft Excel Xlsx",
			"HTML 4.0 (Mini Site)",
			"HTML 4.0 (One File)",
    "Powerpoint (pptx)"});
			comboBoxFormat.Location = new System.Drawing.Point(58, 17);
			comboBoxFormat.Name = "comboBoxFormat";
			comboBoxFormat.Size = new System.Drawing.Size(329, 21);
			comboBoxFormat.TabIndex = 1;
			//
			// buttonOK
			//
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Location = new System.Drawing.Point(245, 58);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "OK";
			buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(328, 58);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Cancel";
			//
			// FChooseExportFormatDlg
			//
			this.AcceptButton = buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = buttonCancel;
			this.ClientSize = new System.Drawing.Size(409, 86);
			this.Controls.Add(buttonCancel);
			this.Controls.Add(buttonOK);
			this.Controls.Add(groupBoxFormat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FChooseExportFormatDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Export";
			this.Load += new System.EventHandler(this.FChooseExportFormatDlg_Load);
            groupBoxFormat.ResumeLayout(false);
            this.ResumeLayout(false);
		}
        #endregion

        /// <summary>
        /// Selects the first entry at load. With DropDownList style the user can only pick another
        /// listed entry, so SelectedItem is set when OK is clicked.
        /// </summary>
        private void FChooseExportFormatDlg_Load(object sender, System.EventArgs e) {
            comboBoxFormat.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// The button's DialogResult closes the dialog, but this handler runs first and copies the
        /// selection into the fields the properties read.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e) {
            m_format = comboBoxFormat.SelectedIndex;
            m_formatName = comboBoxFormat.SelectedItem.ToString();
        }
        private bool HasOptions(int selectedFormat) {
            if (selectedFormat == ((int)EReport.PPTX)) {
                return (true);
            }
            return (false);
        }

        private void buttonOptions_Click(object sender, System.EventArgs e) {
            if (comboBoxFormat.SelectedIndex == ((int)EReport.PPTX)) {
                SDBPrintDialog dlg = new SDBPrintDialog();
                dlg.Document = m_printTemplate.Clone();
                if (dlg.ShowDialog() == DialogResult.OK) {
                    m_printTemplate = dlg.Document;
                }
            }
        }
    }
}
