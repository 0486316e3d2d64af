namespace Sytaria.Rescut {
    partial class FNewUpdateRescutModelUsingRequestDlgImpl {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewUpdateRescutModelUsingRequestDlgImpl));
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelSource = new System.Windows.Forms.Label();
            this.textBoxSourceModel = new System.Windows.Forms.TextBox();
            this.labelID = new System.Windows.Forms.Label();
            this.comboBoxID = new System.Windows.Forms.ComboBox();
            this.buttonOpenFileDialog = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // buttonRun
            // 
            resources.ApplyResources(this.buttonRun, "buttonRun");
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelSource
            // 
            resources.ApplyResources(this.labelSource, "labelSource");
            this.labelSource.Name = "labelSource";
            // 
            // textBoxSourceModel
            // 
            resources.ApplyResources(this.textBoxSourceModel, "textBoxSourceModel");
            this.textBoxSourceModel.Name = "textBoxSourceModel";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.Name = "labelID";
            // 
            // comboBoxID
            // 
            this.comboBoxID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxID, "comboBoxID");
            this.comboBoxID.Name = "comboBoxID";
            // 
            // buttonOpenFileDialog
            // 
            resources.ApplyResources(this.buttonOpenFileDialog, "buttonOpenFileDialog");
            this.buttonOpenFileDialog.Name = "buttonOpenFileDialog";
            this.buttonOpenFileDialog.UseVisualStyleBackColor = true;
            this.buttonOpenFileDialog.Click += new System.EventHandler(this.buttonOpenFileDialog_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // openFileDialogStudyPreview
            // 
            this.openFileDialogStudyPreview.FileName = "openFileDialog1";
            // 
            // FNewUpdateRescutModelUsingRequestDlgImpl
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOpenFileDialog);
            this.Controls.Add(this.comboBoxID);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.textBoxSourceModel);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;           
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNewUpdateRescutModelUsingRequestDlgImpl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FNewUpdateRescutModelUsingRequestDlgImpl_FormClosing);
            this.Load += new System.EventHandler(this.FNewUpdateRescutModelUsingRequestDlgImpl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected System.Windows.Forms.Label labelTitle;
        protected System.Windows.Forms.TextBox textBoxTitle;
        protected System.Windows.Forms.Button buttonRun;
        protected System.Windows.Forms.Button buttonCancel;
        protected System.Windows.Forms.Button buttonOK;
        protected System.Windows.Forms.Label labelSource;
        protected System.Windows.Forms.TextBox textBoxSourceModel;
        protected System.Windows.Forms.Label labelID;
        protected System.Windows.Forms.ComboBox comboBoxID;
        protected System.Windows.Forms.Button buttonOpenFileDialog;
        protected System.Windows.Forms.OpenFileDialog openFileDialog ;
        protected System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
    }
}
