/*
 * Modal picker that lists the study's import links and hands the chosen one back through Link. On
 * Load, each link becomes a row holding its name, its file and its key variables joined by spaces,
 * and the link itself is stored in the row's Tag. The first row is preselected, or OK is disabled
 * when there are no links. OK copies the selected row's Tag into m_link; with no selection it
 * keeps the dialog open, and Cancel leaves Link null.
 */
namespace Sytaria.Study;

public class FExternalTablesList : System.Windows.Forms.Form
{
    private SDBStudy m_study;

    private SDBImportLink m_link;

    private System.Windows.Forms.ListView listViewExternalTables;

    private System.Windows.Forms.Button buttonOK;

    private System.Windows.Forms.Button buttonCancel;

    private System.Windows.Forms.ColumnHeader ExternalTablesCH1;

    private System.Windows.Forms.ColumnHeader ExternalTablesCH2;

    private System.Windows.Forms.ColumnHeader ExternalTablesCH3;

    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Null until OK is pressed with a row selected.
    /// </summary>
    public SDBImportLink Link
    {
        get
        {
            return this.m_link;
        }
    }
    public FExternalTablesList(SDBStudy study)
    {
        this.InitializeComponent();
        this.m_study = study;
        this.m_link = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.listViewExternalTables = new System.Windows.Forms.ListView();
        this.ExternalTablesCH1 = new System.Windows.Forms.ColumnHeader();
        this.ExternalTablesCH2 = new System.Windows.Forms.ColumnHeader();
        this.ExternalTablesCH3 = new System.Windows.Forms.ColumnHeader();
        this.SuspendLayout();
        this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOK.Location = new System.Drawing.Point(496, 200);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.TabIndex = 0;
        this.buttonOK.Text = "OK";
        this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(576, 200);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.TabIndex = 1;
        this.buttonCancel.Text = "Cancel";
        this.listViewExternalTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3] { this.ExternalTablesCH1, this.ExternalTablesCH2, this.ExternalTablesCH3 });
        this.listViewExternalTables.FullRowSelect = true;
        this.listViewExternalTables.HideSelection = false;
        this.listViewExternalTables.Location = new System.Drawing.Point(8, 8);
        this.listViewExternalTables.MultiSelect = false;
        this.listViewExternalTables.Name = "listViewExternalTables";
        this.listViewExternalTables.Size = new System.Drawing.Size(640, 184);
        this.listViewExternalTables.TabIndex = 2;
        this.listViewExternalTables.View = System.Windows.Forms.View.Details;
        this.ExternalTablesCH1.Text = "Link";
        this.ExternalTablesCH2.Text = "To";
        this.ExternalTablesCH2.Width = 156;
        this.ExternalTablesCH3.Text = "Keys";
        this.ExternalTablesCH3.Width = 406;
        this.AcceptButton = this.buttonOK;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(656, 230);
        this.Controls.Add(this.listViewExternalTables);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FExternalTablesList";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "External Tables";
        this.Load += new System.EventHandler(this.FExternalTablesList_Load);
        this.ResumeLayout(false);
    }

    private void FExternalTablesList_Load(object sender, System.EventArgs e)
    {
        char[] trimChars = " ".ToCharArray();
        foreach (SDBImportLink link in this.m_study.ImportLinks)
        {
            System.Windows.Forms.ListViewItem listViewItem = this.listViewExternalTables.Items.Add(link.Name);
            listViewItem.SubItems.Add(link.File);
            string text = "";
            // Each variable gets a leading space, and the first space is trimmed below, so keys id
            // and wave give " id wave", shown as "id wave".
            foreach (SDBExternalKey key in link.ExternalKeys)
            {
                text = text + " " + key.Variable;
            }
            listViewItem.SubItems.Add(text.TrimStart(trimChars));
            listViewItem.Tag = link;
        }
        if (this.listViewExternalTables.Items.Count == 0)
        {
            this.buttonOK.Enabled = false;
        }
        else
        {
            this.listViewExternalTables.Items[0].Selected = true;
        }
    }

    private void buttonOK_Click(object sender, System.EventArgs e)
    {
        if (this.listViewExternalTables.SelectedItems.Count > 0)
        {
            this.m_link = this.listViewExternalTables.SelectedItems[0].Tag as SDBImportLink;
        }
        else
        {
            // Replaces the OK result that the button's own DialogResult would apply, so the form
            // does not close.
            this.DialogResult = System.Windows.Forms.DialogResult.None;
        }
    }
}
