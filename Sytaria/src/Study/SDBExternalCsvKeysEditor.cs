/*
 * Wraps a single list view that shows keys in Field and Variable columns and hands its work to it:
 * setting the study, reloading, adding a variable, resetting from the context menu and marking the
 * row of an error's object. The study is also kept here only so the Study getter can return it.
 */
using Sytaria.Misc;

namespace Sytaria.Study;

/// <summary>
/// Hosts the field-to-variable key list; the study reaches the list only through SetStudy.
/// </summary>
public class SDBExternalCsvKeysEditor : System.Windows.Forms.UserControl
{
    private SDBStudy m_study;

    /// <summary>
    /// Created in InitializeComponent and docked to fill the control, so the 384 by 104 size given
    /// there is just the starting size.
    /// </summary>
    private SDBListViewExternalCsvKeys listViewExternalCsvKeys;

    private System.Windows.Forms.ColumnHeader ExternalKeysCH3;

    private System.Windows.Forms.ColumnHeader ExternalKeysCH4;

    private System.ComponentModel.Container components = null;

    private System.Windows.Forms.ContextMenu contextMenuExternalKeys;

    private System.Windows.Forms.MenuItem menuItemReset;

    public SDBStudy Study
    {
        get
        {
            return this.m_study;
        }
        // Goes through SetStudy so the editor and its list always hold the same study.
        set
        {
            this.SetStudy(value);
        }
    }

    public SDBListViewExternalCsvKeys ExternalKeysList
    {
        get
        {
            return this.listViewExternalCsvKeys;
        }
    }

    public SDBExternalCsvKeysEditor()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while the list, its two columns and the Reset menu are built, then
    /// resumed without forcing a pass; the list starts with no study until SetStudy is called.
    /// </summary>
    private void InitializeComponent()
    {
        this.listViewExternalCsvKeys = new SDBListViewExternalCsvKeys();
        this.ExternalKeysCH3 = new System.Windows.Forms.ColumnHeader();
        this.ExternalKeysCH4 = new System.Windows.Forms.ColumnHeader();
        this.contextMenuExternalKeys = new System.Windows.Forms.ContextMenu();
        this.menuItemReset = new System.Windows.Forms.MenuItem();
        this.SuspendLayout();
        this.listViewExternalCsvKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2] { this.ExternalKeysCH3, this.ExternalKeysCH4 });
        this.listViewExternalCsvKeys.ContextMenu = this.contextMenuExternalKeys;
        this.listViewExternalCsvKeys.DeleteTagEvent = null;
        this.listViewExternalCsvKeys.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewExternalCsvKeys.Find = null;
        this.listViewExternalCsvKeys.FullRowSelect = true;
        this.listViewExternalCsvKeys.HideSelection = false;
        this.listViewExternalCsvKeys.Location = new System.Drawing.Point(0, 0);
        this.listViewExternalCsvKeys.MeasureItem = null;
        this.listViewExternalCsvKeys.MultiSelect = false;
        this.listViewExternalCsvKeys.Name = "listViewExternalCsvKeys";
        this.listViewExternalCsvKeys.NewTagEvent = null;
        this.listViewExternalCsvKeys.selectedColumn = 0;
        this.listViewExternalCsvKeys.Size = new System.Drawing.Size(384, 104);
        this.listViewExternalCsvKeys.Study = null;
        this.listViewExternalCsvKeys.TabIndex = 1;
        this.listViewExternalCsvKeys.View = System.Windows.Forms.View.Details;
        this.ExternalKeysCH3.Text = "Field";
        this.ExternalKeysCH3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.ExternalKeysCH3.Width = 100;
        this.ExternalKeysCH4.Text = "Variable";
        this.ExternalKeysCH4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.ExternalKeysCH4.Width = 180;
        this.contextMenuExternalKeys.MenuItems.AddRange(new System.Windows.Forms.MenuItem[1] { this.menuItemReset });
        this.menuItemReset.Index = 0;
        this.menuItemReset.Text = "Reset";
        this.menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
        this.Controls.Add(this.listViewExternalCsvKeys);
        this.Name = "SDBExternalCsvKeysEditor";
        this.Size = new System.Drawing.Size(384, 104);
        this.ResumeLayout(false);
    }

    public void Locate(SDBListView.SDBErrorMarker marker, SDBError error)
    {
        // Cleared first so a row left selected earlier is not taken for the marked one.
        this.listViewExternalCsvKeys.SelectedItems.Clear();
        int row = this.listViewExternalCsvKeys.FindObject(error.on);
        // When the error's object is not in the list, nothing is scrolled or marked.
        if (row >= 0)
        {
            this.listViewExternalCsvKeys.EnsureVisible(row);
            marker.Set(this.listViewExternalCsvKeys, row);
        }
    }

    public void Reload()
    {
        this.listViewExternalCsvKeys.Reload();
    }

    public void SetStudy(SDBStudy value)
    {
        this.m_study = value;
        this.listViewExternalCsvKeys.Study = value;
    }

    public void AddVariable(object o)
    {
        this.listViewExternalCsvKeys.AddVariable(o);
    }

    private void menuItemReset_Click(object sender, System.EventArgs e)
    {
        this.ExternalKeysList.Reset();
    }
}
