namespace Sytaria.Rescut {
    partial class FRescutModelRequestDlg {
        private System.ComponentModel.IContainer components = null;
        //
        //*************************************************************************
        //
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose(disposing);
        }
        //
        //*************************************************************************
        //
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRescutModelRequestDlg));
            this.groupBoxRescutModelRequests = new System.Windows.Forms.GroupBox();
            this.listViewRescutModelRequests = new Sytaria.Rescut.SDBListViewRescutModelRequests();
            this.RescutModelRequestsCH1 = new System.Windows.Forms.ColumnHeader();
            this.RescutModelRequestsCH2 = new System.Windows.Forms.ColumnHeader();
            this.buttonRescutModelRequestDuplicate = new System.Windows.Forms.Button();
            this.buttonRescutModelRequestRun = new System.Windows.Forms.Button();
            this.buttonRescutModelRequestDelete = new System.Windows.Forms.Button();
            this.buttonRescutModelRequestUpdate = new System.Windows.Forms.Button();
            this.buttonRescutModelRequestAdd = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxRescutModelRequests.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRescutModelRequests
            // 
            this.groupBoxRescutModelRequests.Controls.Add(this.listViewRescutModelRequests);
            resources.ApplyResources(this.groupBoxRescutModelRequests, "groupBoxRescutModelRequests");
            this.groupBoxRescutModelRequests.Name = "groupBoxRescutModelRequests";
            this.groupBoxRescutModelRequests.TabStop = false;
            // 
            // listViewRescutModelRequests
            // 
            this.listViewRescutModelRequests.AllowReplace = true;
            this.listViewRescutModelRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.RescutModelRequestsCH1,
            this.RescutModelRequestsCH2});
            this.listViewRescutModelRequests.DeleteTagEvent = null;
            this.listViewRescutModelRequests.Find = null;
            this.listViewRescutModelRequests.FullRowSelect = true;
            resources.ApplyResources(this.listViewRescutModelRequests, "listViewRescutModelRequests");
            this.listViewRescutModelRequests.MeasureItem = null;
            this.listViewRescutModelRequests.Name = "listViewRescutModelRequests";
            this.listViewRescutModelRequests.NewTagEvent = null;
            this.listViewRescutModelRequests.selectedColumn = 0;
            this.listViewRescutModelRequests.UseCompatibleStateImageBehavior = false;
            this.listViewRescutModelRequests.View = System.Windows.Forms.View.Details;
            this.listViewRescutModelRequests.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewRescutModelRequests_MouseDoubleClick);
            // 
            // RescutModelRequestsCH1
            // 
            resources.ApplyResources(this.RescutModelRequestsCH1, "RescutModelRequestsCH1");
            // 
            // RescutModelRequestsCH2
            // 
            resources.ApplyResources(this.RescutModelRequestsCH2, "RescutModelRequestsCH2");
            // 
            // buttonRescutModelRequestDuplicate
            // 
            resources.ApplyResources(this.buttonRescutModelRequestDuplicate, "buttonRescutModelRequestDuplicate");
            this.buttonRescutModelRequestDuplicate.Name = "buttonRescutModelRequestDuplicate";
            this.buttonRescutModelRequestDuplicate.Click += new System.EventHandler(this.buttonRescutModelRequestDuplicate_Click);
            // 
            // buttonRescutModelRequestRun
            // 
            resources.ApplyResources(this.buttonRescutModelRequestRun, "buttonRescutModelRequestRun");
            this.buttonRescutModelRequestRun.Name = "buttonRescutModelRequestRun";
            this.buttonRescutModelRequestRun.Click += new System.EventHandler(this.buttonRescutModelRequestRun_Click);
            // 
            // buttonRescutModelRequestDelete
            // 
            resources.ApplyResources(this.buttonRescutModelRequestDelete, "buttonRescutModelRequestDelete");
            this.buttonRescutModelRequestDelete.Name = "buttonRescutModelRequestDelete";
            this.buttonRescutModelRequestDelete.Click += new System.EventHandler(this.buttonRescutModelRequestDelete_Click);
            // 
            // buttonRescutModelRequestUpdate
            // 
            resources.ApplyResources(this.buttonRescutModelRequestUpdate, "buttonRescutModelRequestUpdate");
            this.buttonRescutModelRequestUpdate.Name = "buttonRescutModelRequestUpdate";
            this.buttonRescutModelRequestUpdate.Click += new System.EventHandler(this.buttonRescutModelRequestUpdate_Click);
            // 
            // buttonRescutModelRequestAdd
            // 
            resources.ApplyResources(this.buttonRescutModelRequestAdd, "buttonRescutModelRequestAdd");
            this.buttonRescutModelRequestAdd.Name = "buttonRescutModelRequestAdd";
            this.buttonRescutModelRequestAdd.Click += new System.EventHandler(this.buttonRescutModelRequestAdd_Click);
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
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // openFileDialogStudyPreview
            // 
            this.openFileDialogStudyPreview.FileName = "openFileDialog1";
            // 
            // FRescutModelRequestDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonRescutModelRequestDuplicate);
            this.Controls.Add(this.buttonRescutModelRequestRun);
            this.Controls.Add(this.buttonRescutModelRequestDelete);
            this.Controls.Add(this.buttonRescutModelRequestUpdate);
            this.Controls.Add(this.buttonRescutModelRequestAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxRescutModelRequests);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRescutModelRequestDlg";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FRescutRequestDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FRescutRequestDlg_FormClosing);
            this.groupBoxRescutModelRequests.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private System.Windows.Forms.GroupBox groupBoxRescutModelRequests;
        private SDBListViewRescutModelRequests listViewRescutModelRequests;
        private System.Windows.Forms.ColumnHeader RescutModelRequestsCH1;
        private System.Windows.Forms.ColumnHeader RescutModelRequestsCH2;
        private System.Windows.Forms.Button buttonRescutModelRequestDuplicate;
        private System.Windows.Forms.Button buttonRescutModelRequestRun;
        private System.Windows.Forms.Button buttonRescutModelRequestDelete;
        private System.Windows.Forms.Button buttonRescutModelRequestUpdate;
        private System.Windows.Forms.Button buttonRescutModelRequestAdd;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
    }
}
