namespace Sytaria.DataEntry
{
    partial class DataEntryPreviewDlg
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataEntryPreviewDlg));
            this.dataGridViewData = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSet = new System.Data.DataSet();
            this.Records = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.textBoxRecordValue = new System.Windows.Forms.TextBox();
            this.Value = new System.Windows.Forms.Label();
            this.labelRecordValue = new System.Windows.Forms.Label();
            this.labelRecord = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Records)).BeginInit();
            this.panelUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewData
            // 
            this.dataGridViewData.AllowUserToAddRows = false;
            this.dataGridViewData.AllowUserToDeleteRows = false;
            this.dataGridViewData.AutoGenerateColumns = false;
            this.dataGridViewData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colType,
            this.colDescription});
            this.dataGridViewData.DataSource = this.dataSet;
            resources.ApplyResources(this.dataGridViewData, "dataGridViewData");
            this.dataGridViewData.Name = "dataGridViewData";
            this.dataGridViewData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewData_CellClick);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "recordName";
            this.colName.Frozen = true;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colType
            // 
            this.colType.DataPropertyName = "recordType";
            this.colType.Frozen = true;
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "recordDescription";
            this.colDescription.Frozen = true;
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.Name = "colDescription";
            this.colDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataSet
            // 
            this.dataSet.DataSetName = "Records";
            this.dataSet.Locale = new System.Globalization.CultureInfo("");
            this.dataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.Records});
            // 
            // Records
            // 
            this.Records.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3});
            this.Records.TableName = "Records";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Name";
            this.dataColumn1.ColumnName = "recordName";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Type";
            this.dataColumn2.ColumnName = "recordType";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Description";
            this.dataColumn3.ColumnName = "recordDescription";
            // 
            // panelUpdate
            // 
            this.panelUpdate.Controls.Add(this.buttonApply);
            this.panelUpdate.Controls.Add(this.textBoxRecordValue);
            this.panelUpdate.Controls.Add(this.Value);
            this.panelUpdate.Controls.Add(this.labelRecordValue);
            this.panelUpdate.Controls.Add(this.labelRecord);
            resources.ApplyResources(this.panelUpdate, "panelUpdate");
            this.panelUpdate.Name = "panelUpdate";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // textBoxRecordValue
            // 
            resources.ApplyResources(this.textBoxRecordValue, "textBoxRecordValue");
            this.textBoxRecordValue.Name = "textBoxRecordValue";
            // 
            // Value
            // 
            resources.ApplyResources(this.Value, "Value");
            this.Value.Name = "Value";
            // 
            // labelRecordValue
            // 
            resources.ApplyResources(this.labelRecordValue, "labelRecordValue");
            this.labelRecordValue.Name = "labelRecordValue";
            // 
            // labelRecord
            // 
            resources.ApplyResources(this.labelRecord, "labelRecord");
            this.labelRecord.Name = "labelRecord";
            // 
            // DataEntryPreviewDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewData);
            this.Controls.Add(this.panelUpdate);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataEntryPreviewDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DataEntryPreviewDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Records)).EndInit();
            this.panelUpdate.ResumeLayout(false);
            this.panelUpdate.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridViewData;
        private System.Data.DataSet dataSet;
        private System.Data.DataTable Records;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.Panel panelUpdate;
        private System.Windows.Forms.Label labelRecordValue;
        private System.Windows.Forms.Label labelRecord;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.TextBox textBoxRecordValue;
        private System.Windows.Forms.Label Value;
    }
}
