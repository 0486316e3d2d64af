/*
 * Runs a modal dialog that edits one table's settings on three tabs: page titles from the table's
 * hHeader, page titles from its vHeader, and index styles whose font, alignment and indent are
 * changed through a context menu. Load fills the three lists from m_table and then opens a
 * transaction on each title entry and on the style list. OK commits those transactions and Cancel
 * rolls them back. Closing sends any other way of closing down the cancel path. Refresh rebuilds
 * both title lists and opens transactions on the new entries. All handlers share m_table, and
 * m_closedByButton records whether OK or Cancel already ran.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Sytaria.Utils;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
  /// <summary>
  /// Dialog over one table's settings: edits to page titles and index styles stay pending while it
  /// is open, are committed by OK and rolled back by Cancel.
  /// </summary>
  public class FTableIndexDlg : System.Windows.Forms.Form
  {
    /// <summary>
    /// Holds three pages in the order horizontal titles, vertical titles, styles;
    /// tabControl_SelectedIndexChanged relies on that order.
    /// </summary>
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPageVerticalPages;
    private System.Windows.Forms.TabPage tabPageHorizontalPages;

    /// <summary>
    /// Sits on the horizontal-pages tab and shows the titles of m_table.hHeader.
    /// </summary>
    private SDBListViewLogicalPageTitles listViewStubPages;
    /// <summary>
    /// Sits on the vertical-pages tab and shows the titles of m_table.vHeader.
    /// </summary>
    private SDBListViewLogicalPageTitles listViewBannerPages;
    private System.Windows.Forms.ColumnHeader StubPagesCH1;
    private System.Windows.Forms.ColumnHeader StubPagesCH2;
    private System.Windows.Forms.ColumnHeader bannerPagesCH1;
    private System.Windows.Forms.ColumnHeader bannerPagesCH2;

    /// <summary>
    /// OK and Cancel are given a DialogResult in InitializeComponent, so they close the dialog;
    /// Refresh has none, so the dialog stays open.
    /// </summary>
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonRefresh;

    private System.ComponentModel.Container components = null;

    /// <summary>
    /// The table may be null; Load and Refresh then leave the lists empty.
    /// </summary>
    public FTableIndexDlg(SDBTableSettingsData table)
    {
      // Builds the controls and wires every handler except Closing, including the Load handler
      // that reads m_table.
      InitializeComponent();

      // Stored before the form is shown, so the Load handler can read it.
      m_table = table;
      // Closing is the one handler attached outside InitializeComponent.
      this.Closing += new System.ComponentModel.CancelEventHandler(this.FTableIndexDlg_Closing);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

        #region Windows Forms Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
        {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FTableIndexDlg));
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageHorizontalPages = new System.Windows.Forms.TabPage();
      this.listViewStubPages = new SDBListViewLogicalPageTitles();
      this.StubPagesCH1 = new System.Windows.Forms.ColumnHeader();
      this.StubPagesCH2 = new System.Windows.Forms.ColumnHeader();
      this.tabPageVerticalPages = new System.Windows.Forms.TabPage();
      this.listViewBannerPages = new SDBListViewLogicalPageTitles();
      this.bannerPagesCH1 = new System.Windows.Forms.ColumnHeader();
      this.bannerPagesCH2 = new System.Windows.Forms.ColumnHeader();
      this.tabPageStyles = new System.Windows.Forms.TabPage();
      this.listViewStyles = new SDBListViewIndexStyles();
      this.StylesCH1 = new System.Windows.Forms.ColumnHeader();
      this.contextMenuStyles = new System.Windows.Forms.ContextMenu();
      this.menuItemStylesFont = new System.Windows.Forms.MenuItem();
      this.menuItemStylesAlign = new System.Windows.Forms.MenuItem();
      this.menuItemStylesAlignLeft = new System.Windows.Forms.MenuItem();
      this.menuItemStylesAlignCenter = new System.Windows.Forms.MenuItem();
      this.menuItemStylesAlignRight = new System.Windows.Forms.MenuItem();
      this.menuItemStylesIndent = new System.Windows.Forms.MenuItem();
      this.menuItemStylesIndentLeft = new System.Windows.Forms.MenuItem();
      this.menuItemStylesIndentRight = new System.Windows.Forms.MenuItem();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonRefresh = new System.Windows.Forms.Button();
      this.fontDialog = new System.Windows.Forms.FontDialog();
      this.colorDialog = new System.Windows.Forms.ColorDialog();
      this.tabControl.SuspendLayout();
      this.tabPageHorizontalPages.SuspendLayout();
      this.tabPageVerticalPages.SuspendLayout();
      this.tabPageStyles.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
      this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
      this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
      this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
      this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
      this.tabControl.Controls.Add(this.tabPageHorizontalPages);
      this.tabControl.Controls.Add(this.tabPageVerticalPages);
      this.tabControl.Controls.Add(this.tabPageStyles);
      this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
      this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
      this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
      this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
      this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
      this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
      this.tabControl.Name = "tabControl";
      this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
      this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
      this.tabControl.SelectedIndex = 0;
      this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
      this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
      this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
      this.tabControl.Text = resources.GetString("tabControl.Text");
      this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
      // 
      // tabPageHorizontalPages
      // 
      this.tabPageHorizontalPages.AccessibleDescription = resources.GetString("tabPageHorizontalPages.AccessibleDescription");
      this.tabPageHorizontalPages.AccessibleName = resources.GetString("tabPageHorizontalPages.AccessibleName");
      this.tabPageHorizontalPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageHorizontalPages.Anchor")));
      this.tabPageHorizontalPages.AutoScroll = ((bool)(resources.GetObject("tabPageHorizontalPages.AutoScroll")));
      this.tabPageHorizontalPages.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageHorizontalPages.AutoScrollMargin")));
      this.tabPageHorizontalPages.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageHorizontalPages.AutoScrollMinSize")));
      this.tabPageHorizontalPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageHorizontalPages.BackgroundImage")));
      this.tabPageHorizontalPages.Controls.Add(this.listViewStubPages);
      this.tabPageHorizontalPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageHorizontalPages.Dock")));
      this.tabPageHorizontalPages.Enabled = ((bool)(resources.GetObject("tabPageHorizontalPages.Enabled")));
      this.tabPageHorizontalPages.Font = ((System.Drawing.Font)(resources.GetObject("tabPageHorizontalPages.Font")));
      this.tabPageHorizontalPages.ImageIndex = ((int)(resources.GetObject("tabPageHorizontalPages.ImageIndex")));
      this.tabPageHorizontalPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageHorizontalPages.ImeMode")));
      this.tabPageHorizontalPages.Location = ((System.Drawing.Point)(resources.GetObject("tabPageHorizontalPages.Location")));
      this.tabPageHorizontalPages.Name = "tabPageHorizontalPages";
      this.tabPageHorizontalPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageHorizontalPages.RightToLeft")));
      this.tabPageHorizontalPages.Size = ((System.Drawing.Size)(resources.GetObject("tabPageHorizontalPages.Size")));
      this.tabPageHorizontalPages.TabIndex = ((int)(resources.GetObject("tabPageHorizontalPages.TabIndex")));
      this.tabPageHorizontalPages.Text = resources.GetString("tabPageHorizontalPages.Text");
      this.tabPageHorizontalPages.ToolTipText = resources.GetString("tabPageHorizontalPages.ToolTipText");
      this.tabPageHorizontalPages.Visible = ((bool)(resources.GetObject("tabPageHorizontalPages.Visible")));
      // 
      // listViewStubPages
      // 
      this.listViewStubPages.AccessibleDescription = resources.GetString("listViewStubPages.AccessibleDescription");
      this.listViewStubPages.AccessibleName = resources.GetString("listViewStubPages.AccessibleName");
      this.listViewStubPages.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewStubPages.Alignment")));
      this.listViewStubPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewStubPages.Anchor")));
      this.listViewStubPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewStubPages.BackgroundImage")));
      this.listViewStubPages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this.StubPagesCH1,
                                                                                         this.StubPagesCH2});
      this.listViewStubPages.DeleteTagEvent = null;
      this.listViewStubPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewStubPages.Dock")));
      this.listViewStubPages.Enabled = ((bool)(resources.GetObject("listViewStubPages.Enabled")));
      this.listViewStubPages.Find = null;
      this.listViewStubPages.Font = ((System.Drawing.Font)(resources.GetObject("listViewStubPages.Font")));
      this.listViewStubPages.FullRowSelect = true;
      this.listViewStubPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewStubPages.ImeMode")));
      this.listViewStubPages.LabelWrap = ((bool)(resources.GetObject("listViewStubPages.LabelWrap")));
      this.listViewStubPages.Location = ((System.Drawing.Point)(resources.GetObject("listViewStubPages.Location")));
      this.listViewStubPages.MeasureItem = null;
      this.listViewStubPages.Name = "listViewStubPages";
      this.listViewStubPages.NewTagEvent = null;
      this.listViewStubPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewStubPages.RightToLeft")));
      this.listViewStubPages.selectedColumn = 0;
      this.listViewStubPages.Size = ((System.Drawing.Size)(resources.GetObject("listViewStubPages.Size")));
      this.listViewStubPages.TabIndex = ((int)(resources.GetObject("listViewStubPages.TabIndex")));
      this.listViewStubPages.Text = resources.GetString("listViewStubPages.Text");
      this.listViewStubPages.View = System.Windows.Forms.View.Details;
      this.listViewStubPages.Visible = ((bool)(resources.GetObject("listViewStubPages.Visible")));
      // 
      // StubPagesCH1
      // 
      this.StubPagesCH1.Text = resources.GetString("StubPagesCH1.Text");
      this.StubPagesCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StubPagesCH1.TextAlign")));
      this.StubPagesCH1.Width = ((int)(resources.GetObject("StubPagesCH1.Width")));
      // 
      // StubPagesCH2
      // 
      this.StubPagesCH2.Text = resources.GetString("StubPagesCH2.Text");
      this.StubPagesCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StubPagesCH2.TextAlign")));
      this.StubPagesCH2.Width = ((int)(resources.GetObject("StubPagesCH2.Width")));
      // 
      // tabPageVerticalPages
      // 
      this.tabPageVerticalPages.AccessibleDescription = resources.GetString("tabPageVerticalPages.AccessibleDescription");
      this.tabPageVerticalPages.AccessibleName = resources.GetString("tabPageVerticalPages.AccessibleName");
      this.tabPageVerticalPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageVerticalPages.Anchor")));
      this.tabPageVerticalPages.AutoScroll = ((bool)(resources.GetObject("tabPageVerticalPages.AutoScroll")));
      this.tabPageVerticalPages.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageVerticalPages.AutoScrollMargin")));
      this.tabPageVerticalPages.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageVerticalPages.AutoScrollMinSize")));
      this.tabPageVerticalPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageVerticalPages.BackgroundImage")));
      this.tabPageVerticalPages.Controls.Add(this.listViewBannerPages);
      this.tabPageVerticalPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageVerticalPages.Dock")));
      this.tabPageVerticalPages.Enabled = ((bool)(resources.GetObject("tabPageVerticalPages.Enabled")));
      this.tabPageVerticalPages.Font = ((System.Drawing.Font)(resources.GetObject("tabPageVerticalPages.Font")));
      this.tabPageVerticalPages.ImageIndex = ((int)(resources.GetObject("tabPageVerticalPages.ImageIndex")));
      this.tabPageVerticalPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageVerticalPages.ImeMode")));
      this.tabPageVerticalPages.Location = ((System.Drawing.Point)(resources.GetObject("tabPageVerticalPages.Location")));
      this.tabPageVerticalPages.Name = "tabPageVerticalPages";
      this.tabPageVerticalPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageVerticalPages.RightToLeft")));
      this.tabPageVerticalPages.Size = ((System.Drawing.Size)(resources.GetObject("tabPageVerticalPages.Size")));
      this.tabPageVerticalPages.TabIndex = ((int)(resources.GetObject("tabPageVerticalPages.TabIndex")));
      this.tabPageVerticalPages.Text = resources.GetString("tabPageVerticalPages.Text");
      this.tabPageVerticalPages.ToolTipText = resources.GetString("tabPageVerticalPages.ToolTipText");
      this.tabPageVerticalPages.Visible = ((bool)(resources.GetObject("tabPageVerticalPages.Visible")));
      // 
      // listViewBannerPages
      // 
      this.listViewBannerPages.AccessibleDescription = resources.GetString("listViewBannerPages.AccessibleDescription");
      this.listViewBannerPages.AccessibleName = resources.GetString("listViewBannerPages.AccessibleName");
      this.listViewBannerPages.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewBannerPages.Alignment")));
      this.listViewBannerPages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewBannerPages.Anchor")));
      this.listViewBannerPages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewBannerPages.BackgroundImage")));
      this.listViewBannerPages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                          this.bannerPagesCH1,
                                                                                          this.bannerPagesCH2});
      this.listViewBannerPages.DeleteTagEvent = null;
      this.listViewBannerPages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewBannerPages.Dock")));
      this.listViewBannerPages.Enabled = ((bool)(resources.GetObject("listViewBannerPages.Enabled")));
      this.listViewBannerPages.Find = null;
      this.listViewBannerPages.Font = ((System.Drawing.Font)(resources.GetObject("listViewBannerPages.Font")));
      this.listViewBannerPages.FullRowSelect = true;
      this.listViewBannerPages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewBannerPages.ImeMode")));
      this.listViewBannerPages.LabelWrap = ((bool)(resources.GetObject("listViewBannerPages.LabelWrap")));
      this.listViewBannerPages.Location = ((System.Drawing.Point)(resources.GetObject("listViewBannerPages.Location")));
      this.listViewBannerPages.MeasureItem = null;
      this.listViewBannerPages.Name = "listViewBannerPages";
      this.listViewBannerPages.NewTagEvent = null;
      this.listViewBannerPages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewBannerPages.RightToLeft")));
      this.listViewBannerPages.selectedColumn = 0;
      this.listViewBannerPages.Size = ((System.Drawing.Size)(resources.GetObject("listViewBannerPages.Size")));
      this.listViewBannerPages.TabIndex = ((int)(resources.GetObject("listViewBannerPages.TabIndex")));
      this.listViewBannerPages.Text = resources.GetString("listViewBannerPages.Text");
      this.listViewBannerPages.View = System.Windows.Forms.View.Details;
      this.listViewBannerPages.Visible = ((bool)(resources.GetObject("listViewBannerPages.Visible")));
      // 
      // bannerPagesCH1
      // 
      this.bannerPagesCH1.Text = resources.GetString("bannerPagesCH1.Text");
      this.bannerPagesCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("bannerPagesCH1.TextAlign")));
      this.bannerPagesCH1.Width = ((int)(resources.GetObject("bannerPagesCH1.Width")));
      // 
      // bannerPagesCH2
      // 
      this.bannerPagesCH2.Text = resources.GetString("bannerPagesCH2.Text");
      this.bannerPagesCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("bannerPagesCH2.TextAlign")));
      this.bannerPagesCH2.Width = ((int)(resources.GetObject("bannerPagesCH2.Width")));
      // 
      // tabPageStyles
      // 
      this.tabPageStyles.AccessibleDescription = resources.GetString("tabPageStyles.AccessibleDescription");
      this.tabPageStyles.AccessibleName = resources.GetString("tabPageStyles.AccessibleName");
      this.tabPageStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageStyles.Anchor")));
      this.tabPageStyles.AutoScroll = ((bool)(resources.GetObject("tabPageStyles.AutoScroll")));
      this.tabPageStyles.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageStyles.AutoScrollMargin")));
      this.tabPageStyles.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageStyles.AutoScrollMinSize")));
      this.tabPageStyles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageStyles.BackgroundImage")));
      this.tabPageStyles.Controls.Add(this.listViewStyles);
      this.tabPageStyles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageStyles.Dock")));
      this.tabPageStyles.Enabled = ((bool)(resources.GetObject("tabPageStyles.Enabled")));
      this.tabPageStyles.Font = ((System.Drawing.Font)(resources.GetObject("tabPageStyles.Font")));
      this.tabPageStyles.ImageIndex = ((int)(resources.GetObject("tabPageStyles.ImageIndex")));
      this.tabPageStyles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageStyles.ImeMode")));
      this.tabPageStyles.Location = ((System.Drawing.Point)(resources.GetObject("tabPageStyles.Location")));
      this.tabPageStyles.Name = "tabPageStyles";
      this.tabPageStyles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageStyles.RightToLeft")));
      this.tabPageStyles.Size = ((System.Drawing.Size)(resources.GetObject("tabPageStyles.Size")));
      this.tabPageStyles.TabIndex = ((int)(resources.GetObject("tabPageStyles.TabIndex")));
      this.tabPageStyles.Text = resources.GetString("tabPageStyles.Text");
      this.tabPageStyles.ToolTipText = resources.GetString("tabPageStyles.ToolTipText");
      this.tabPageStyles.Visible = ((bool)(resources.GetObject("tabPageStyles.Visible")));
      // 
      // listViewStyles
      // 
      this.listViewStyles.AccessibleDescription = resources.GetString("listViewStyles.AccessibleDescription");
      this.listViewStyles.AccessibleName = resources.GetString("listViewStyles.AccessibleName");
      this.listViewStyles.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewStyles.Alignment")));
      this.listViewStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewStyles.Anchor")));
      this.listViewStyles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewStyles.BackgroundImage")));
      this.listViewStyles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                      this.StylesCH1});
      this.listViewStyles.ContextMenu = this.contextMenuStyles;
      this.listViewStyles.DeleteTagEvent = null;
      this.listViewStyles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewStyles.Dock")));
      this.listViewStyles.Enabled = ((bool)(resources.GetObject("listViewStyles.Enabled")));
      this.listViewStyles.Find = null;
      this.listViewStyles.Font = ((System.Drawing.Font)(resources.GetObject("listViewStyles.Font")));
      this.listViewStyles.FullRowSelect = true;
      this.listViewStyles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewStyles.ImeMode")));
      this.listViewStyles.LabelWrap = ((bool)(resources.GetObject("listViewStyles.LabelWrap")));
      this.listViewStyles.Location = ((System.Drawing.Point)(resources.GetObject("listViewStyles.Location")));
      this.listViewStyles.MeasureItem = null;
      this.listViewStyles.Name = "listViewStyles";
      this.listViewStyles.NewTagEvent = null;
      this.listViewStyles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewStyles.RightToLeft")));
      this.listViewStyles.selectedColumn = 0;
      this.listViewStyles.Size = ((System.Drawing.Size)(resources.GetObject("listViewStyles.Size")));
      this.listViewStyles.TabIndex = ((int)(resources.GetObject("listViewStyles.TabIndex")));
      this.listViewStyles.Text = resources.GetString("listViewStyles.Text");
      this.listViewStyles.View = System.Windows.Forms.View.Details;
      this.listViewStyles.Visible = ((bool)(resources.GetObject("listViewStyles.Visible")));
      // 
      // StylesCH1
      // 
      this.StylesCH1.Text = resources.GetString("StylesCH1.Text");
      this.StylesCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StylesCH1.TextAlign")));
      this.StylesCH1.Width = ((int)(resources.GetObject("StylesCH1.Width")));
      // 
      // contextMenuStyles
      // 
      this.contextMenuStyles.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuItemStylesFont,
                                                                                       this.menuItemStylesAlign,
                                                                                       this.menuItemStylesIndent});
      this.contextMenuStyles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuStyles.RightToLeft")));
      // 
      // menuItemStylesFont
      // 
      this.menuItemStylesFont.Enabled = ((bool)(resources.GetObject("menuItemStylesFont.Enabled")));
      this.menuItemStylesFont.Index = 0;
      this.menuItemStylesFont.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesFont.Shortcut")));
      this.menuItemStylesFont.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesFont.ShowShortcut")));
      this.menuItemStylesFont.Text = resources.GetString("menuItemStylesFont.Text");
      this.menuItemStylesFont.Visible = ((bool)(resources.GetObject("menuItemStylesFont.Visible")));
      this.menuItemStylesFont.Click += new System.EventHandler(this.menuItemStylesFont_Click);
      // 
      // menuItemStylesAlign
      // 
      this.menuItemStylesAlign.Enabled = ((bool)(resources.GetObject("menuItemStylesAlign.Enabled")));
      this.menuItemStylesAlign.Index = 1;
      this.menuItemStylesAlign.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuItemStylesAlignLeft,
                                                                                        this.menuItemStylesAlignCenter,
                                                                                        this.menuItemStylesAlignRight});
      this.menuItemStylesAlign.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesAlign.Shortcut")));
      this.menuItemStylesAlign.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesAlign.ShowShortcut")));
      this.menuItemStylesAlign.Text = resources.GetString("menuItemStylesAlign.Text");
      this.menuItemStylesAlign.Visible = ((bool)(resources.GetObject("menuItemStylesAlign.Visible")));
      // 
      // menuItemStylesAlignLeft
      // 
      this.menuItemStylesAlignLeft.Enabled = ((bool)(resources.GetObject("menuItemStylesAlignLeft.Enabled")));
      this.menuItemStylesAlignLeft.Index = 0;
      this.menuItemStylesAlignLeft.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesAlignLeft.Shortcut")));
      this.menuItemStylesAlignLeft.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesAlignLeft.ShowShortcut")));
      this.menuItemStylesAlignLeft.Text = resources.GetString("menuItemStylesAlignLeft.Text");
      this.menuItemStylesAlignLeft.Visible = ((bool)(resources.GetObject("menuItemStylesAlignLeft.Visible")));
      this.menuItemStylesAlignLeft.Click += new System.EventHandler(this.menuItemStylesAlignLeft_Click);
      // 
      // menuItemStylesAlignCenter
      // 
      this.menuItemStylesAlignCenter.Enabled = ((bool)(resources.GetObject("menuItemStylesAlignCenter.Enabled")));
      this.menuItemStylesAlignCenter.Index = 1;
      this.menuItemStylesAlignCenter.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesAlignCenter.Shortcut")));
      this.menuItemStylesAlignCenter.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesAlignCenter.ShowShortcut")));
      this.menuItemStylesAlignCenter.Text = resources.GetString("menuItemStylesAlignCenter.Text");
      this.menuItemStylesAlignCenter.Visible = ((bool)(resources.GetObject("menuItemStylesAlignCenter.Visible")));
      this.menuItemStylesAlignCenter.Click += new System.EventHandler(this.menuItemStylesAlignCenter_Click);
      // 
      // menuItemStylesAlignRight
      // 
      this.menuItemStylesAlignRight.Enabled = ((bool)(resources.GetObject("menuItemStylesAlignRight.Enabled")));
      this.menuItemStylesAlignRight.Index = 2;
      this.menuItemStylesAlignRight.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesAlignRight.Shortcut")));
      this.menuItemStylesAlignRight.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesAlignRight.ShowShortcut")));
      this.menuItemStylesAlignRight.Text = resources.GetString("menuItemStylesAlignRight.Text");
      this.menuItemStylesAlignRight.Visible = ((bool)(resources.GetObject("menuItemStylesAlignRight.Visible")));
      this.menuItemStylesAlignRight.Click += new System.EventHandler(this.menuItemStylesAlignRight_Click);
      // 
      // menuItemStylesIndent
      // 
      this.menuItemStylesIndent.Enabled = ((bool)(resources.GetObject("menuItemStylesIndent.Enabled")));
      this.menuItemStylesIndent.Index = 2;
      this.menuItemStylesIndent.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemStylesIndentLeft,
                                                                                         this.menuItemStylesIndentRight});
      this.menuItemStylesIndent.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesIndent.Shortcut")));
      this.menuItemStylesIndent.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesIndent.ShowShortcut")));
      this.menuItemStylesIndent.Text = resources.GetString("menuItemStylesIndent.Text");
      this.menuItemStylesIndent.Visible = ((bool)(resources.GetObject("menuItemStylesIndent.Visible")));
      // 
      // menuItemStylesIndentLeft
      // 
      this.menuItemStylesIndentLeft.Enabled = ((bool)(resources.GetObject("menuItemStylesIndentLeft.Enabled")));
      this.menuItemStylesIndentLeft.Index = 0;
      this.menuItemStylesIndentLeft.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesIndentLeft.Shortcut")));
      this.menuItemStylesIndentLeft.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesIndentLeft.ShowShortcut")));
      this.menuItemStylesIndentLeft.Text = resources.GetString("menuItemStylesIndentLeft.Text");
      this.menuItemStylesIndentLeft.Visible = ((bool)(resources.GetObject("menuItemStylesIndentLeft.Visible")));
      this.menuItemStylesIndentLeft.Click += new System.EventHandler(this.menuItemStylesIndentLeft_Click);
      // 
      // menuItemStylesIndentRight
      // 
      this.menuItemStylesIndentRight.Enabled = ((bool)(resources.GetObject("menuItemStylesIndentRight.Enabled")));
      this.menuItemStylesIndentRight.Index = 1;
      this.menuItemStylesIndentRight.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemStylesIndentRight.Shortcut")));
      this.menuItemStylesIndentRight.ShowShortcut = ((bool)(resources.GetObject("menuItemStylesIndentRight.ShowShortcut")));
      this.menuItemStylesIndentRight.Text = resources.GetString("menuItemStylesIndentRight.Text");
      this.menuItemStylesIndentRight.Visible = ((bool)(resources.GetObject("menuItemStylesIndentRight.Visible")));
      this.menuItemStylesIndentRight.Click += new System.EventHandler(this.menuItemStylesIndentRight_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
      this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
      this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
      this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
      this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
      this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
      this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
      this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
      this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
      this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
      this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
      this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
      this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
      this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
      this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
      this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
      this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
      this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
      this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
      this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
      this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
      this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
      this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
      this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
      this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
      this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
      this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
      this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
      this.buttonOK.Text = resources.GetString("buttonOK.Text");
      this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
      this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonRefresh
      // 
      this.buttonRefresh.AccessibleDescription = resources.GetString("buttonRefresh.AccessibleDescription");
      this.buttonRefresh.AccessibleName = resources.GetString("buttonRefresh.AccessibleName");
      this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonRefresh.Anchor")));
      this.buttonRefresh.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.BackgroundImage")));
      this.buttonRefresh.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonRefresh.Dock")));
      this.buttonRefresh.Enabled = ((bool)(resources.GetObject("buttonRefresh.Enabled")));
      this.buttonRefresh.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonRefresh.FlatStyle")));
      this.buttonRefresh.Font = ((System.Drawing.Font)(resources.GetObject("buttonRefresh.Font")));
      this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
      this.buttonRefresh.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRefresh.ImageAlign")));
      this.buttonRefresh.ImageIndex = ((int)(resources.GetObject("buttonRefresh.ImageIndex")));
      this.buttonRefresh.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonRefresh.ImeMode")));
      this.buttonRefresh.Location = ((System.Drawing.Point)(resources.GetObject("buttonRefresh.Location")));
      this.buttonRefresh.Name = "buttonRefresh";
      this.buttonRefresh.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonRefresh.RightToLeft")));
      this.buttonRefresh.Size = ((System.Drawing.Size)(resources.GetObject("buttonRefresh.Size")));
      this.buttonRefresh.TabIndex = ((int)(resources.GetObject("buttonRefresh.TabIndex")));
      this.buttonRefresh.Text = resources.GetString("buttonRefresh.Text");
      this.buttonRefresh.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonRefresh.TextAlign")));
      this.buttonRefresh.Visible = ((bool)(resources.GetObject("buttonRefresh.Visible")));
      this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
      // 
      // fontDialog
      // 
      this.fontDialog.ShowColor = true;
      // 
      // FTableIndexDlg
      // 
      this.AcceptButton = this.buttonOK;
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.CancelButton = this.buttonCancel;
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.buttonRefresh);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.tabControl);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimizeBox = false;
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "FTableIndexDlg";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.FTableIndexDlg_Load);
      this.tabControl.ResumeLayout(false);
      this.tabPageHorizontalPages.ResumeLayout(false);
      this.tabPageVerticalPages.ResumeLayout(false);
      this.tabPageStyles.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.TabPage tabPageStyles;
    private SDBListViewIndexStyles listViewStyles;
    private System.Windows.Forms.ColumnHeader StylesCH1;
    private System.Windows.Forms.ContextMenu contextMenuStyles;
    private System.Windows.Forms.MenuItem menuItemStylesFont;
    private System.Windows.Forms.FontDialog fontDialog;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.MenuItem menuItemStylesAlign;
    private System.Windows.Forms.MenuItem menuItemStylesAlignLeft;
    private System.Windows.Forms.MenuItem menuItemStylesAlignCenter;
    private System.Windows.Forms.MenuItem menuItemStylesAlignRight;
    private System.Windows.Forms.MenuItem menuItemStylesIndent;
    private System.Windows.Forms.MenuItem menuItemStylesIndentLeft;
    private System.Windows.Forms.MenuItem menuItemStylesIndentRight;
    /// <summary>
    /// Table being edited, read by every handler; may be null.
    /// </summary>
    private SDBTableSettingsData m_table = null;
    /// <summary>
    /// Set by the OK and Cancel handlers so that Closing does not run the cancel path a second
    /// time.
    /// </summary>
    private bool m_closedByButton = false;

    private void FTableIndexDlg_Load(object sender, System.EventArgs e)
    {
      if (m_table != null)
      {
        // Each list view reads its entries straight from the header object it is given.
        listViewStubPages.Load(m_table.hHeader);
        listViewBannerPages.Load(m_table.vHeader);

        // An empty style list is filled with defaults before it is shown, so the styles page has
        // entries to edit.
        if (m_table.indexStyles.Count == 0)
          m_table.indexStyles.InitFromDefault();
        listViewStyles.Load(m_table.indexStyles);

        // Transactions open only after the lists are loaded. A null title list is skipped, but
        // each header is assumed to be present.
        if (m_table.hHeader.logicalPageTitles != null)
        {
          foreach (SDBLogicalPageData lp in m_table.hHeader.logicalPageTitles)
            lp.StartTransaction();
        }

        if (m_table.vHeader.logicalPageTitles != null)
        {
          foreach (SDBLogicalPageData lp in m_table.vHeader.logicalPageTitles)
            lp.StartTransaction();
        }

        // InitFromDefault runs before this call, so any default entries already exist when the
        // style transaction opens.
        m_table.indexStyles.StartTransaction();
      }
    }

    /// <summary>
    /// Both buttons set DialogResult, so the dialog closes after this handler. Enter and Escape
    /// reach the OK and Cancel handlers through AcceptButton and CancelButton.
    /// </summary>
    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // Set before the null check, so Closing skips the cancel path even when there is no table.
      m_closedByButton = true;
      if (m_table == null)
        return;
      if (m_table.hHeader.logicalPageTitles != null)
      {
        foreach (SDBLogicalPageData lp in m_table.hHeader.logicalPageTitles)
          lp.Commit();
      }

      if (m_table.vHeader.logicalPageTitles != null)
      {
        foreach (SDBLogicalPageData lp in m_table.vHeader.logicalPageTitles)
          lp.Commit();
      }

      // Commits the style list directly through indexStyles.
      m_table.indexStyles.Commit();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      m_closedByButton = true;
      if (m_table == null)
        return;
      if (m_table.hHeader.logicalPageTitles != null)
      {
        foreach (SDBLogicalPageData lp in m_table.hHeader.logicalPageTitles)
          lp.Rollback();
      }

      if (m_table.vHeader.logicalPageTitles != null)
      {
        foreach (SDBLogicalPageData lp in m_table.vHeader.logicalPageTitles)
          lp.Rollback();
      }

      // Ends with a rollback on the table object itself, whereas OK commits indexStyles directly.
      m_table.Rollback();
    }

    /// <summary>
    /// Example: closing through the window's close box leaves m_closedByButton false and
    /// DialogResult not OK, so the title and table rollbacks run as if Cancel had been pressed.
    /// </summary>
    private void FTableIndexDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Under Mono, Closing fires before the OK click handler, so OK is tested too.
      if (!m_closedByButton && DialogResult != System.Windows.Forms.DialogResult.OK)
        buttonCancel_Click(this, System.EventArgs.Empty);
    }

    private void buttonRefresh_Click(object sender, System.EventArgs e)
    {
      if (m_table != null)
      {
        // Titles are rebuilt from the headers and reloaded. The entries now listed get their own
        // transaction, so OK and Cancel act on them. Index styles are not touched.
        m_table.hHeader.ResetLogicalPageTitles();
        // Both headers are reset before either list reloads, so the two tabs are rebuilt together.
        m_table.vHeader.ResetLogicalPageTitles();
        listViewStubPages.Load(m_table.hHeader);
        listViewBannerPages.Load(m_table.vHeader);

        if (m_table.hHeader.logicalPageTitles != null)
        {
          foreach (SDBLogicalPageData lp in m_table.hHeader.logicalPageTitles)
            lp.StartTransaction();
        }

        if (m_table.vHeader.logicalPageTitles != null)
        {
          foreach (SDBLogicalPageData lp in m_table.vHeader.logicalPageTitles)
            lp.StartTransaction();
        }
      }
    }

    private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Index 2 is the styles page, the third tab added. Refresh only rebuilds page titles, so it
      // is hidden there.
      if (this.tabControl.SelectedIndex == 2)
        this.buttonRefresh.Visible = false;
      else
        this.buttonRefresh.Visible = true;
    }

    private void menuItemStylesFont_Click(object sender, System.EventArgs e)
    {
      // Nothing opens without a selection. The dialog starts from the selection's font and colour,
      // and ShowColor lets both be picked at once. The list is redrawn even when the dialog is
      // cancelled.
      if (listViewStyles.SelectedItems.Count > 0)
      {
        Font theFont;
        Color theColor;
        // Reads the starting font and colour for the dialog from the selected styles.
        listViewStyles.InitFromSelection(out theFont, out theColor);
        fontDialog.Font = theFont;
        fontDialog.Color = theColor;
        if (fontDialog.ShowDialog() == DialogResult.OK)
        {
          // Applies the new font and colour only when the font dialog returns OK.
          listViewStyles.SetFont(fontDialog.Font, fontDialog.Color);
        }
        listViewStyles.Refresh();
      }
    }

    private void menuItemStylesAlignLeft_Click(object sender, System.EventArgs e)
    {
      // For left-to-right text, Near, Center and Far give left, centred and right alignment. Each
      // handler passes its value to the list view's SetAlignment and then redraws the list so the
      // change shows at once.
      listViewStyles.SetAlignment(StringAlignment.Near);
      listViewStyles.Refresh();
    }

    private void menuItemStylesAlignCenter_Click(object sender, System.EventArgs e)
    {
      listViewStyles.SetAlignment(StringAlignment.Center);
      listViewStyles.Refresh();
    }

    private void menuItemStylesAlignRight_Click(object sender, System.EventArgs e)
    {
      listViewStyles.SetAlignment(StringAlignment.Far);
      listViewStyles.Refresh();
    }

    private void menuItemStylesIndentLeft_Click(object sender, System.EventArgs e)
    {
      // Moves the selected styles one indent step left; the right-indent handler passes +1.
      listViewStyles.Indent(-1);
      listViewStyles.Refresh();
    }

    private void menuItemStylesIndentRight_Click(object sender, System.EventArgs e)
    {
      // Refresh follows each change so the list shows the new indent straight away.
      listViewStyles.Indent(+1);
      listViewStyles.Refresh();
    }
  }
}
