namespace Sytaria.Rescut {
    partial class FNewUpdateRescutModelSimulationRequestDlgImpl {
        private System.ComponentModel.IContainer components = null ;
        //
        //*************************************************************************
        //
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //
        //*************************************************************************
        //
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewUpdateRescutModelSimulationRequestDlgImpl));
            this.sdbListViewTargets = new Sytaria.Rescut.SDBListViewRescutSimulationTargets();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // textBoxSourceModel
            // 
            this.textBoxSourceModel.TextChanged += new System.EventHandler(this.textBoxSourceModel_TextChanged);
            // 
            // sdbListViewTargets
            // 
            this.sdbListViewTargets.AllowReplace = true;
            this.sdbListViewTargets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.sdbListViewTargets.DeleteTagEvent = null;
            this.sdbListViewTargets.Find = null;
            this.sdbListViewTargets.FullRowSelect = true;
            resources.ApplyResources(this.sdbListViewTargets, "sdbListViewTargets");
            this.sdbListViewTargets.MeasureItem = null;
            this.sdbListViewTargets.Name = "sdbListViewTargets";
            this.sdbListViewTargets.NewTagEvent = null;
            this.sdbListViewTargets.selectedColumn = 0;
            this.sdbListViewTargets.UseCompatibleStateImageBehavior = false;
            this.sdbListViewTargets.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // FNewUpdateRescutModelSimulationRequestDlgImpl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.sdbListViewTargets);
            this.Name = "FNewUpdateRescutModelSimulationRequestDlgImpl";
            this.Controls.SetChildIndex(this.textBoxTitle, 0);
            this.Controls.SetChildIndex(this.labelTitle, 0);
            this.Controls.SetChildIndex(this.buttonOK, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonRun, 0);
            this.Controls.SetChildIndex(this.textBoxSourceModel, 0);
            this.Controls.SetChildIndex(this.labelSource, 0);
            this.Controls.SetChildIndex(this.labelID, 0);
            this.Controls.SetChildIndex(this.comboBoxID, 0);
            this.Controls.SetChildIndex(this.buttonOpenFileDialog, 0);
            this.Controls.SetChildIndex(this.sdbListViewTargets, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private SDBListViewRescutSimulationTargets sdbListViewTargets;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
    }
}
