/*
 * Dialog that edits a report model: its title, which study folders it includes, and for each
 * included folder whether all of its requests count or only the checked ones. Load fills the
 * folder list from the model and selects the first folder, which fills the right-hand panel
 * through LoadRequests. Only after that does Load open a transaction on the model. The check and
 * radio handlers then write each change straight into the model, while m_loading keeps them silent
 * whenever the form itself is setting controls. Closing with OK stores the title and commits; any
 * other close rolls back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Sytaria.Study;
using Sytaria.Requests;


namespace Sytaria.Reports
{
    public class FNewUpdateReportModel : Form
    {
        SDBStudy m_study;
        SDBReportModel m_reportModel;

        private IContainer components = null;
        private Label labelTitle;
        private Panel panel1;
        private TextBox textBoxTitle;
        private Panel panelButtons;
        private Button buttonCancel;
        private Button buttonOK;
        private SplitContainer splitContainer1;
        private ListView listViewFolders;
        private ColumnHeader columnHeaderFolderTitle;
        private RadioButton radioButtonAllRequests;
        private RadioButton radioButtonSelectedRequests;
        private ListView listViewSelectedRequests;
        private ColumnHeader columnHeaderRequestTitle;
        private Label labelSelectedFolderTitle;
        private Label labelSelectedFolder;
        /// <summary>
        /// True while the form fills controls from the model, so the check and radio handlers
        /// return early and loading never writes back into the model.
        /// </summary>
        private bool m_loading;

        public FNewUpdateReportModel(SDBReportModel reportModel)
        {
            this.m_study = reportModel.Study;
            this.m_reportModel = reportModel;
            InitializeComponent();
        }

        private void FNewUpdateReportModel_Load(object sender, EventArgs e)
        {
            // Set before filling so that giving each folder item its Checked state does not reach
            // listViewFolders_ItemChecked and call AddFolder or RemoveFolder.
            m_loading = true;
            textBoxTitle.Text = m_reportModel.Title;
            foreach (SDBRequestFolder requestFolder in m_study.folders)
            {
                var listViewItem = new ListViewItem(requestFolder.title);
                listViewItem.Checked = m_reportModel.IsFolderSelected(requestFolder);
                listViewItem.Tag = requestFolder;
                listViewFolders.Items.Add(listViewItem);
            }
            m_loading = false;
            // Selecting the first folder raises SelectedIndexChanged, which loads that folder's
            // requests; with no folders the request panel stays empty.
            if (listViewFolders.Items.Count > 0)
            {
                listViewFolders.Items[0].Selected = true;
            }
            // The transaction opens only after the controls are filled, and FormClosing ends it
            // with Commit or Rollback.
            m_reportModel.StartTransaction();
        }

        /// <summary>
        /// Refills the right-hand panel for one folder: the request list, the all/selected choice
        /// and each request's check mark, all read from the model.
        /// </summary>
        private void LoadRequests(SDBRequestFolder requestFolder)
        {
            m_loading = true;
            ClearRequestsPanel();
            if (requestFolder == null)
                return;

            labelSelectedFolderTitle.Text = requestFolder.title;
            foreach (SDBRequest request in requestFolder.requests)
            {
                var listViewItem = new ListViewItem(request.title);
                listViewItem.Tag = request;
                listViewSelectedRequests.Items.Add(listViewItem);
            }
            // Only a folder that is included and not set to all requests shows the
            // selected-requests choice; a folder that is not included shows all requests.
            if (m_reportModel.IsFolderSelected(requestFolder) && !m_reportModel.IsFolderAllRequestsSelected(requestFolder))
            {
                radioButtonSelectedRequests.Checked = true;
            }
            else
            {
                radioButtonAllRequests.Checked = true;
            }
            foreach (var listViewItem in listViewSelectedRequests.Items.OfType<ListViewItem>())
            {
                listViewItem.Checked = m_reportModel.IsFolderRequestSelected(listViewItem.Tag as SDBRequest);
            }
            m_loading = false;
        }

        private void listViewFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewFolders.SelectedItems.Count == 0)
                return;
            var listViewItem = listViewFolders.SelectedItems[0];
            this.LoadRequests(listViewItem.Tag as SDBRequestFolder);
        }

        private void listViewFolders_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if(m_loading)
                return;
            // This fires the radio handler before the model changes, and only when the folder being
            // checked is the currently selected folder.
            if (e.Item.Selected)
                radioButtonSelectedRequests.Checked = true;
            // A newly checked folder is added with true as AddFolder's second argument, and then
            // its requests are shown. Selecting an unselected item reloads the panel through
            // SelectedIndexChanged, but an item that is already selected raises no selection
            // change, so the handler is called directly.
            if (e.Item.Checked)
            {
                m_reportModel.AddFolder(e.Item.Tag as SDBRequestFolder, true);
                if (!e.Item.Selected)
                {
                    e.Item.Selected = true;
                }
                else
                {
                    this.listViewFolders_SelectedIndexChanged(null, null);
                }
            }
            else
            {
                m_reportModel.RemoveFolder(e.Item.Tag as SDBRequestFolder);
            }
        }

        /// <summary>
        /// Resets the request panel to an empty list with the all-requests choice. LoadRequests
        /// calls it while m_loading is set, so the radio change is not stored.
        /// </summary>
        private void ClearRequestsPanel()
        {
            labelSelectedFolderTitle.Text = "";
            radioButtonAllRequests.Checked = true;
            listViewSelectedRequests.Items.Clear();
        }

        private void listViewSelectedRequests_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            var request = e.Item.Tag as SDBRequest;
            if (m_loading || request == null)
                return;
            if (e.Item.Checked)
            {
                // when checking item from a folder checks the folder itself
                if (m_reportModel.AddFolderRequest(e.Item.Tag as SDBRequest))
                {
                    // Selects and checks this folder's item in the left list. If it was unchecked,
                    // this raises listViewFolders_ItemChecked for it. Only the first item whose
                    // Tag is the request's folder is changed.
                    var folder = request.folder;
                    foreach (var requestFolder in listViewFolders.Items.OfType<ListViewItem>())
                    {
                        if (requestFolder.Tag == folder)
                        {
                            requestFolder.Selected = true;
                            requestFolder.Checked = true;
                            return;
                        }
                    }
                }
            }
            else
            {
                m_reportModel.RemoveFolderRequest(e.Item.Tag as SDBRequest);
            }
        }

        /// <summary>
        /// Both radio handlers store the choice for the folder currently selected in the left list,
        /// and do nothing while loading or when no folder is selected.
        /// </summary>
        private void radioButtonAllRequests_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loading || listViewFolders.SelectedItems.Count == 0)
                return;
            var listViewItem = listViewFolders.SelectedItems[0];
            m_reportModel.SetFolderAllRequests(listViewItem.Tag as SDBRequestFolder, true);
        }

        private void radioButtonSelectedRequests_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loading || listViewFolders.SelectedItems.Count == 0)
                return;
            var listViewItem = listViewFolders.SelectedItems[0];
            m_reportModel.SetFolderAllRequests(listViewItem.Tag as SDBRequestFolder, false);
        }

        /// <summary>
        /// DialogResult comes from the DialogResult property of the OK or Cancel button; closing
        /// the form any other way gives a result other than OK, so the edits are rolled back.
        /// </summary>
        private void FNewUpdateReportModel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult.OK == this.DialogResult)
            {
                // The title is copied from the text box only on OK, before Commit, so it becomes
                // part of the committed changes.
                m_reportModel.Title = textBoxTitle.Text;
                m_reportModel.Commit();
            }
            else
            {
                m_reportModel.Rollback();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls from the form's resources and wires the handlers above. OK and
        /// Cancel are also the form's accept and cancel buttons, so Enter and Escape close the form
        /// with those results.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewUpdateReportModel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewFolders = new System.Windows.Forms.ListView();
            this.columnHeaderFolderTitle = new System.Windows.Forms.ColumnHeader();
            this.labelSelectedFolderTitle = new System.Windows.Forms.Label();
            this.labelSelectedFolder = new System.Windows.Forms.Label();
            this.listViewSelectedRequests = new System.Windows.Forms.ListView();
            this.columnHeaderRequestTitle = new System.Windows.Forms.ColumnHeader();
            this.radioButtonSelectedRequests = new System.Windows.Forms.RadioButton();
            this.radioButtonAllRequests = new System.Windows.Forms.RadioButton();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.listViewFolders);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.labelSelectedFolderTitle);
            this.splitContainer1.Panel2.Controls.Add(this.labelSelectedFolder);
            this.splitContainer1.Panel2.Controls.Add(this.listViewSelectedRequests);
            this.splitContainer1.Panel2.Controls.Add(this.radioButtonSelectedRequests);
            this.splitContainer1.Panel2.Controls.Add(this.radioButtonAllRequests);
            // 
            // listViewFolders
            // 
            resources.ApplyResources(this.listViewFolders, "listViewFolders");
            this.listViewFolders.CheckBoxes = true;
            this.listViewFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFolderTitle});
            this.listViewFolders.FullRowSelect = true;
            this.listViewFolders.MultiSelect = false;
            this.listViewFolders.Name = "listViewFolders";
            this.listViewFolders.UseCompatibleStateImageBehavior = false;
            this.listViewFolders.View = System.Windows.Forms.View.Details;
            this.listViewFolders.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewFolders_ItemChecked);
            this.listViewFolders.SelectedIndexChanged += new System.EventHandler(this.listViewFolders_SelectedIndexChanged);
            // 
            // columnHeaderFolderTitle
            // 
            resources.ApplyResources(this.columnHeaderFolderTitle, "columnHeaderFolderTitle");
            // 
            // labelSelectedFolderTitle
            // 
            resources.ApplyResources(this.labelSelectedFolderTitle, "labelSelectedFolderTitle");
            this.labelSelectedFolderTitle.Name = "labelSelectedFolderTitle";
            // 
            // labelSelectedFolder
            // 
            resources.ApplyResources(this.labelSelectedFolder, "labelSelectedFolder");
            this.labelSelectedFolder.Name = "labelSelectedFolder";
            // 
            // listViewSelectedRequests
            // 
            resources.ApplyResources(this.listViewSelectedRequests, "listViewSelectedRequests");
            this.listViewSelectedRequests.CheckBoxes = true;
            this.listViewSelectedRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRequestTitle});
            this.listViewSelectedRequests.FullRowSelect = true;
            this.listViewSelectedRequests.MultiSelect = false;
            this.listViewSelectedRequests.Name = "listViewSelectedRequests";
            this.listViewSelectedRequests.UseCompatibleStateImageBehavior = false;
            this.listViewSelectedRequests.View = System.Windows.Forms.View.Details;
            this.listViewSelectedRequests.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewSelectedRequests_ItemChecked);
            // 
            // columnHeaderRequestTitle
            // 
            resources.ApplyResources(this.columnHeaderRequestTitle, "columnHeaderRequestTitle");
            // 
            // radioButtonSelectedRequests
            // 
            resources.ApplyResources(this.radioButtonSelectedRequests, "radioButtonSelectedRequests");
            this.radioButtonSelectedRequests.Name = "radioButtonSelectedRequests";
            this.radioButtonSelectedRequests.TabStop = true;
            this.radioButtonSelectedRequests.UseVisualStyleBackColor = true;
            this.radioButtonSelectedRequests.CheckedChanged += new System.EventHandler(this.radioButtonSelectedRequests_CheckedChanged);
            // 
            // radioButtonAllRequests
            // 
            resources.ApplyResources(this.radioButtonAllRequests, "radioButtonAllRequests");
            this.radioButtonAllRequests.Name = "radioButtonAllRequests";
            this.radioButtonAllRequests.TabStop = true;
            this.radioButtonAllRequests.UseVisualStyleBackColor = true;
            this.radioButtonAllRequests.CheckedChanged += new System.EventHandler(this.radioButtonAllRequests_CheckedChanged);
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.textBoxTitle);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Name = "panel1";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Name = "panelButtons";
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
            // 
            // FNewUpdateReportModel
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNewUpdateReportModel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FNewUpdateReportModel_FormClosing);
            this.Load += new System.EventHandler(this.FNewUpdateReportModel_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
