/*
 * Draws a table model (SDBTableSettings) on a double-buffered user control and lets the user
 * scroll it and resize its header areas by dragging their borders. Painting passes the two
 * scroll-bar values to the table as offsets, and SetTable sizes the scroll ranges from the header
 * entry counts. Mouse handling works in three steps that share m_mouseCtxt. MouseMove and
 * MouseDown call Locate to find which border is under the pointer, MouseDown records the start
 * point and arms a drag, and MouseUp applies the drag distance to the matching header size and
 * repaints. Keyboard, wheel and context-menu commands scroll the view, open dialogs on the table
 * data, or ask the parent viewer to refresh.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation {
    public class SDBUCTableEditor : UserControl {

        /// <summary>
        /// Drag state shared by Locate, SetCursor and the mouse handlers. Locate rewrites the hit
        /// fields on each call, while the press position and the activated flag are kept until
        /// MouseUp or MouseLeave.
        /// </summary>
        protected struct MouseContext {

            public MouseButtons button;
            /// <summary>
            /// Pointer position at MouseDown; MouseUp subtracts it from the release position to get
            /// the drag distance.
            /// </summary>
            public int X;
            public int Y;
            /// <summary>
            /// Set from a MouseDown on a border until the next MouseUp or MouseLeave. While it is
            /// set, MouseMove stops re-locating, so the border hit at press time is the one that
            /// gets resized.
            /// </summary>
            public bool activated;
            /// <summary>
            /// Column header cell whose right edge is within m_sensitivity of the pointer, or null.
            /// </summary>
            public SDBTableCell vCell;
            /// <summary>
            /// Row header cell whose bottom edge is within m_sensitivity of the pointer, or null.
            /// </summary>
            public SDBTableCell hCell;
            /// <summary>
            /// True when the pointer is on the bottom boundary of one of the top header rows; row
            /// then holds that row's index.
            /// </summary>
            public bool inVHeader;
            /// <summary>
            /// True when the pointer is on the right edge of the row header area, at
            /// hHeader.uWidth.
            /// </summary>
            public bool inHHeader;
            public int row;

        }

        /// <summary>
        /// Pixel tolerance. A border counts as hit only when the pointer is strictly closer than
        /// this, and a resize is applied only if the resulting size stays above it.
        /// </summary>
        private static int m_sensitivity = 4;

        private System.ComponentModel.Container components = null;
        private System.Drawing.Font m_font;
        private SDBUCTableEditor.MouseContext m_mouseCtxt;

        private VScrollBar vScrollBar;
        private HScrollBar hScrollBar;

        /// <summary>
        /// Table being displayed. While it is null nothing is painted and mouse presses are
        /// ignored; the menu commands read m_table.data or m_table.request and so need it set.
        /// </summary>
        private SDBTableSettings m_table;

        private ContextMenu contextMenu;
        private MenuItem menuItemTableSettings;
        private MenuItem menuItemPageSettings;
        private MenuItem menuItemPageIndex;
        private MenuItem menuItem4;
        private MenuItem menuItemGammaTest;
        private MenuItem menuItem1;
        private MenuItem menuItemRefresh;
        private MenuItem menuItem2;
        private MenuItem menuItemExecute;
        private MenuItem menuItemChi2Test;

        #region Constructor - Destructor

        public SDBUCTableEditor() {

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint and DoubleBuffer keeps all drawing in the Paint
            // handler and sends it through an off-screen buffer, so the frequent Refresh calls
            // during scrolling do not flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();

            m_font = new System.Drawing.Font("Arial", 8);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
                // The font is created by the constructor, so it is released here together with the
                // designer components.
                m_font.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows.Forms code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDBUCTableEditor));
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemExecute = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemTableSettings = new System.Windows.Forms.MenuItem();
            this.menuItemPageSettings = new System.Windows.Forms.MenuItem();
            this.menuItemPageIndex = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemGammaTest = new System.Windows.Forms.MenuItem();
            this.menuItemChi2Test = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemRefresh = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            resources.ApplyResources(this.vScrollBar, "vScrollBar");
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.Enter += new System.EventHandler(this.vScrollBar_Enter);
            // 
            // hScrollBar
            // 
            resources.ApplyResources(this.hScrollBar, "hScrollBar");
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.Enter += new System.EventHandler(this.hScrollBar_Enter);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemExecute,
            this.menuItem2,
            this.menuItemTableSettings,
            this.menuItemPageSettings,
            this.menuItemPageIndex,
            this.menuItem4,
            this.menuItemGammaTest,
            this.menuItemChi2Test,
            this.menuItem1,
            this.menuItemRefresh});
            // 
            // menuItemExecute
            // 
            this.menuItemExecute.Index = 0;
            resources.ApplyResources(this.menuItemExecute, "menuItemExecute");
            this.menuItemExecute.Click += new System.EventHandler(this.menuItemExecute_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItemTableSettings
            // 
            this.menuItemTableSettings.Index = 2;
            resources.ApplyResources(this.menuItemTableSettings, "menuItemTableSettings");
            this.menuItemTableSettings.Click += new System.EventHandler(this.menuItemTableSettings_Click);
            // 
            // menuItemPageSettings
            // 
            this.menuItemPageSettings.Index = 3;
            resources.ApplyResources(this.menuItemPageSettings, "menuItemPageSettings");
            this.menuItemPageSettings.Click += new System.EventHandler(this.menuItemPageSettings_Click);
            // 
            // menuItemPageIndex
            // 
            this.menuItemPageIndex.Index = 4;
            resources.ApplyResources(this.menuItemPageIndex, "menuItemPageIndex");
            this.menuItemPageIndex.Click += new System.EventHandler(this.menuItemPageIndex_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 5;
            resources.ApplyResources(this.menuItem4, "menuItem4");
            // 
            // menuItemGammaTest
            // 
            this.menuItemGammaTest.Index = 6;
            resources.ApplyResources(this.menuItemGammaTest, "menuItemGammaTest");
            this.menuItemGammaTest.Click += new System.EventHandler(this.menuItemGammaTest_Click);
            // 
            // menuItemChi2Test
            // 
            this.menuItemChi2Test.Index = 7;
            resources.ApplyResources(this.menuItemChi2Test, "menuItemChi2Test");
            this.menuItemChi2Test.Click += new System.EventHandler(this.menuItemChi2Test_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 8;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemRefresh
            // 
            this.menuItemRefresh.Index = 9;
            resources.ApplyResources(this.menuItemRefresh, "menuItemRefresh");
            this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.ContextMenu = this.contextMenu;
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Name = "SDBUCTableEditor";
            this.Click += new System.EventHandler(this.SDBUCTableEditor_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SDBUCTableEditor_Paint);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SDBUCTableEditor_Layout);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SDBUCTableEditor_MouseDown);
            this.MouseLeave += new System.EventHandler(this.SDBUCTableEditor_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SDBUCTableEditor_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SDBUCTableEditor_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.SDBUCTableEditor_MouseWheel);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The scroll values are counted in header entries, not pixels, because SetTable sizes the
        /// ranges by entry count. They are passed together with the full control size.
        /// </summary>
        private void SDBUCTableEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            int vertical = vScrollBar.Value;
            int horizontal = hScrollBar.Value;
            if (m_table != null) {
                m_table.PaintToScreen(e.Graphics, 0, 0, this.Width, this.Height, vertical, horizontal);
            }
        }
        #endregion

        #region Mouse Management

        /// <summary>
        /// Hit-tests the pointer against every draggable border and stores the result in
        /// m_mouseCtxt. Callers must make sure m_table is not null.
        /// </summary>
        private void Locate(int X, int Y) {
            m_mouseCtxt.hCell = null;
            m_mouseCtxt.vCell = null;
            m_mouseCtxt.inVHeader = false;
            m_mouseCtxt.inHHeader = false;

            // The top header rows are tested only when Y lies above their total height tHeight
            // plus the tolerance.
            if (Y < m_table.vHeader.tHeight + m_sensitivity) {
                int row;
                int bottom = 0;
                // Walks rows 0 to 3 and sums the heights of the visible ones to get each row's
                // bottom edge; hidden rows add nothing. Example with m_sensitivity 4 and visible
                // heights 20 and 18: the edges are at 20 and 38, so Y = 36 selects row 1.
                for (row = 0; row < 4; row++) {
                    if (m_table.vHeader.visible(row)) {
                        bottom += m_table.vHeader.height(row);
                        if (Math.Abs(bottom - Y) < m_sensitivity) {
                            m_mouseCtxt.inVHeader = true;
                            m_mouseCtxt.row = row;
                            break;
                        }
                    }
                }
            }
            // Column edges are tested at any Y, so a hit here can combine with a row-edge hit
            // below to give a corner drag.
            foreach (SDBTableCell headerCell in m_table.vHeader.visibleCells) {
                int right = headerCell.X + headerCell.W;
                if (Math.Abs(X - right) < m_sensitivity) {
                    m_mouseCtxt.vCell = headerCell;
                    break;
                }
            }
            // The row-header width boundary takes priority over row edges: returning here leaves
            // hCell null, so only the width is dragged.
            if (Math.Abs(X - m_table.hHeader.uWidth) < m_sensitivity) {
                m_mouseCtxt.inHHeader = true;
                return;
            }
            // Takes the first row header cell whose bottom edge is within tolerance and stops
            // there.
            foreach (SDBTableCell headerCell in m_table.hHeader.visibleCells) {
                int bottom = headerCell.Y + headerCell.H;
                if (Math.Abs(Y - bottom) < m_sensitivity) {
                    m_mouseCtxt.hCell = headerCell;
                    return;
                }
            }
        }

        /// <summary>
        /// Picks the cursor from the last Locate result. A column edge and a row edge together give
        /// the diagonal cursor, a row edge or a top-header row boundary gives the vertical one, and
        /// a column edge or the row-header width boundary gives the horizontal one.
        /// </summary>
        public void SetCursor() {
            SDBTableCell vCell = m_mouseCtxt.vCell;
            SDBTableCell hCell = m_mouseCtxt.hCell;
            if ((vCell != null) && (hCell != null)) {
                this.Cursor = Cursors.SizeNWSE;
            } else if ((hCell != null) || m_mouseCtxt.inVHeader) {
                this.Cursor = Cursors.SizeNS;
            } else if ((vCell != null) || m_mouseCtxt.inHHeader) {
                this.Cursor = Cursors.SizeWE;
            } else {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Hover feedback only. It is skipped during a drag so the press-time hit is not
        /// overwritten, and it waits until both headers have visible cells.
        /// </summary>
        private void SDBUCTableEditor_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (!m_mouseCtxt.activated && m_table != null && m_table.vHeader.visibleCells.Count > 0 && m_table.hHeader.visibleCells.Count > 0) {
                Locate(e.X, e.Y);
                SetCursor();
            }
        }

        /// <summary>
        /// Every press records the button and position, but only a press near a border arms a drag.
        /// </summary>
        private void SDBUCTableEditor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (m_table == null) {
                return;
            }
            Locate(e.X, e.Y);
            if (m_mouseCtxt.inVHeader || m_mouseCtxt.inHHeader || m_mouseCtxt.vCell != null || m_mouseCtxt.hCell != null) {
                SetCursor();
                m_mouseCtxt.activated = true;
            }
            m_mouseCtxt.button = e.Button;
            m_mouseCtxt.X = e.X;
            m_mouseCtxt.Y = e.Y;
        }

        /// <summary>
        /// Resizes by the drag distance, release minus press. Example: hHeader.uWidth 100, pressed
        /// at X 100 and released at X 10 gives 100 - 90 = 10 &gt; 4, so the width becomes 10;
        /// releasing at X 0 would give 0 and the width stays.
        /// </summary>
        private void SDBUCTableEditor_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (m_mouseCtxt.activated) {
                // The two header-area cases exclude each other, but the column-edge and row-edge
                // cases below are checked separately, so a corner drag changes both.
                if (m_mouseCtxt.inVHeader) {
                    if (m_table.vHeader.height(m_mouseCtxt.row) + e.Y - m_mouseCtxt.Y > m_sensitivity) {
                        m_table.vHeader.height(m_mouseCtxt.row, e.Y - m_mouseCtxt.Y);
                    }
                } else if (m_mouseCtxt.inHHeader) {
                    if (m_table.hHeader.uWidth + e.X - m_mouseCtxt.X > m_sensitivity) {
                        m_table.hHeader.uWidth += e.X - m_mouseCtxt.X;
                    }
                }
                if (m_mouseCtxt.vCell != null) {
                    // Dragging any column edge changes the single vHeader.uWidth value, not a
                    // width stored on that cell.
                    if (m_table.vHeader.uWidth + e.X - m_mouseCtxt.X > m_sensitivity) {
                        m_table.vHeader.uWidth += e.X - m_mouseCtxt.X;
                    }
                }
                if (m_mouseCtxt.hCell != null) {
                    // Final rows are sized by finalHeight() and other rows by the height of their
                    // stage, so the guard reads the matching current height before passing on the
                    // drag distance.
                    if ((m_mouseCtxt.hCell.data.final ? m_table.hHeader.finalHeight() :  m_table.hHeader.height(m_mouseCtxt.hCell.data.stage)) + e.Y - m_mouseCtxt.Y > m_sensitivity) {
                        m_table.hHeader.height(m_mouseCtxt.hCell.data.final, m_mouseCtxt.hCell.data.stage, e.Y - m_mouseCtxt.Y);
                    }
                }
                // Disarms the drag and repaints at once so the new sizes show immediately.
                m_mouseCtxt.activated = false;
                this.Refresh();
            }
        }

        /// <summary>
        /// Leaving the control cancels any drag, so releasing the button outside it changes
        /// nothing.
        /// </summary>
        private void SDBUCTableEditor_MouseLeave(object sender, System.EventArgs e) {
            m_mouseCtxt.activated = false;
            this.Cursor = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// A negative Delta, with the wheel turned toward the user, scrolls down. Example with 3
        /// lines per notch, Value 38, Maximum 50 and LargeChange 10: 41 is clamped to 40. Scrolling
        /// up from 2 gives -1, which is clamped to Minimum.
        /// </summary>
        private void SDBUCTableEditor_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
            int nbLines = SystemInformation.MouseWheelScrollLines;
            if (e.Delta < 0) {
                nbLines += vScrollBar.Value;
                if (nbLines > vScrollBar.Maximum - vScrollBar.LargeChange) {
                    nbLines = vScrollBar.Maximum - vScrollBar.LargeChange;
                }
            } else {
                nbLines = vScrollBar.Value - nbLines;
                if (nbLines < vScrollBar.Minimum) {
                    nbLines = vScrollBar.Minimum;
                }
            }
            vScrollBar.Value = nbLines;
            this.Refresh();
        }

        /// <summary>
        /// Places the scroll bars along the bottom and right edges, shortening each by the other's
        /// thickness when the other is visible so they do not overlap in the corner.
        /// </summary>
        private void SDBUCTableEditor_Layout(object sender, System.Windows.Forms.LayoutEventArgs e) {
            if (vScrollBar.Visible) {
                hScrollBar.Width = this.Width - vScrollBar.Width;
            } else {
                hScrollBar.Width = this.Width;
            }
            if (hScrollBar.Visible) {
                vScrollBar.Height = this.Height - hScrollBar.Height;
            } else {
                vScrollBar.Height = this.Height;
            }
            hScrollBar.Left = 0;
            hScrollBar.Top = this.Height - hScrollBar.Height;
            vScrollBar.Left = this.Width - vScrollBar.Width;
            vScrollBar.Top = 0;
        }

        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
            this.Refresh();
        }

        private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
            this.Refresh();
        }

        private void SDBUCTableEditor_Click(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Hands focus back to the control so arrow and page keys keep reaching ProcessDialogKey
        /// instead of moving the scroll bar directly.
        /// </summary>
        private void vScrollBar_Enter(object sender, System.EventArgs e) {
            this.Focus();
        }

        private void hScrollBar_Enter(object sender, System.EventArgs e) {
            this.Focus();
        }

        /// <summary>
        /// Returning false for the arrow keys, the Control+arrow keys and the page keys keeps them
        /// out of normal key input so they reach ProcessDialogKey; every other key is reported as
        /// input for this control.
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            switch (keyData) {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Control | Keys.Left:
                case Keys.Control | Keys.Up:
                case Keys.Control | Keys.Right:
                case Keys.Control | Keys.Down:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Plain and Control arrows both scroll by one step; returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            switch (keyData) {
                case Keys.Control | Keys.Up:
                    this.ScrollUp();
                    break;
                case Keys.Control | Keys.Down:
                    this.ScrollDown();
                    break;
                case Keys.Control | Keys.Right:
                    this.ScrollRight();
                    break;
                case Keys.Control | Keys.Left:
                    this.ScrollLeft();
                    break;
                case Keys.Left:
                    this.ScrollLeft();
                    break;
                case Keys.Right:
                    this.ScrollRight();
                    break;
                case Keys.Down:
                    this.ScrollDown();
                    break;
                case Keys.Up:
                    this.ScrollUp();
                    break;
                case Keys.PageDown:
                    this.ScrollPageDown();
                    break;
                case Keys.PageUp:
                    this.ScrollPageUp();
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false without calling the base method, so no command shortcut is consumed here
        /// and the key goes on to IsInputKey and ProcessDialogKey.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            return false;
        }

        private void ScrollPageDown() {
            try {
                // A page is one less than the number of visible row entries, so the last row shown
                // stays on screen; with 12 visible the step is 11. With one visible row or none,
                // LargeChange is used instead.
                int step = m_table.hHeader.visibleCells.Count - 1;
                if (step <= 0) {
                    step = vScrollBar.LargeChange;
                }
                int page = vScrollBar.Value + step;
                // Near the end, the value jumps straight to the highest value a user can reach.
                if (page > (vScrollBar.Maximum - vScrollBar.LargeChange)) {
                    page = vScrollBar.Maximum - vScrollBar.LargeChange;
                }
                vScrollBar.Value = page;
                this.Refresh();
            }
            catch (Exception error) {
                // Any failure, such as m_table being null, is logged with the method name instead
                // of escaping the key handler.
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollPageDown", 532);
            }
        }

        private void ScrollDown() {
            try {
                if (vScrollBar.Value <= (vScrollBar.Maximum - vScrollBar.LargeChange)) {
                    ++vScrollBar.Value;
                    this.Refresh();
                }
            }
            catch (Exception error) {
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollDown", 548);
            }
        }

        private void ScrollPageUp() {
            try {
                int step = m_table.hHeader.visibleCells.Count - 1;
                if (step <= 0) {
                    step = vScrollBar.LargeChange;
                }
                // Uses the same step as ScrollPageDown, clamped at Minimum.
                int page = vScrollBar.Value - step;
                if (page < vScrollBar.Minimum) {
                    page = vScrollBar.Minimum;
                }
                vScrollBar.Value = page;
                this.Refresh();
            }
            catch (Exception error) {
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollPageUp", 571);
            }
        }

        private void ScrollUp() {
            try {
                if (vScrollBar.Value > vScrollBar.Minimum) {
                    --vScrollBar.Value;
                    this.Refresh();
                }
            }
            catch (Exception error) {
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollUp", 587);
            }
        }

        private void ScrollLeft() {
            try {
                if (hScrollBar.Value > hScrollBar.Minimum) {
                    --hScrollBar.Value;
                    this.Refresh();
                }
            }
            catch (Exception error) {
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollLeft", 603);
            }
        }

        private void ScrollRight() {
            try {
                if (hScrollBar.Value <= (hScrollBar.Maximum - hScrollBar.LargeChange)) {
                    ++hScrollBar.Value;
                    this.Refresh();
                }
            }
            catch (Exception error) {
                Utils.Logger.Error(error.ToString(), "C:\\Projects\\Dev\\Cotab\\Sytaria.Engine\\Presentation\\SDBUCTableEditor.cs", "ScrollRight", 619);
            }
        }

        public SDBTableSettings table {
            get {
                return m_table;
            }
            set {
                SetTable(value);
            }
        }

        /// <summary>
        /// Resets both bars to 0 so the new table is shown from its first entry. Each range is
        /// sized from an entry count plus LargeChange: column entries (vHeader) for the horizontal
        /// bar and row entries (hHeader) for the vertical bar. Example: 30 row entries with
        /// LargeChange 10 give a vertical Maximum of 40. This method does not repaint, and passing
        /// null leaves the bars unchanged.
        /// </summary>
        public void SetTable(SDBTableSettings table) {

            m_table = table;
            if (m_table != null) {
                hScrollBar.Value = 0;
                hScrollBar.Maximum = m_table.vHeader.allCells.Count + hScrollBar.LargeChange;
                vScrollBar.Value = 0;
                vScrollBar.Maximum = m_table.hHeader.allCells.Count + vScrollBar.LargeChange;
            }
        }

        private void menuItemTableSettings_Click(object sender, System.EventArgs e) {
            // Needs the control to sit directly inside an SDBRequestViewer, since the cast throws
            // otherwise. The viewer's request panel is passed to the dialog, which opens on its
            // table page.
            SDBRequestViewer viewer = (SDBRequestViewer)this.Parent;
            FTableSettingsDlg dlg = new FTableSettingsDlg(FTableSettingsDlg.startupPage.table, m_table.data, viewer.requestPanel);
            dlg.ShowDialog();
        }

        private void menuItemPageSettings_Click(object sender, System.EventArgs e) {
            // Opens the same dialog on its page settings, without a request panel.
            FTableSettingsDlg dlg = new FTableSettingsDlg(FTableSettingsDlg.startupPage.page, m_table.data, null);
            dlg.ShowDialog();
        }

        private void menuItemPageIndex_Click(object sender, System.EventArgs e) {
            FTableIndexDlg dlg = new FTableIndexDlg(m_table.data);
            dlg.ShowDialog();
        }

        private void menuItemGammaTest_Click(object sender, System.EventArgs e) {
            FGammaTest dlg = new FGammaTest(m_table.data);
            dlg.ShowDialog();
        }

        private void menuItemRefresh_Click(object sender, System.EventArgs e) {
            SDBRequestViewer viewer = (SDBRequestViewer)this.Parent;
            viewer.DoRefreshDisplay(true);
        }

        /// <summary>
        /// Runs the table's request through its own study and then refreshes the parent viewer so
        /// the new results are drawn. Like the other viewer commands, it needs an SDBRequestViewer
        /// as Parent.
        /// </summary>
        private void menuItemExecute_Click(object sender, System.EventArgs e) {
            Requests.SDBRequest request = m_table.request;
            request.study.ExecuteRequest(request);
            SDBRequestViewer viewer = (SDBRequestViewer)this.Parent;
            viewer.DoRefreshDisplay(true);
        }

        private void menuItemChi2Test_Click(object sender, System.EventArgs e) {
            FChi2Test dlg = new FChi2Test(m_table.data);
            dlg.ShowDialog();
        }
    }
}
