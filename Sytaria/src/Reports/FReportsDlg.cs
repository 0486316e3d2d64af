/*
 * Manages a study's report models in a dialog. The list view edits the study's ReportModels
 * collection directly while the dialog is open, and the Add, Delete, Update and Duplicate buttons
 * route to it. The constructor snapshots that collection, and FormClosing restores the snapshot
 * when the dialog ends with Cancel, so only OK keeps changes to the list. Build asks for a target
 * file and writes the selected model's export into it. Run asks for an optional population filter
 * variable and then fills copies of that file through SDBReportBuilder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Study;
using System.ComponentModel;

namespace Sytaria.Reports
{
    public class FReportsDlg : Form
    {
        protected SDBStudy m_study;
        /// <summary>
        /// Holds the same model references as the study, not copies. Rollback therefore restores
        /// which models are listed and their order, but not edits made inside a model.
        /// </summary>
        protected IList<SDBReportModel> m_copyReports = new List<SDBReportModel>();

        public FReportsDlg(SDBStudy study)
        {
            m_study = study;

            InitializeComponent();

            // Records the current state of the report models, for rollback if cancel
            foreach (SDBReportModel model in study.ReportModels)
            {
                m_copyReports.Add(model);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            listViewModels.Insert();
        }

        private void FReportsDlg_Load(object sender, EventArgs e)
        {
            // The list is filled here rather than in the constructor. Load also keeps m_study,
            // which the list's insert, delete and duplicate handlers use to change the study's
            // collection.
            listViewModels.Load(m_study);
            listViewModels.Focus();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            listViewModels.Delete();
            listViewModels.Focus();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            listViewModels.UpdateRow();
            listViewModels.Focus();
        }

        private void buttonDuplicate_Click(object sender, EventArgs e)
        {
            listViewModels.Duplicate();
            listViewModels.Focus();
        }

        private void FReportsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel comes from buttonCancel's DialogResult. For a modal dialog, closing through
            // the window's close box also yields Cancel, so that path rolls back as well.
            if (DialogResult == DialogResult.Cancel)
            {
                // Clearing and then refilling in snapshot order makes models added during the
                // session disappear and deleted ones come back.
                m_study.ReportModels.Clear();
                foreach (SDBReportModel model in m_copyReports)
                {
                    m_study.ReportModels.Add(model);
                }
            }
        }

        private void buttonBuild_Click(object sender, EventArgs e)
        {
            SDBReportModel reportModel = listViewModels.GetSelectedItem();
            if (reportModel == null) return;

            // Choose file
            saveFileDialog.FileName = reportModel.LastFile;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // LastFile is stored before building, so the chosen path stays on the model even
                // if the build then shows an error.
                reportModel.LastFile = saveFileDialog.FileName;
                // Let's go
                SDBReportBuilder.Build(reportModel);
            }
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            String filterVariableName = "";
            FPopulationDlg dialog = new FPopulationDlg(m_study);
            // The population dialog comes first, before the selection and the template file are
            // checked. An empty filter name means one unfiltered report.
            if (dialog.ShowDialog() != DialogResult.OK) return;
            filterVariableName = dialog.FilterVariableName;

            // Check filter variable
            SDBVariable filterVariable = null;
            if (!String.IsNullOrEmpty(filterVariableName))
            {
                filterVariable = m_study.GetVariable(filterVariableName);
                // A name that matches no study variable ends the run without any output.
                if (filterVariable == null) return;
            }

            SDBReportModel reportModel = listViewModels.GetSelectedItem();
            if (reportModel == null) return;

            if (String.IsNullOrEmpty(reportModel.LastFile))
            {
                return;
            }

            // Run copies LastFile as the template for every output, so it needs a file written
            // earlier by Build.
            if (!System.IO.File.Exists(reportModel.LastFile))
            {
                return;
            }

            // Let's go
            SDBReportBuilder.Run(reportModel, filterVariable);
        }

        /// <summary>
        /// Double-click edits the selected model the same way as the Update button, without
        /// refocusing the list.
        /// </summary>
        private void listViewModels_DoubleClick(object sender, EventArgs e)
        {
            listViewModels.UpdateRow();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FReportsDlg));
            this.groupBoxRectificationRequests = new System.Windows.Forms.GroupBox();
            this.listViewModels = new Sytaria.Reports.SDBListViewReportsModels();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonDuplicate = new System.Windows.Forms.Button();
            this.buttonBuild = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.groupBoxRectificationRequests.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRectificationRequests
            // 
            this.groupBoxRectificationRequests.Controls.Add(this.listViewModels);
            resources.ApplyResources(this.groupBoxRectificationRequests, "groupBoxRectificationRequests");
            this.groupBoxRectificationRequests.Name = "groupBoxRectificationRequests";
            this.groupBoxRectificationRequests.TabStop = false;
            // 
            // listViewModels
            // 
            this.listViewModels.AllowReplace = true;
            this.listViewModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewModels.DeleteTagEvent = null;
            this.listViewModels.Find = null;
            this.listViewModels.FullRowSelect = true;
            resources.ApplyResources(this.listViewModels, "listViewModels");
            this.listViewModels.MeasureItem = null;
            this.listViewModels.MultiSelect = false;
            this.listViewModels.Name = "listViewModels";
            this.listViewModels.NewTagEvent = null;
            this.listViewModels.selectedColumn = 0;
            this.listViewModels.UseCompatibleStateImageBehavior = false;
            this.listViewModels.View = System.Windows.Forms.View.Details;
            this.listViewModels.DoubleClick += new System.EventHandler(this.listViewModels_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // buttonDuplicate
            // 
            resources.ApplyResources(this.buttonDuplicate, "buttonDuplicate");
            this.buttonDuplicate.Name = "buttonDuplicate";
            this.buttonDuplicate.Click += new System.EventHandler(this.buttonDuplicate_Click);
            // 
            // buttonBuild
            // 
            resources.ApplyResources(this.buttonBuild, "buttonBuild");
            this.buttonBuild.Name = "buttonBuild";
            this.buttonBuild.Click += new System.EventHandler(this.buttonBuild_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUpdate
            // 
            resources.ApplyResources(this.buttonUpdate, "buttonUpdate");
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonRun
            // 
            resources.ApplyResources(this.buttonRun, "buttonRun");
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "model.xlsx";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // FReportsDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonDuplicate);
            this.Controls.Add(this.buttonBuild);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxRectificationRequests);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FReportsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FReportsDlg_FormClosing);
            this.Load += new System.EventHandler(this.FReportsDlg_Load);
            this.groupBoxRectificationRequests.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBoxRectificationRequests;
        private Button buttonDuplicate;
        private Button buttonBuild;
        private Button buttonDelete;
        private Button buttonUpdate;
        private Button buttonAdd;
        private Button buttonCancel;
        private Button buttonOK;
        private SDBListViewReportsModels listViewModels;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button buttonRun;
        private SaveFileDialog saveFileDialog;
    }
}
