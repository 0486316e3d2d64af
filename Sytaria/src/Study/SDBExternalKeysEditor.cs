/*
 * Wraps one list view that shows keys in From, To and Variable columns and hands its work to it:
 * taking the study, reloading, adding a variable, resetting through a context menu and marking the
 * row that holds an error's object. The study is kept in this control as well, only so the Study
 * getter can hand it back.
 */
using Sytaria.Misc;

namespace Sytaria.Study;

/// <summary>
/// Hosts the From/To/Variable key list; the study reaches the list only through SetStudy.
/// </summary>
public class SDBExternalKeysEditor : System.Windows.Forms.UserControl
{
    private SDBStudy m_study;

    private SDBListViewExternalKeys listViewExternalKeys;

    private System.Windows.Forms.ColumnHeader ExternalKeysCH2;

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

    public SDBListViewExternalKeys ExternalKeysList
    {
        get
        {
            return this.listViewExternalKeys;
        }
    }

    public SDBExternalKeysEditor()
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
    /// Layout stays suspended while the list, its three columns and the Reset menu are set up, and
    /// is resumed without an immediate pass; the list holds no study until SetStudy runs.
    /// </summary>
    private void InitializeComponent()
    {
        this.listViewExternalKeys = new SDBListViewExternalKeys();
        this.ExternalKeysCH2 = new System.Windows.Forms.ColumnHeader();
        this.ExternalKeysCH3 = new System.Windows.Forms.ColumnHeader();
        this.ExternalKeysCH4 = new System.Windows.Forms.ColumnHeader();
        this.contextMenuExternalKeys = new System.Windows.Forms.ContextMenu();
        this.menuItemReset = new System.Windows.Forms.MenuItem();
        this.SuspendLayout();
        this.listViewExternalKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3] { this.ExternalKeysCH2, this.ExternalKeysCH3, this.ExternalKeysCH4 });
        this.listViewExternalKeys.ContextMenu = this.contextMenuExternalKeys;
        this.listViewExternalKeys.DeleteTagEvent = null;
        this.listViewExternalKeys.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewExternalKeys.Find = null;
        this.listViewExternalKeys.FullRowSelect = true;
        this.listViewExternalKeys.HideSelection = false;
        this.listViewExternalKeys.Location = new System.Drawing.Point(0, 0);
        this.listViewExternalKeys.MeasureItem = null;
        this.listViewExternalKeys.MultiSelect = false;
        this.listViewExternalKeys.Name = "listViewExternalKeys";
        this.listViewExternalKeys.NewTagEvent = null;
        this.listViewExternalKeys.selectedColumn = 0;
        this.listViewExternalKeys.Size = new System.Drawing.Size(384, 104);
        this.listViewExternalKeys.Study = null;
        this.listViewExternalKeys.TabIndex = 1;
        this.listViewExternalKeys.View = System.Windows.Forms.View.Details;
        this.ExternalKeysCH2.Text = "From";
        this.ExternalKeysCH2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.ExternalKeysCH2.Width = 100;
        this.ExternalKeysCH3.Text = "To";
        this.ExternalKeysCH3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.ExternalKeysCH3.Width = 100;
        this.ExternalKeysCH4.Text = "Variable";
        this.ExternalKeysCH4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.ExternalKeysCH4.Width = 180;
        this.contextMenuExternalKeys.MenuItems.AddRange(new System.Windows.Forms.MenuItem[1] { this.menuItemReset });
        this.menuItemReset.Index = 0;
        this.menuItemReset.Text = "Reset";
        this.menuItemReset.Click += new System.EventHandler(this.menuItemReset_Click);
        this.Controls.Add(this.listViewExternalKeys);
        this.Name = "SDBExternalKeysEditor";
        this.Size = new System.Drawing.Size(384, 104);
        this.ResumeLayout(false);
    }

    public void Locate(SDBListView.SDBErrorMarker marker, SDBError error)
    {
        // Cleared first so a row left selected earlier is not taken for the marked one.
        this.listViewExternalKeys.SelectedItems.Clear();
        int row = this.listViewExternalKeys.FindObject(error.on);
        // When the error's object is not in the list, nothing is scrolled or marked.
        if (row >= 0)
        {
            this.listViewExternalKeys.EnsureVisible(row);
            marker.Set(this.listViewExternalKeys, row);
        }
    }

    public void Reload()
    {
        this.listViewExternalKeys.Reload();
    }

    public void SetStudy(SDBStudy value)
    {
        this.m_study = value;
        this.listViewExternalKeys.Study = value;
    }

    public void AddVariable(object o)
    {
        this.listViewExternalKeys.AddVariable(o);
    }

    /// <summary>
    /// Hooked to the Reset item of the list's context menu in InitializeComponent, so what gets
    /// reset is decided by the list's own Reset.
    /// </summary>
    private void menuItemReset_Click(object sender, System.EventArgs e)
    {
        this.ExternalKeysList.Reset();
    }
}
