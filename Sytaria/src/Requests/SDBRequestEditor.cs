/*
 * Shows and edits one request: its name, universe and weighting fields, plus three lists of
 * request items for pages, lines and columns. DoRefreshDisplay reads the current folder and
 * request from the SDBRequestPanel set through requestPanel and hands that request to each list.
 * The name and universe text boxes write every edit straight back to that request. All three lists
 * share one context menu. Its Popup handler shows or hides entries by active list and selected
 * column, and each entry acts on the list GetActiveList returns. Load stores on each list its item
 * type and on each group box its caption, which the popup and ShowFocusMark read later.
 */
namespace Sytaria.Requests {
    using Sytaria.Misc;
    using SDBListView;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SDBRequestEditor : System.Windows.Forms.UserControl, IRequestPanelPane {
        private System.Windows.Forms.Panel panelRequestDetail;
        private System.Windows.Forms.Label labelRequestFolderNameValue;
        private System.Windows.Forms.Label labelRequestFolderName;
        private System.Windows.Forms.GroupBox groupBoxRequestPages;
        private SDBListViewRequestPages listViewRequestPages;
        private System.Windows.Forms.Button buttonRequestWeightingClear;
        private System.Windows.Forms.TextBox textBoxRequestWeighting;
        private System.Windows.Forms.Button buttonRequestWeighting;
        private System.Windows.Forms.TextBox textBoxRequestUniverse;
        private System.Windows.Forms.TextBox textBoxRequestName;
        private System.Windows.Forms.Label labelRequestUnivers;
        private System.Windows.Forms.Label labelRequestWeighting;
        private System.Windows.Forms.Label labelRequestName;
        private System.Windows.Forms.GroupBox groupBoxRequestColumns;
        private SDBListViewRequestItems listViewRequestColumns;
        private System.Windows.Forms.GroupBox groupBoxRequestLines;
        private SDBListViewRequestItems listViewRequestLines;
        private System.Windows.Forms.ColumnHeader RequestPagesCH1;
        private System.Windows.Forms.ColumnHeader RequestPagesCH2;
        private System.Windows.Forms.ColumnHeader RequestPagesCH3;
        private System.Windows.Forms.ColumnHeader RequestPagesCH4;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH1;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH2;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH3;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH4;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH5;
        private System.Windows.Forms.ColumnHeader RequestColumnsCH6;
        private System.Windows.Forms.ColumnHeader RequestLinesCH1;
        private System.Windows.Forms.ColumnHeader RequestLinesCH2;
        private System.Windows.Forms.ColumnHeader RequestLinesCH3;
        private System.Windows.Forms.ColumnHeader RequestLinesCH4;
        private System.Windows.Forms.ColumnHeader RequestLinesCH6;
        private System.Windows.Forms.ColumnHeader RequestLinesCH5;
        /// <summary>
        /// Shared by the pages, lines and columns lists. Entries at indexes 3, 7 and 10 have no
        /// Click handler and sit between the groups of entries. The Popup handler addresses entries
        /// by these indexes, so reordering the menu changes which entries it shows.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenuRequestItem;
        private System.Windows.Forms.MenuItem menuItemRequestItemInsertAfterStage1;
        private System.Windows.Forms.MenuItem menuItemRequestItemDeleteStage1;
        private System.Windows.Forms.MenuItem menuItemRequestItemDuplicate;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItemRequestItemInsertCopy;
        private System.Windows.Forms.MenuItem menuItemRequestItemPaste;
        private System.Windows.Forms.MenuItem menuItemRequestItemReset;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemRequestItemCheckAll;
        private System.Windows.Forms.MenuItem menuItemRequestItemUncheckAll;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemRequestItemFilter;
        private System.Windows.Forms.MenuItem menuItemResetFilter;
        private System.Windows.Forms.Button buttonRequestUnivers;
        /// <summary>
        /// Designer container, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Source of the current folder and request. DoRefreshDisplay and the name and universe
        /// TextChanged handlers read it without a null check, so it must be set through
        /// requestPanel before either runs.
        /// </summary>
        private SDBRequestPanel m_requestPanel;

        public SDBRequestEditor() {
            InitializeComponent();
            // Under Mono a context menu or the main toolbar takes the keyboard focus before its
            // Click runs, and a click into a list raises Enter without GotFocus when another
            // window (the request item editor) had the focus, so GetActiveList also accepts the
            // list entered last.
            foreach (System.Windows.Forms.Control c in new System.Windows.Forms.Control[] { listViewRequestLines, listViewRequestColumns, listViewRequestPages, textBoxRequestName, textBoxRequestUniverse, textBoxRequestWeighting })
                c.Enter += delegate(object s, System.EventArgs e) { m_focusedList = s as SDBListView; };
        }

        /// <summary>
        /// List whose Enter event fired last. It becomes null when one of the three text boxes is
        /// entered, because the `as` cast in the constructor yields null for a TextBox;
        /// GetActiveList then needs a list that really has the focus.
        /// </summary>
        private SDBListView m_focusedList;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // components stays null unless the designer adds components to it, so it is disposed
            // only when present and only on an explicit Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDBRequestEditor));
            this.panelRequestDetail = new System.Windows.Forms.Panel();
            this.buttonRequestUnivers = new System.Windows.Forms.Button();
            this.labelRequestFolderNameValue = new System.Windows.Forms.Label();
            this.labelRequestFolderName = new System.Windows.Forms.Label();
            this.buttonRequestWeightingClear = new System.Windows.Forms.Button();
            this.textBoxRequestWeighting = new System.Windows.Forms.TextBox();
            this.buttonRequestWeighting = new System.Windows.Forms.Button();
            this.textBoxRequestUniverse = new System.Windows.Forms.TextBox();
            this.textBoxRequestName = new System.Windows.Forms.TextBox();
            this.labelRequestUnivers = new System.Windows.Forms.Label();
            this.labelRequestWeighting = new System.Windows.Forms.Label();
            this.labelRequestName = new System.Windows.Forms.Label();
            this.groupBoxRequestPages = new System.Windows.Forms.GroupBox();
            this.listViewRequestPages = new Sytaria.Requests.SDBListViewRequestPages();
            this.RequestPagesCH1 = new System.Windows.Forms.ColumnHeader();
            this.RequestPagesCH2 = new System.Windows.Forms.ColumnHeader();
            this.RequestPagesCH3 = new System.Windows.Forms.ColumnHeader();
            this.RequestPagesCH4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuRequestItem = new System.Windows.Forms.ContextMenu();
            this.menuItemRequestItemInsertAfterStage1 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemDeleteStage1 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemDuplicate = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemInsertCopy = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemPaste = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemReset = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemCheckAll = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemUncheckAll = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestItemFilter = new System.Windows.Forms.MenuItem();
            this.menuItemResetFilter = new System.Windows.Forms.MenuItem();
            this.groupBoxRequestColumns = new System.Windows.Forms.GroupBox();
            this.listViewRequestColumns = new Sytaria.Requests.SDBListViewRequestItems();
            this.RequestColumnsCH1 = new System.Windows.Forms.ColumnHeader();
            this.RequestColumnsCH2 = new System.Windows.Forms.ColumnHeader();
            this.RequestColumnsCH3 = new System.Windows.Forms.ColumnHeader();
            this.RequestColumnsCH4 = new System.Windows.Forms.ColumnHeader();
            this.RequestColumnsCH5 = new System.Windows.Forms.ColumnHeader();
            this.RequestColumnsCH6 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxRequestLines = new System.Windows.Forms.GroupBox();
            this.listViewRequestLines = new Sytaria.Requests.SDBListViewRequestItems();
            this.RequestLinesCH1 = new System.Windows.Forms.ColumnHeader();
            this.RequestLinesCH2 = new System.Windows.Forms.ColumnHeader();
            this.RequestLinesCH3 = new System.Windows.Forms.ColumnHeader();
            this.RequestLinesCH4 = new System.Windows.Forms.ColumnHeader();
            this.RequestLinesCH6 = new System.Windows.Forms.ColumnHeader();
            this.RequestLinesCH5 = new System.Windows.Forms.ColumnHeader();
            this.panelRequestDetail.SuspendLayout();
            this.groupBoxRequestPages.SuspendLayout();
            this.groupBoxRequestColumns.SuspendLayout();
            this.groupBoxRequestLines.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRequestDetail
            // 
            this.panelRequestDetail.Controls.Add(this.buttonRequestUnivers);
            this.panelRequestDetail.Controls.Add(this.labelRequestFolderNameValue);
            this.panelRequestDetail.Controls.Add(this.labelRequestFolderName);
            this.panelRequestDetail.Controls.Add(this.buttonRequestWeightingClear);
            this.panelRequestDetail.Controls.Add(this.textBoxRequestWeighting);
            this.panelRequestDetail.Controls.Add(this.buttonRequestWeighting);
            this.panelRequestDetail.Controls.Add(this.textBoxRequestUniverse);
            this.panelRequestDetail.Controls.Add(this.textBoxRequestName);
            this.panelRequestDetail.Controls.Add(this.labelRequestUnivers);
            this.panelRequestDetail.Controls.Add(this.labelRequestWeighting);
            this.panelRequestDetail.Controls.Add(this.labelRequestName);
            this.panelRequestDetail.Controls.Add(this.groupBoxRequestPages);
            this.panelRequestDetail.Controls.Add(this.groupBoxRequestColumns);
            this.panelRequestDetail.Controls.Add(this.groupBoxRequestLines);
            resources.ApplyResources(this.panelRequestDetail, "panelRequestDetail");
            this.panelRequestDetail.Name = "panelRequestDetail";
            this.panelRequestDetail.Resize += new System.EventHandler(this.panelRequestDetail_Resize);
            // 
            // buttonRequestUnivers
            // 
            resources.ApplyResources(this.buttonRequestUnivers, "buttonRequestUnivers");
            this.buttonRequestUnivers.Name = "buttonRequestUnivers";
            this.buttonRequestUnivers.Click += new System.EventHandler(this.buttonRequestUnivers_Click);
            // 
            // labelRequestFolderNameValue
            // 
            resources.ApplyResources(this.labelRequestFolderNameValue, "labelRequestFolderNameValue");
            this.labelRequestFolderNameValue.Name = "labelRequestFolderNameValue";
            // 
            // labelRequestFolderName
            // 
            resources.ApplyResources(this.labelRequestFolderName, "labelRequestFolderName");
            this.labelRequestFolderName.Name = "labelRequestFolderName";
            // 
            // buttonRequestWeightingClear
            // 
            resources.ApplyResources(this.buttonRequestWeightingClear, "buttonRequestWeightingClear");
            this.buttonRequestWeightingClear.Name = "buttonRequestWeightingClear";
            this.buttonRequestWeightingClear.Click += new System.EventHandler(this.buttonRequestWeightingClear_Click);
            // 
            // textBoxRequestWeighting
            // 
            resources.ApplyResources(this.textBoxRequestWeighting, "textBoxRequestWeighting");
            this.textBoxRequestWeighting.Name = "textBoxRequestWeighting";
            // 
            // buttonRequestWeighting
            // 
            resources.ApplyResources(this.buttonRequestWeighting, "buttonRequestWeighting");
            this.buttonRequestWeighting.Name = "buttonRequestWeighting";
            this.buttonRequestWeighting.Click += new System.EventHandler(this.buttonRequestWeighting_Click);
            // 
            // textBoxRequestUniverse
            // 
            resources.ApplyResources(this.textBoxRequestUniverse, "textBoxRequestUniverse");
            this.textBoxRequestUniverse.HideSelection = false;
            this.textBoxRequestUniverse.Name = "textBoxRequestUniverse";
            this.textBoxRequestUniverse.TextChanged += new System.EventHandler(this.textBoxRequestUnivers_TextChanged);
            // 
            // textBoxRequestName
            // 
            resources.ApplyResources(this.textBoxRequestName, "textBoxRequestName");
            this.textBoxRequestName.Name = "textBoxRequestName";
            this.textBoxRequestName.TextChanged += new System.EventHandler(this.textBoxRequestName_TextChanged);
            // 
            // labelRequestUnivers
            // 
            resources.ApplyResources(this.labelRequestUnivers, "labelRequestUnivers");
            this.labelRequestUnivers.Name = "labelRequestUnivers";
            // 
            // labelRequestWeighting
            // 
            resources.ApplyResources(this.labelRequestWeighting, "labelRequestWeighting");
            this.labelRequestWeighting.Name = "labelRequestWeighting";
            // 
            // labelRequestName
            // 
            resources.ApplyResources(this.labelRequestName, "labelRequestName");
            this.labelRequestName.Name = "labelRequestName";
            // 
            // groupBoxRequestPages
            // 
            resources.ApplyResources(this.groupBoxRequestPages, "groupBoxRequestPages");
            this.groupBoxRequestPages.Controls.Add(this.listViewRequestPages);
            this.groupBoxRequestPages.Name = "groupBoxRequestPages";
            this.groupBoxRequestPages.TabStop = false;
            // 
            // listViewRequestPages
            // 
            this.listViewRequestPages.AllowReplace = true;
            resources.ApplyResources(this.listViewRequestPages, "listViewRequestPages");
            this.listViewRequestPages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
															   this.RequestPagesCH1,
															   this.RequestPagesCH2,
															   this.RequestPagesCH3,
															   this.RequestPagesCH4});
            this.listViewRequestPages.ContextMenu = this.contextMenuRequestItem;
            this.listViewRequestPages.DeleteTagEvent = null;
            this.listViewRequestPages.editor = null;
            this.listViewRequestPages.Find = null;
            this.listViewRequestPages.FullRowSelect = true;
            this.listViewRequestPages.HideSelection = false;
            this.listViewRequestPages.MeasureItem = null;
            this.listViewRequestPages.Name = "listViewRequestPages";
            this.listViewRequestPages.NewTagEvent = null;
            this.listViewRequestPages.request = null;
            this.listViewRequestPages.selectedColumn = 0;
            this.listViewRequestPages.UseCompatibleStateImageBehavior = false;
            this.listViewRequestPages.View = System.Windows.Forms.View.Details;
            // 
            // RequestPagesCH1
            // 
            resources.ApplyResources(this.RequestPagesCH1, "RequestPagesCH1");
            // 
            // RequestPagesCH2
            // 
            resources.ApplyResources(this.RequestPagesCH2, "RequestPagesCH2");
            // 
            // RequestPagesCH3
            // 
            resources.ApplyResources(this.RequestPagesCH3, "RequestPagesCH3");
            // 
            // RequestPagesCH4
            // 
            resources.ApplyResources(this.RequestPagesCH4, "RequestPagesCH4");
            // 
            // contextMenuRequestItem
            // 
            this.contextMenuRequestItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																	this.menuItemRequestItemInsertAfterStage1,
																	this.menuItemRequestItemDeleteStage1,
																	this.menuItemRequestItemDuplicate,
																	this.menuItem3,
																	this.menuItemRequestItemInsertCopy,
																	this.menuItemRequestItemPaste,
																	this.menuItemRequestItemReset,
																	this.menuItem1,
																	this.menuItemRequestItemCheckAll,
																	this.menuItemRequestItemUncheckAll,
																	this.menuItem2,
																	this.menuItemRequestItemFilter,
																	this.menuItemResetFilter});
            this.contextMenuRequestItem.Popup += new System.EventHandler(this.contextMenuRequestItem_Popup);
            // 
            // menuItemRequestItemInsertAfterStage1
            // 
            this.menuItemRequestItemInsertAfterStage1.Index = 0;
            resources.ApplyResources(this.menuItemRequestItemInsertAfterStage1, "menuItemRequestItemInsertAfterStage1");
            this.menuItemRequestItemInsertAfterStage1.Click += new System.EventHandler(this.menuItemRequestItemInsertAfterStage1_Click);
            // 
            // menuItemRequestItemDeleteStage1
            // 
            this.menuItemRequestItemDeleteStage1.Index = 1;
            resources.ApplyResources(this.menuItemRequestItemDeleteStage1, "menuItemRequestItemDeleteStage1");
            this.menuItemRequestItemDeleteStage1.Click += new System.EventHandler(this.menuItemRequestItemDeleteStage1_Click);
            // 
            // menuItemRequestItemDuplicate
            // 
            this.menuItemRequestItemDuplicate.Index = 2;
            resources.ApplyResources(this.menuItemRequestItemDuplicate, "menuItemRequestItemDuplicate");
            this.menuItemRequestItemDuplicate.Click += new System.EventHandler(this.menuItemRequestItemDuplicate_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 3;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // menuItemRequestItemInsertCopy
            // 
            this.menuItemRequestItemInsertCopy.Index = 4;
            resources.ApplyResources(this.menuItemRequestItemInsertCopy, "menuItemRequestItemInsertCopy");
            this.menuItemRequestItemInsertCopy.Click += new System.EventHandler(this.menuItemRequestItemInsertCopy_Click);
            // 
            // menuItemRequestItemPaste
            // 
            this.menuItemRequestItemPaste.Index = 5;
            resources.ApplyResources(this.menuItemRequestItemPaste, "menuItemRequestItemPaste");
            this.menuItemRequestItemPaste.Click += new System.EventHandler(this.menuItemRequestItemPaste_Click);
            // 
            // menuItemRequestItemReset
            // 
            this.menuItemRequestItemReset.Index = 6;
            resources.ApplyResources(this.menuItemRequestItemReset, "menuItemRequestItemReset");
            this.menuItemRequestItemReset.Click += new System.EventHandler(this.menuItemRequestItemReset_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 7;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemRequestItemCheckAll
            // 
            this.menuItemRequestItemCheckAll.Index = 8;
            resources.ApplyResources(this.menuItemRequestItemCheckAll, "menuItemRequestItemCheckAll");
            this.menuItemRequestItemCheckAll.Click += new System.EventHandler(this.menuItemRequestItemCheckAll_Click);
            // 
            // menuItemRequestItemUncheckAll
            // 
            this.menuItemRequestItemUncheckAll.Index = 9;
            resources.ApplyResources(this.menuItemRequestItemUncheckAll, "menuItemRequestItemUncheckAll");
            this.menuItemRequestItemUncheckAll.Click += new System.EventHandler(this.menuItemRequestItemUncheckAll_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 10;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItemRequestItemFilter
            // 
            this.menuItemRequestItemFilter.Index = 11;
            resources.ApplyResources(this.menuItemRequestItemFilter, "menuItemRequestItemFilter");
            this.menuItemRequestItemFilter.Click += new System.EventHandler(this.menuItemRequestItemFilter_Click);
            // 
            // menuItemResetFilter
            // 
            this.menuItemResetFilter.Index = 12;
            resources.ApplyResources(this.menuItemResetFilter, "menuItemResetFilter");
            this.menuItemResetFilter.Click += new System.EventHandler(this.menuItemResetFilter_Click);
            // 
            // groupBoxRequestColumns
            // 
            resources.ApplyResources(this.groupBoxRequestColumns, "groupBoxRequestColumns");
            this.groupBoxRequestColumns.Controls.Add(this.listViewRequestColumns);
            this.groupBoxRequestColumns.Name = "groupBoxRequestColumns";
            this.groupBoxRequestColumns.TabStop = false;
            // 
            // listViewRequestColumns
            // 
            this.listViewRequestColumns.AllowReplace = true;
            resources.ApplyResources(this.listViewRequestColumns, "listViewRequestColumns");
            this.listViewRequestColumns.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																 this.RequestColumnsCH1,
																 this.RequestColumnsCH2,
																 this.RequestColumnsCH3,
																 this.RequestColumnsCH4,
																 this.RequestColumnsCH5,
																 this.RequestColumnsCH6});
            this.listViewRequestColumns.ContextMenu = this.contextMenuRequestItem;
            this.listViewRequestColumns.DeleteTagEvent = null;
            this.listViewRequestColumns.editor = null;
            this.listViewRequestColumns.Find = null;
            this.listViewRequestColumns.FullRowSelect = true;
            this.listViewRequestColumns.HideSelection = false;
            this.listViewRequestColumns.MeasureItem = null;
            this.listViewRequestColumns.Name = "listViewRequestColumns";
            this.listViewRequestColumns.NewTagEvent = null;
            this.listViewRequestColumns.request = null;
            this.listViewRequestColumns.selectedColumn = 0;
            this.listViewRequestColumns.UseCompatibleStateImageBehavior = false;
            this.listViewRequestColumns.View = System.Windows.Forms.View.Details;
            // 
            // RequestColumnsCH1
            // 
            resources.ApplyResources(this.RequestColumnsCH1, "RequestColumnsCH1");
            // 
            // RequestColumnsCH2
            // 
            resources.ApplyResources(this.RequestColumnsCH2, "RequestColumnsCH2");
            // 
            // RequestColumnsCH3
            // 
            resources.ApplyResources(this.RequestColumnsCH3, "RequestColumnsCH3");
            // 
            // RequestColumnsCH4
            // 
            resources.ApplyResources(this.RequestColumnsCH4, "RequestColumnsCH4");
            // 
            // RequestColumnsCH5
            // 
            resources.ApplyResources(this.RequestColumnsCH5, "RequestColumnsCH5");
            // 
            // RequestColumnsCH6
            // 
            resources.ApplyResources(this.RequestColumnsCH6, "RequestColumnsCH6");
            // 
            // groupBoxRequestLines
            // 
            resources.ApplyResources(this.groupBoxRequestLines, "groupBoxRequestLines");
            this.groupBoxRequestLines.Controls.Add(this.listViewRequestLines);
            this.groupBoxRequestLines.Name = "groupBoxRequestLines";
            this.groupBoxRequestLines.TabStop = false;
            // 
            // listViewRequestLines
            // 
            this.listViewRequestLines.AllowReplace = true;
            resources.ApplyResources(this.listViewRequestLines, "listViewRequestLines");
            this.listViewRequestLines.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
															   this.RequestLinesCH1,
															   this.RequestLinesCH2,
															   this.RequestLinesCH3,
															   this.RequestLinesCH4,
															   this.RequestLinesCH6,
															   this.RequestLinesCH5});
            this.listViewRequestLines.ContextMenu = this.contextMenuRequestItem;
            this.listViewRequestLines.DeleteTagEvent = null;
            this.listViewRequestLines.editor = null;
            this.listViewRequestLines.Find = null;
            this.listViewRequestLines.FullRowSelect = true;
            this.listViewRequestLines.HideSelection = false;
            this.listViewRequestLines.MeasureItem = null;
            this.listViewRequestLines.Name = "listViewRequestLines";
            this.listViewRequestLines.NewTagEvent = null;
            this.listViewRequestLines.request = null;
            this.listViewRequestLines.selectedColumn = 0;
            this.listViewRequestLines.UseCompatibleStateImageBehavior = false;
            this.listViewRequestLines.View = System.Windows.Forms.View.Details;
            // 
            // RequestLinesCH1
            // 
            resources.ApplyResources(this.RequestLinesCH1, "RequestLinesCH1");
            // 
            // RequestLinesCH2
            // 
            resources.ApplyResources(this.RequestLinesCH2, "RequestLinesCH2");
            // 
            // RequestLinesCH3
            // 
            resources.ApplyResources(this.RequestLinesCH3, "RequestLinesCH3");
            // 
            // RequestLinesCH4
            // 
            resources.ApplyResources(this.RequestLinesCH4, "RequestLinesCH4");
            // 
            // RequestLinesCH6
            // 
            resources.ApplyResources(this.RequestLinesCH6, "RequestLinesCH6");
            // 
            // RequestLinesCH5
            // 
            resources.ApplyResources(this.RequestLinesCH5, "RequestLinesCH5");
            // 
            // SDBRequestEditor
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelRequestDetail);
            this.Name = "SDBRequestEditor";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.SDBRequestEditor_Load);
            this.panelRequestDetail.ResumeLayout(false);
            this.panelRequestDetail.PerformLayout();
            this.groupBoxRequestPages.ResumeLayout(false);
            this.groupBoxRequestColumns.ResumeLayout(false);
            this.groupBoxRequestLines.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #region event handler
        /// <summary>
        /// Splits the panel width between the lines and columns group boxes, using the lines box's
        /// left offset as the margin on both outer sides and the gap between them. With panel width
        /// 800 and left offset 8: w = (800 - 24) / 2 = 388, so lines spans 8..396, columns starts
        /// at 16 + 388 = 404 and ends at 792, and pages gets 388 * 2 + 8 = 784, spanning 8..792.
        /// </summary>
        private void panelRequestDetail_Resize(object sender, System.EventArgs e) {
            int w = (panelRequestDetail.Width - (groupBoxRequestLines.Left * 3)) / 2;

            groupBoxRequestColumns.Left = groupBoxRequestLines.Left * 2 + w;
            groupBoxRequestLines.Width = groupBoxRequestColumns.Width = w;

            groupBoxRequestPages.Width = w * 2 + groupBoxRequestLines.Left;

            // Stretches the name box to end where the columns box ends. The next line is
            // equivalent to setting Left = columns.Right - Width, which aligns the weighting
            // button's right edge with the same edge.
            textBoxRequestName.Width = groupBoxRequestColumns.Right - textBoxRequestName.Left;
            buttonRequestWeighting.Left += (groupBoxRequestColumns.Right - buttonRequestWeighting.Width) -buttonRequestWeighting.Left;
        }
        #endregion

        #region interface IRequestPanelPane
        public void Locate(SDBErrorMarker marker, SDBError error) {
            switch(error.type) {
                case EErrorType.REQUESTWEIGHT: {
                    SDBRequest request = (SDBRequest)error.on;
                
                    break;
                }
                case EErrorType.REQUESTUNIVERSE: {
                    SDBRequest request = (SDBRequest)error.on;
                    textBoxRequestUniverse.Focus();
                    textBoxRequestUniverse.SelectionStart  = error.line;
                    textBoxRequestUniverse.SelectionLength = error.column - error.line;
                    break;
                }
                // Picks the list from the item's type, clears its selection and looks the item up.
                // Only when the item is found is it scrolled into view and marked through the
                // marker; otherwise nothing is marked.
                case EErrorType.REQUESTITEM: {
                    SDBRequestItem item = (SDBRequestItem)error.on;
                    SDBListViewRequestItems listView = null;
                    switch(item.type) {
                        case ESDBRequestItemType.PAGE:   listView = this.listViewRequestPages; break;
                        case ESDBRequestItemType.LINE:   listView = this.listViewRequestLines; break;
                        case ESDBRequestItemType.COLUMN: listView = this.listViewRequestColumns; break;
                    }
                    listView.SelectedItems.Clear();
                    int pos = listView.FindObject(error.on);
                    if(pos >= 0) {
                        listView.EnsureVisible(pos);
                        marker.Set(listView, pos);
                    }
                    break;
                }
            }
        }

        public SDBRequestPanel requestPanel {
            get { return m_requestPanel; }
            set { m_requestPanel = value; }
        }

        /// <summary>
        /// Shows or hides the editor, and reloads it only when it is shown and the panel has both a
        /// current folder and a current request; in any other case the controls keep their previous
        /// contents. Setting the name and universe text raises their TextChanged handlers, which
        /// write the same values back into the current request.
        /// </summary>
        public void DoRefreshDisplay(bool visible) { 	
            this.Visible = visible;
            if(visible  && m_requestPanel.currentFolder != null && m_requestPanel.currentRequest != null) {
                this.labelRequestFolderNameValue.Text = m_requestPanel.currentFolder.title;
                this.listViewRequestPages.request = m_requestPanel.currentRequest;
                this.listViewRequestPages.Reload();
                this.textBoxRequestName.Text = m_requestPanel.currentRequest.title;
                this.textBoxRequestUniverse.Text = m_requestPanel.currentRequest.universe;
                this.textBoxRequestWeighting.Text = m_requestPanel.currentRequest.weighting;
                this.listViewRequestLines.request = m_requestPanel.currentRequest;
                this.listViewRequestLines.Reload();
                this.listViewRequestColumns.request = m_requestPanel.currentRequest;
                this.listViewRequestColumns.Reload();
            }
        }

        /// <summary>
        /// Reloads using the editor's present visibility, so a hidden editor stays hidden and is
        /// not reloaded.
        /// </summary>
        public void DoRefreshDisplay() { 
            DoRefreshDisplay(this.Visible);
        }

        /// <summary>
        /// Lines take priority over columns, and columns over pages, when deciding which list is
        /// active. Each list counts if it has the focus or was the list entered last. Returns null
        /// when the detail panel is hidden or none of the three qualifies, and every menu handler
        /// then does nothing.
        /// </summary>
        public SDBListView GetActiveList() {
            if(panelRequestDetail.Visible) {
                if(this.listViewRequestLines.Focused || m_focusedList == this.listViewRequestLines) {
                    return this.listViewRequestLines;
                }
                else if(this.listViewRequestColumns.Focused || m_focusedList == this.listViewRequestColumns) {
                    return this.listViewRequestColumns;
                }
                else if(this.listViewRequestPages.Focused || m_focusedList == this.listViewRequestPages) {
                    return this.listViewRequestPages;
                }
            }
            return null;
        }
        #endregion

        #region event handler ContextMenu
        private void menuItemRequestItemInsertBeforeStage1_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.InsertStage1();
        }

        private void menuItemRequestItemInsertAfterStage1_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.Insert();
        }

        private void menuItemRequestItemDeleteStage1_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.Delete();
        }

        private void menuItemRequestItemInsertBeforeStage2_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            // After the stage-two change the list is invalidated and updated at once so the change
            // is repainted immediately.
            if(list != null) { list.InsertStage2(); list.Invalidate(); list.Update(); }
        }

        private void menuItemRequestItemInsertAfterStage2_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) { list.InsertStage2(); list.Invalidate(); list.Update(); }
        }

        private void menuItemRequestItemDeleteStage2_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) { list.DeleteStage2(); list.Invalidate(); list.Update(); }
        }

        private void menuItemRequestItemInsertCopy_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.Copy();
        }

        private void menuItemRequestItemPaste_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.Paste();
        }

        /// <summary>
        /// Uses the base SDBListView type, so any active list can be duplicated without a cast.
        /// </summary>
        private void menuItemRequestItemDuplicate_Click(object sender, System.EventArgs e) {
            SDBListView list = this.GetActiveList();
            if(list != null) list.Duplicate();
        }

        /// <summary>
        /// Calls the same Delete as the delete entry.
        /// </summary>
        private void menuItemRequestItemReset_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list != null) list.Delete();
        }

        /// <summary>
        /// Sets entry visibility from the active list and its selected column. Entries 10 to 12
        /// (filter group) are never changed here. The pages list hides everything except copy,
        /// paste and reset (4..6), and shows those only when column 1 or 3 is selected. For the
        /// other lists: -1 shows entries 0..9, 0 shows all of them except reset, 2 or 4 hides all
        /// of them, 1 or 3 shows only 4..9, and 5 shows only check all and uncheck all (8, 9). Any
        /// other column leaves the visibility from the previous popup.
        /// </summary>
        private void contextMenuRequestItem_Popup(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if(list == null) return;
            // Tag holds the ESDBRequestItemType stored in Load; it is converted to int and back to
            // compare it with PAGE.
            if((ESDBRequestItemType)System.Convert.ToInt32(list.Tag) == ESDBRequestItemType.PAGE) {
                for(int i = 0; i < 4; ++i)
                    contextMenuRequestItem.MenuItems[i].Visible = false;
                for(int i = 4; i < 7; ++i)
                    contextMenuRequestItem.MenuItems[i].Visible = (list.selectedColumn == 1 || list.selectedColumn == 3);
                for(int i = 7; i < 10; ++i)
                    contextMenuRequestItem.MenuItems[i].Visible = false;
            }
            else {
                if(list.selectedColumn == -1)  {
                   this.contextMenuRequestItem.MenuItems[0].Visible = true;
                    for(int i = 1; i < 10; ++i )
                        contextMenuRequestItem.MenuItems[i].Visible = true;
                }
                else if(list.selectedColumn == 0) {
                    for(int i = 0; i < 6; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = true;
                    contextMenuRequestItem.MenuItems[6].Visible = false;
                    for(int i = 7; i < 10; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = true;
                }
                else if(list.selectedColumn == 2 || list.selectedColumn == 4) {
                    for(int i = 0; i < 10; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = false;
                }
                else if(list.selectedColumn == 1 || list.selectedColumn == 3) {
                    for(int i = 0; i < 4; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = false;
                    for(int i = 4; i < 10; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = true;
                }
                else if(list.selectedColumn == 5) {
                    for(int i = 0; i < 8; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = false;
                    for(int i = 8; i < 10; ++i)
                        contextMenuRequestItem.MenuItems[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Works on the request DoRefreshDisplay last gave to the pages list. The weighting box has
        /// no TextChanged handler, so the box is updated by hand here.
        /// </summary>
        private void buttonRequestWeightingClear_Click(object sender, System.EventArgs e) {
            SDBRequest request = listViewRequestPages.request;
            request.weighting = "";
            textBoxRequestWeighting.Text = request.weighting;
        }

        /// <summary>
        /// Opens the weighting dialog for the current request, placed 4 pixels below the weighting
        /// box and wide enough to span from the box's left edge to the button's right edge. Only on
        /// OK is the box refilled from request.weighting, which the dialog edits directly.
        /// </summary>
        private void buttonRequestWeighting_Click(object sender, System.EventArgs e) {
            SDBRequest request = listViewRequestPages.request;
            FRequestWeightingDlg dlg = new FRequestWeightingDlg(request);
            System.Drawing.Point pos = this.textBoxRequestWeighting.Parent.PointToScreen(textBoxRequestWeighting.Location);
            pos.Y += this.textBoxRequestWeighting.Height + 4;
            dlg.Location = pos;
            dlg.Width = buttonRequestWeighting.Width + buttonRequestWeighting.Left - textBoxRequestWeighting.Left;
            if(dlg.Display() == System.Windows.Forms.DialogResult.OK) {
                this.textBoxRequestWeighting.Text = request.weighting;
            }
        }
        #endregion

        /// <summary>
        /// Each list gets its item type as Tag, read by the context menu popup, and this editor as
        /// its editor. Each group box keeps its designer caption in Tag, so ShowFocusMark can
        /// restore captions before adding a mark.
        /// </summary>
        private void SDBRequestEditor_Load(object sender, System.EventArgs e) {
            listViewRequestPages.Tag = ESDBRequestItemType.PAGE;
            listViewRequestPages.editor = this;
            listViewRequestLines.Tag = ESDBRequestItemType.LINE;
            listViewRequestLines.editor = this;
            listViewRequestColumns.Tag = ESDBRequestItemType.COLUMN;
            listViewRequestColumns.editor = this;

            this.groupBoxRequestLines.Tag = this.groupBoxRequestLines.Text;
            this.groupBoxRequestColumns.Tag = this.groupBoxRequestColumns.Text;
            this.groupBoxRequestPages.Tag = this.groupBoxRequestPages.Text;
            this.textBoxRequestName.Focus();
        }

        /// <summary>
        /// Runs on every keystroke and also when DoRefreshDisplay sets the text, writing the title
        /// into the panel's current request at once.
        /// </summary>
        private void textBoxRequestName_TextChanged(object sender, System.EventArgs e) {
            this.m_requestPanel.currentRequest.title = this.textBoxRequestName.Text;
        }

        private void textBoxRequestUnivers_TextChanged(object sender, System.EventArgs e) {
            this.m_requestPanel.currentRequest.universe = this.textBoxRequestUniverse.Text;
        }

        #region focus marking columns
        /// <summary>
        /// Restores all three captions from the text saved in Load, then appends "(*)" to the box
        /// of the given type. Calling it repeatedly therefore never stacks marks, and a type other
        /// than the three leaves every box unmarked.
        /// </summary>
        public void ShowFocusMark(ESDBRequestItemType type) {
            groupBoxRequestLines.Text    = (string)groupBoxRequestLines.Tag;
            groupBoxRequestColumns.Text  = (string)groupBoxRequestColumns.Tag;
            groupBoxRequestPages.Text    = (string)groupBoxRequestPages.Tag;
            switch(type) {
                case ESDBRequestItemType.LINE:   groupBoxRequestLines.Text += "(*)"; break;
                case ESDBRequestItemType.PAGE:   groupBoxRequestPages.Text += "(*)";  break;
                case ESDBRequestItemType.COLUMN: groupBoxRequestColumns.Text += "(*)"; break;
            }
        }
        #endregion

        /// <summary>
        /// BeginUpdate and EndUpdate suppress repainting while every item's page break flag
        /// changes; Refresh then redraws the list once. The `as` cast yields null for a list of
        /// another type, so nothing happens then.
        /// </summary>
        private void menuItemRequestItemCheckAll_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = this.GetActiveList() as SDBListViewRequestItems;
            if(list != null) {
                list.BeginUpdate();
                list.CheckPageBreakForAll();
                list.EndUpdate();
                list.Refresh();
            }
        }

        private void menuItemRequestItemUncheckAll_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = this.GetActiveList() as SDBListViewRequestItems;
            if(list != null) {
                list.BeginUpdate();
                list.UncheckPageBreakForAll();
                list.EndUpdate();
                list.Refresh();
            }
        }

        /// <summary>
        /// Needs a selected item. The filter editor opens only when the item's variable exists in
        /// its study and the study has labels for that variable's label set. After OK the list is
        /// updated to redraw the item.
        /// </summary>
        private void menuItemRequestItemFilter_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if((list != null) && (list.SelectedItems.Count > 0)) {
                SDBRequestItem item = list.GetSelectedRequestItem();
                if(item != null) {
                    Sytaria.Study.SDBStudy study = item.request.study;
                    Sytaria.Study.SDBVariable var = study.GetVariable(item.variable);
                    if((var != null) && (study.GetLabels(var.labels) != null)) {
                        FRequestItemFilterEditor editor = new FRequestItemFilterEditor(item);
                        if(editor.ShowDialog() == DialogResult.OK) {
                            list.Update();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Without a dialog, empties the selected item's label filter and sets excludeSelection to
        /// true, then updates the list.
        /// </summary>
        private void menuItemResetFilter_Click(object sender, System.EventArgs e) {
            SDBListViewRequestItems list = (SDBListViewRequestItems)this.GetActiveList();
            if((list != null) && (list.SelectedItems.Count > 0)) {
                SDBRequestItem item = list.GetSelectedRequestItem();
                if(item != null) {
                    item.labelsFilter.labels.Clear();
                    item.labelsFilter.excludeSelection = true;
                    list.Update();
                }
            }
        }

        /// <summary>
        /// Same placement as the weighting dialog, below the universe box. The universe box itself
        /// is passed to the dialog, and on OK the box is refilled from request.universe.
        /// </summary>
        private void buttonRequestUnivers_Click(object sender, System.EventArgs e) {
            SDBRequest request = listViewRequestPages.request;
            FRequestUniversDlg dlg = new FRequestUniversDlg(request, textBoxRequestUniverse);
            System.Drawing.Point pos = this.textBoxRequestUniverse.Parent.PointToScreen(textBoxRequestUniverse.Location);
            pos.Y += this.textBoxRequestUniverse.Height + 4;
            dlg.Location = pos;
            dlg.Width = buttonRequestUnivers.Width + buttonRequestUnivers.Left - textBoxRequestUniverse.Left;
            if(dlg.Display() == System.Windows.Forms.DialogResult.OK) {
                this.textBoxRequestUniverse.Text = request.universe;
            }
        }
    }
}
