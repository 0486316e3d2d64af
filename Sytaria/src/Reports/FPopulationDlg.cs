/*
 * Dialog that asks whether to use the whole population or to split it by one study variable, and
 * hands the answer back in FilterVariableName. Load offers only variables of dimension 1 that have
 * a format, and the OK click reads the choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Study;

namespace Sytaria.Reports
{
    public class FPopulationDlg : Form
    {
        SDBStudy m_study;
    
        /// <summary>
        /// Empty means no split. On OK it is set to the chosen variable name, or to null when the
        /// split choice is on but no variable was picked.
        /// </summary>
        public string FilterVariableName;

        private IContainer components = null;
        private RadioButton radioButtonAll;
        private RadioButton radioButtonSplitBy;
        private Button buttonCancel;
        private Button buttonOK;
        private ComboBox comboBoxSplitBy;

        public FPopulationDlg(SDBStudy study)
        {
            this.m_study = study;
            InitializeComponent();
        }

        private void FPopulationDlg_Load(object sender, EventArgs e)
        {
            comboBoxSplitBy.Items.Clear();
            foreach (SDBVariable v in m_study.variables)
            {
                if (v.dimension == 1 && v.HasFormat())
                    comboBoxSplitBy.Items.Add(v.variableName);
            }

            FilterVariableName = "";
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (radioButtonSplitBy.Checked)
            {
                FilterVariableName = comboBoxSplitBy.SelectedItem as string;
            }
            else
            {
                FilterVariableName = "";
            }
        }

        private void comboBoxSplitBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a variable also turns on the split choice, so choosing from the combo alone
            // is enough.
            radioButtonSplitBy.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPopulationDlg));
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.radioButtonSplitBy = new System.Windows.Forms.RadioButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxSplitBy = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.UseVisualStyleBackColor = true;
            // 
            // radioButtonSplitBy
            // 
            resources.ApplyResources(this.radioButtonSplitBy, "radioButtonSplitBy");
            this.radioButtonSplitBy.Name = "radioButtonSplitBy";
            this.radioButtonSplitBy.TabStop = true;
            this.radioButtonSplitBy.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxSplitBy
            // 
            resources.ApplyResources(this.comboBoxSplitBy, "comboBoxSplitBy");
            this.comboBoxSplitBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSplitBy.FormattingEnabled = true;
            this.comboBoxSplitBy.Name = "comboBoxSplitBy";
            this.comboBoxSplitBy.SelectedIndexChanged += new System.EventHandler(this.comboBoxSplitBy_SelectedIndexChanged);
            // 
            // FPopulationDlg
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboBoxSplitBy);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.radioButtonSplitBy);
            this.Controls.Add(this.radioButtonAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FPopulationDlg";
            this.Load += new System.EventHandler(this.FPopulationDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
