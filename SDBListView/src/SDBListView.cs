using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    /// <summary>
    /// Owner-drawn list view where each row's Tag is an SDBListViewItemWrapper and each cell is
    /// drawn and edited by the editor the row's template gives for its column. Subclasses tie the
    /// rows to their data through NewTag, CloneTag, DeleteTag, Swap, ResetItem and PasteObject.
    /// </summary>
    public class SDBListView : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Column filters, keyed by column index.
        /// </summary>
        protected Hashtable m_filters = new Hashtable();
        protected SDBListViewColumnHeader m_header;
        protected int m_selectedColumn = 0;
        protected SDBListViewEditor m_currentEditor;

        // Rows the filters took out, each with the index it had, so Reload can put them back.
        private ArrayList m_masked = new ArrayList();

        // Find and replace: the cells found by the last FindMatches and the one shown now.
        private ArrayList m_matches = new ArrayList();
        private int m_matchIndex = -1;
        private String m_findWhat = "";
        private int m_findMode = MATCH_PART;
        private int m_headerHeight = 0;

        /// <summary>
        /// Ways FindMatches compares a cell with the searched text (the match combo's index).
        /// </summary>
        public const int MATCH_PART = 0;
        public const int MATCH_WHOLE = 1;
        public const int MATCH_START = 2;

        public int selectedColumn
        {
            get { return m_selectedColumn; }
            set { m_selectedColumn = value; }
        }

        private bool m_allowReplace = false;
        private FFindAndReplace m_find = null;
        private EventHandler m_deleteTagEvent = null;
        private EventHandler m_newTagEvent = null;
        private MeasureItemEventHandler m_measureItem = null;

        /// <summary>
        /// Whether the find dialog (Ctrl+F) also offers Replace.
        /// </summary>
        public bool AllowReplace
        {
            get { return m_allowReplace; }
            set { m_allowReplace = value; }
        }

        /// <summary>
        /// The find dialog open on this list, null when none.
        /// </summary>
        public FFindAndReplace Find
        {
            get { return m_find; }
            set { m_find = value; }
        }

        /// <summary>
        /// Called after rows were deleted.
        /// </summary>
        public EventHandler DeleteTagEvent
        {
            get { return m_deleteTagEvent; }
            set { m_deleteTagEvent = value; }
        }

        /// <summary>
        /// Called after a new row was inserted.
        /// </summary>
        public EventHandler NewTagEvent
        {
            get { return m_newTagEvent; }
            set { m_newTagEvent = value; }
        }

        /// <summary>
        /// Asked for the row height when the list is created.
        /// </summary>
        public MeasureItemEventHandler MeasureItem
        {
            get { return m_measureItem; }
            set { m_measureItem = value; }
        }

        /// <summary>
        /// Horizontal scroll offset: the cells are drawn in content coordinates, this far left of
        /// the client ones.
        /// </summary>
        public int XOrg
        {
            get { return Items.Count > 0 ? -GetItemRect(0).X : 0; }
        }

        public void SetBackColor(Color color)
        {
            BackColor = color;
            Invalidate();
        }

        public void SetSelectedColumn(int column)
        {
            m_selectedColumn = column;
            Invalidate();
        }

        public SDBListViewColumnHeader externalHeader
        {
            get
            {
                if (m_header == null)
                    m_header = new SDBListViewColumnHeader(this);
                return m_header;
            }
        }

        /// <summary>
        /// Height of the column header as last painted (used where the header window cannot be
        /// asked, as under Mono).
        /// </summary>
        public int headerHeight
        {
            get { return m_headerHeight > 0 ? m_headerHeight : Font.Height + 5; }
        }

        public SDBListView()
        {
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            HideSelection = false;
            OwnerDraw = true;
            DoubleBuffered = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_header != null)
                m_header.ReleaseHandle();
            m_header = new SDBListViewColumnHeader(this);
            if (m_measureItem != null)
            {
                Graphics g = CreateGraphics();
                MeasureItemEventArgs args = new MeasureItemEventArgs(g, 0, Font.Height + 2);
                m_measureItem(this, args);
                g.Dispose();
                // A list view takes its row height from its small image list.
                if (args.ItemHeight > Font.Height + 2 && SmallImageList == null)
                {
                    ImageList rows = new ImageList();
                    rows.ImageSize = new Size(1, Math.Min(args.ItemHeight, 256));
                    SmallImageList = rows;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_header != null)
            {
                m_header.ReleaseHandle();
                m_header = null;
            }
            base.Dispose(disposing);
        }

        #region rows and cells

        public SDBListViewItemWrapper GetWrapper(int line)
        {
            if (line < 0 || line >= Items.Count)
                return null;
            return Items[line].Tag as SDBListViewItemWrapper;
        }

        public SDBListViewEditor GetEditor(int line, int column)
        {
            SDBListViewItemWrapper w = GetWrapper(line);
            if (w == null)
                return null;
            return w.GetEditor(line, column);
        }

        /// <summary>
        /// Left edge (relative to the list's client area, scrolling included) and width of a
        /// column.
        /// </summary>
        public void GetColumnSize(int index, ref int x, ref int w)
        {
            x = 0;
            w = 0;
            if (Items.Count > 0)
                x = GetItemRect(TopItem != null ? TopItem.Index : 0).X;
            for (int i = 0; i < Columns.Count && i < index; i++)
                x += Columns[i].Width;
            if (index >= 0 && index < Columns.Count)
                w = Columns[index].Width;
        }

        /// <summary>
        /// Column under a client x position, -1 when there is none.
        /// </summary>
        public int GetColumnAt(int mx)
        {
            int x = 0;
            int w = 0;
            for (int i = 0; i < Columns.Count; i++)
            {
                GetColumnSize(i, ref x, ref w);
                if (mx >= x && mx < x + w)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The selected row, its wrapper and the selected column; false when no row is selected.
        /// </summary>
        public bool GetCurrentTag(ref int line, ref int column, ref SDBListViewItemWrapper wrapper)
        {
            if (SelectedIndices.Count == 0)
                return false;
            line = SelectedIndices[0];
            column = m_selectedColumn;
            wrapper = GetWrapper(line);
            return wrapper != null;
        }

        /// <summary>
        /// Index of the row holding o, -1 when none does.
        /// </summary>
        public int FindObject(object o)
        {
            for (int line = 0; line < Items.Count; line++)
            {
                SDBListViewItemWrapper w = GetWrapper(line);
                if (w != null && w.data == o)
                    return line;
            }
            return -1;
        }

        /// <summary>
        /// Opens or closes a row with children: its children's rows are put in or taken out just
        /// below it.
        /// </summary>
        public void Toggle(int line)
        {
            SDBListViewItemWrapper w = GetWrapper(line);
            if (w == null || !w.HasChildren())
                return;
            int n = w.ChildrenCount();
            BeginUpdate();
            if (w.IsExpanded())
            {
                for (int k = 0; k < n && line + 1 < Items.Count; k++)
                    Items.RemoveAt(line + 1);
            }
            else
            {
                for (int k = 0; k < n; k++)
                {
                    SDBListViewItemWrapper child = w.WrappedChildAt(k);
                    child.first = (k == 0);
                    child.last = (k == n - 1);
                    ListViewItem item = new ListViewItem("");
                    item.Tag = child;
                    Items.Insert(line + 1 + k, item);
                }
            }
            w.Toggle();
            EndUpdate();
            Invalidate();
        }

        private SDBListViewEditor SelectedEditor(int column)
        {
            int line = SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;
            return GetEditor(line, column);
        }

        public bool AllowCopy(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.AllowCopy();
        }

        public bool AllowPaste(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.AllowPaste();
        }

        public bool AllowReset(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.AllowReset();
        }

        /// <summary>
        /// Insertion is refused only by the editor of the selected row (any row may be added to an
        /// empty list or one with no selection).
        /// </summary>
        public bool AllowInsert(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor == null || editor.AllowInsert();
        }

        public bool AllowDelete(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.AllowDelete();
        }

        public bool AllowDuplicate(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.AllowDuplicate();
        }

        public bool isCheckBox(int column)
        {
            SDBListViewEditor editor = SelectedEditor(column);
            return editor != null && editor.isCheckBox();
        }

        public virtual object GetValue(int line, int column)
        {
            SDBListViewItemWrapper w = GetWrapper(line);
            return w == null ? null : w.GetValue(column);
        }

        /// <summary>
        /// Sets a cell through its editor, as an edit would, and repaints the row.
        /// </summary>
        public virtual void SetValue(int line, int column, object value)
        {
            SDBListViewItemWrapper w = GetWrapper(line);
            SDBListViewEditor editor = GetEditor(line, column);
            if (w != null && editor != null)
            {
                editor.SetValue(line, column, w, value);
                Invalidate(GetItemRect(line));
            }
        }

        public virtual SDBListViewItemTemplate GetDefaultTemplate()
        {
            return null;
        }

        public virtual void Reload()
        {
            // Puts back the rows the filters took out, at the places they had.
            for (int i = 0; i < m_masked.Count; i++)
            {
                object[] m = (object[])m_masked[i];
                int index = Math.Min((int)m[0], Items.Count);
                Items.Insert(index, (ListViewItem)m[1]);
            }
            m_masked.Clear();
            Invalidate();
        }

        public virtual void Reload(int line)
        {
            Reload();
            if (line >= 0 && line < Items.Count)
            {
                SelectedItems.Clear();
                Items[line].Selected = true;
                Items[line].Focused = true;
                EnsureVisible(line);
            }
        }

        #endregion

        #region drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            m_headerHeight = e.Bounds.Height;
            externalHeader.DrawHeader(e.Graphics, e.Bounds.X, e.Bounds.Height, e.Header);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (View != View.Details)
            {
                e.DrawDefault = true;
                return;
            }
            int line = e.ItemIndex;
            SDBListViewItemWrapper data = e.Item.Tag as SDBListViewItemWrapper;
            bool selected = e.Item.Selected;
            Brush back = new SolidBrush(selected ? SystemColors.Highlight : BackColor);
            Brush fore = new SolidBrush(selected ? SystemColors.HighlightText : ForeColor);
            e.Graphics.FillRectangle(back, e.Bounds);
            // The editors draw in content coordinates (see XOrg).
            System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(e.Bounds.X, 0);
            int x = 0;
            for (int column = 0; column < Columns.Count; column++)
            {
                int w = Columns[column].Width;
                Rectangle r = new Rectangle(x, e.Bounds.Y, w, e.Bounds.Height);
                SDBListViewEditor editor = data == null ? null : data.GetEditor(line, column);
                if (editor != null)
                {
                    editor.Draw(e.Graphics, Font, fore, r, line, column, data);
                }
                if (selected && column == m_selectedColumn)
                {
                    Rectangle f = r;
                    f.Width -= 1;
                    f.Height -= 1;
                    ControlPaint.DrawFocusRectangle(e.Graphics, f);
                }
                x += w;
            }
            e.Graphics.Restore(state);
            back.Dispose();
            fore.Dispose();
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // The whole row is drawn by OnDrawItem.
        }

        #endregion

        #region mouse and keys

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // As under Windows, a right button press focuses the list before its context menu.
            if (e.Button == MouseButtons.Right && !Focused)
                Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;
            ListViewItem item = GetItemAt(e.X, e.Y);
            int column = GetColumnAt(e.X);
            if (item == null || column < 0)
                return;
            // Without FullRowSelect (and always under Mono) a click beside the row's label leaves
            // it unselected: a plain click selects the row under the mouse.
            if (!item.Selected && ModifierKeys == Keys.None)
                SelectLine(item.Index);
            m_selectedColumn = column;
            SDBListViewItemWrapper data = item.Tag as SDBListViewItemWrapper;
            SDBListViewEditor editor = GetEditor(item.Index, column);
            if (editor != null)
            {
                int x = 0;
                int w = 0;
                GetColumnSize(column, ref x, ref w);
                editor.Click(x, w, e.X, e.Y, item.Index, column, data);
            }
            // An editor may have reloaded the list: the clicked row is then no longer in it.
            if (item.ListView == this)
                Invalidate(GetItemRect(item.Index));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            int column = GetColumnAt(e.X);
            if (item == null || column < 0)
                return;
            m_selectedColumn = column;
            SDBListViewEditor editor = GetEditor(item.Index, column);
            if (editor != null)
            {
                int x = 0;
                int w = 0;
                GetColumnSize(column, ref x, ref w);
                editor.DoubleClick(x, w, e.X, e.Y, item.Index, column, item.Tag as SDBListViewItemWrapper);
            }
        }

        /// <summary>
        /// A click on a filtered column's header opens its filter (or closes it when open), with
        /// the choices LoadFilters gathered.
        /// </summary>
        public void ColumnClicked(int column)
        {
            SDBListViewColumnFilter filter = (SDBListViewColumnFilter)m_filters[column];
            if (filter != null)
            {
                if (filter.Visible)
                {
                    filter.Close();
                }
                else
                {
                    filter.Display();
                }
            }
        }

        /// <summary>
        /// A typed character goes to the editor of the current cell, which first takes the cell
        /// (SetFocus), so typing starts an edit, a space toggles a check box or opens a list.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || SelectedIndices.Count == 0 || Char.IsControl(e.KeyChar))
                return;
            int line = SelectedIndices[0];
            SDBListViewEditor editor = GetEditor(line, m_selectedColumn);
            if (editor != null && editor.isEnabled(line, m_selectedColumn, GetWrapper(line)))
            {
                int x = 0;
                int w = 0;
                GetColumnSize(m_selectedColumn, ref x, ref w);
                Rectangle r = GetItemRect(line);
                editor.SetFocus(x, w, x, r.Y, line, m_selectedColumn, GetWrapper(line));
                editor.ForwardKey(e.KeyChar);
                e.Handled = true;
                Invalidate(r);
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (!Focused)
                return base.ProcessDialogKey(keyData);
            switch (keyData)
            {
                case Keys.Left:
                    GoLeft();
                    return true;
                case Keys.Right:
                    GoRight();
                    return true;
                case Keys.F2:
                    OpenEditor();
                    return true;
                case Keys.Delete:
                    Delete();
                    return true;
                case Keys.Control | Keys.C:
                    Copy();
                    return true;
                case Keys.Control | Keys.V:
                    Paste();
                    return true;
                case Keys.Control | Keys.F:
                case Keys.F3:
                    FindMatches(true, "", 0, "", MATCH_PART);
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Makes the column on the left the selected one.
        /// </summary>
        protected void GoLeft()
        {
            if (m_selectedColumn > 0)
            {
                m_selectedColumn--;
                Invalidate();
            }
        }

        /// <summary>
        /// Makes the column on the right the selected one.
        /// </summary>
        protected void GoRight()
        {
            if (m_selectedColumn < Columns.Count - 1)
            {
                m_selectedColumn++;
                Invalidate();
            }
        }

        /// <summary>
        /// Moves the selection left (lists of levels move the row itself up a level).
        /// </summary>
        protected virtual void MoveLeft()
        {
            GoLeft();
        }

        /// <summary>
        /// Moves the selection right (lists of levels move the row itself down a level).
        /// </summary>
        protected virtual void MoveRight()
        {
            GoRight();
        }

        /// <summary>
        /// Closes the open editor, if any, without taking its value.
        /// </summary>
        protected void CloseEditor()
        {
            if (m_currentEditor != null)
                m_currentEditor.Close();
            m_currentEditor = null;
            Invalidate();
        }

        /// <summary>
        /// Opens the editor of the selected cell as a double click on it would.
        /// </summary>
        public void OpenEditor()
        {
            if (SelectedIndices.Count == 0)
                return;
            int line = SelectedIndices[0];
            SDBListViewEditor editor = GetEditor(line, m_selectedColumn);
            if (editor != null)
            {
                int x = 0;
                int w = 0;
                GetColumnSize(m_selectedColumn, ref x, ref w);
                editor.DoubleClick(x, w, x + w, GetItemRect(line).Y, line, m_selectedColumn, GetWrapper(line));
            }
        }

        public void EditorOpened(SDBListViewEditor editor)
        {
            m_currentEditor = editor;
        }

        /// <summary>
        /// Called by an editor when it closes; the key that closed it moves the current cell
        /// (Enter and Down to the next row, Up to the previous one, Tab to the next column).
        /// </summary>
        public void EditorClosed(Keys key)
        {
            m_currentEditor = null;
            int line = SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;
            switch (key)
            {
                case Keys.Enter:
                case Keys.Down:
                    if (line == Items.Count - 1 && AllowAutoCreate())
                        AddItem();
                    else
                        SelectLine(line + 1);
                    break;
                case Keys.Up:
                    SelectLine(line - 1);
                    break;
                case Keys.Tab:
                    GoRight();
                    break;
            }
            if (key != Keys.None && !Focused)
                Focus();
        }

        private void SelectLine(int line, bool scroll = true)
        {
            if (line < 0 || line >= Items.Count)
                return;
            SelectedItems.Clear();
            Items[line].Selected = true;
            Items[line].Focused = true;
            if (scroll)
                EnsureVisible(line);
        }

        #endregion

        #region insert, delete, duplicate, move

        /// <summary>
        /// Gives the wrapper of a new row to insert at index; null adds no row.
        /// </summary>
        protected virtual SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBListViewItemTemplate template = GetDefaultTemplate();
            if (from is SDBListViewItemWrapper && template == null)
                template = ((SDBListViewItemWrapper)from).template;
            return new SDBListViewItemWrapper(this, new ArrayList(new object[Columns.Count]), template);
        }

        /// <summary>
        /// Gives the wrapper of a copy of the row from (a wrapper) to insert after index; null adds
        /// no row.
        /// </summary>
        protected virtual SDBListViewItemWrapper CloneTag(int index, object from)
        {
            SDBListViewItemWrapper w = (SDBListViewItemWrapper)from;
            return new SDBListViewItemWrapper(this, new ArrayList(w.data), w.template);
        }

        /// <summary>
        /// Removes the row's data (the wrapper's data) from what the list shows; false keeps the
        /// row.
        /// </summary>
        protected virtual bool DeleteTag(object tag)
        {
            return true;
        }

        /// <summary>
        /// Swaps rows i and j and gives the index where row i now stands.
        /// </summary>
        protected virtual int Swap(int i, int j)
        {
            object tmp = Items[i].Tag;
            Items[i].Tag = Items[j].Tag;
            Items[j].Tag = tmp;
            Invalidate(GetItemRect(i));
            Invalidate(GetItemRect(j));
            return j;
        }

        /// <summary>
        /// Clears one cell of a row's data (the wrapper's data).
        /// </summary>
        protected virtual void ResetItem(int line, int column, object tag)
        {
            SDBListViewItemWrapper w = GetWrapper(line);
            if (w != null && w.data != null && column < w.data.Count)
                w.SetValue(column, null);
        }

        private int InsertIndex(ESDBListViewItemPosition position)
        {
            if (SelectedIndices.Count == 0)
                return Items.Count;
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            return position == ESDBListViewItemPosition.BEFORE ? lines[0] : lines[lines.Length - 1] + 1;
        }

        /// <summary>
        /// Inserts a new row before the selected one (at the end when nothing is selected);
        /// gives its wrapper, null when none was made.
        /// </summary>
        public virtual object Insert()
        {
            return InsertItem(ESDBListViewItemPosition.BEFORE);
        }

        /// <summary>
        /// Adds a new row at the end.
        /// </summary>
        public virtual object AddItem()
        {
            return InsertAt(Items.Count);
        }

        /// <summary>
        /// Inserts a new row before the first or after the last selected row.
        /// </summary>
        public virtual object InsertItem(ESDBListViewItemPosition position)
        {
            return InsertAt(InsertIndex(position));
        }

        /// <summary>
        /// Inserts a row made by the caller before the first or after the last selected row, and
        /// gives its index.
        /// </summary>
        public virtual int InsertItem(SDBListViewItemWrapper wrapper, ESDBListViewItemPosition position)
        {
            int index = InsertIndex(position);
            return InsertItem(index, wrapper, ESDBListViewItemPosition.BEFORE);
        }

        /// <summary>
        /// Inserts a row made by the caller before or after row index (at the end when past it),
        /// selects it and gives its index.
        /// </summary>
        public virtual int InsertItem(int index, object wrapper, ESDBListViewItemPosition position)
        {
            if (position == ESDBListViewItemPosition.AFTER)
                index++;
            index = Math.Min(index, Items.Count);
            ListViewItem item = new ListViewItem("");
            item.Tag = wrapper;
            Items.Insert(index, item);
            SelectLine(index);
            if (m_newTagEvent != null)
                m_newTagEvent(this, EventArgs.Empty);
            return index;
        }

        protected object InsertAt(int index)
        {
            if (!AllowInsert(m_selectedColumn))
                return null;
            SDBListViewItemWrapper w = NewTag(index, GetWrapper(Math.Min(index, Items.Count - 1)));
            if (w == null)
                return null;
            ListViewItem item = new ListViewItem("");
            item.Tag = w;
            Items.Insert(index, item);
            // Only a row the user adds (the list has the focus) is scrolled to: rows a dialog
            // loads leave the list at its top.
            SelectLine(index, ContainsFocus);
            if (m_newTagEvent != null)
                m_newTagEvent(this, EventArgs.Empty);
            return w;
        }

        /// <summary>
        /// The Delete key, as in a sheet: on column 0 (the row header) it deletes the selected
        /// rows, on another column it clears that cell of the selected rows. False when nothing
        /// was deleted.
        /// </summary>
        public virtual bool Delete()
        {
            if (SelectedIndices.Count == 0)
                return false;
            if (m_selectedColumn == 0)
            {
                int n = Items.Count;
                DeleteItems();
                return Items.Count != n;
            }
            Reset();
            return true;
        }

        /// <summary>
        /// Whether moving down from the last row (Enter or Down after an edit) adds a new row.
        /// </summary>
        public virtual bool AllowAutoCreate()
        {
            return false;
        }

        /// <summary>
        /// Edits the selected row: opens the editor of its selected cell.
        /// </summary>
        public virtual void UpdateRow()
        {
            OpenEditor();
        }

        /// <summary>
        /// Imports rows from another study; only lists that hold study objects can, the others do
        /// nothing.
        /// </summary>
        public virtual void Import()
        {
        }

        /// <summary>
        /// Deletes the selected rows whose data DeleteTag lets go.
        /// </summary>
        public virtual void DeleteItems()
        {
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            int last = -1;
            for (int k = lines.Length - 1; k >= 0; k--)
            {
                int line = lines[k];
                SDBListViewEditor editor = GetEditor(line, m_selectedColumn);
                if (editor != null && !editor.AllowDelete())
                    continue;
                SDBListViewItemWrapper w = GetWrapper(line);
                if (DeleteTag(w == null ? null : w.data))
                {
                    Items.RemoveAt(line);
                    last = line;
                }
            }
            if (last >= 0)
            {
                SelectLine(Math.Min(last, Items.Count - 1));
                if (m_deleteTagEvent != null)
                    m_deleteTagEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Puts a copy of each selected row just after it.
        /// </summary>
        public virtual void Duplicate()
        {
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            for (int k = lines.Length - 1; k >= 0; k--)
            {
                int line = lines[k];
                SDBListViewEditor editor = GetEditor(line, m_selectedColumn);
                if (editor != null && !editor.AllowDuplicate())
                    continue;
                SDBListViewItemWrapper w = CloneTag(line, GetWrapper(line));
                if (w != null)
                {
                    ListViewItem item = new ListViewItem("");
                    item.Tag = w;
                    Items.Insert(line + 1, item);
                }
            }
        }

        /// <summary>
        /// Clears the selected column of the selected rows where its editor allows it.
        /// </summary>
        public virtual void Reset()
        {
            foreach (int line in SelectedIndices)
            {
                SDBListViewEditor editor = GetEditor(line, m_selectedColumn);
                if (editor != null && editor.AllowReset())
                {
                    SDBListViewItemWrapper w = GetWrapper(line);
                    ResetItem(line, m_selectedColumn, w == null ? null : w.data);
                    Invalidate(GetItemRect(line));
                }
            }
        }

        /// <summary>
        /// Moves the selected rows one place up; nothing moves when the first one is already on
        /// top.
        /// </summary>
        public virtual void MoveUp()
        {
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            if (lines.Length == 0 || lines[0] == 0)
                return;
            int[] moved = new int[lines.Length];
            for (int k = 0; k < lines.Length; k++)
                moved[k] = Swap(lines[k], lines[k] - 1);
            Reselect(moved);
        }

        /// <summary>
        /// Moves the selected rows one place down; nothing moves when the last one is already at
        /// the bottom.
        /// </summary>
        public virtual void MoveDown()
        {
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            if (lines.Length == 0 || lines[lines.Length - 1] == Items.Count - 1)
                return;
            int[] moved = new int[lines.Length];
            for (int k = lines.Length - 1; k >= 0; k--)
                moved[k] = Swap(lines[k], lines[k] + 1);
            Reselect(moved);
        }

        private void Reselect(int[] lines)
        {
            SelectedItems.Clear();
            foreach (int line in lines)
            {
                if (line >= 0 && line < Items.Count)
                    Items[line].Selected = true;
            }
            if (lines.Length > 0 && lines[0] >= 0 && lines[0] < Items.Count)
                EnsureVisible(lines[0]);
            Invalidate();
        }

        #endregion

        #region copy and paste

        /// <summary>
        /// Puts the data of the selected rows on the list views' clipboard.
        /// </summary>
        public virtual void Copy()
        {
            SDBClipBoardObject clipboard = new SDBClipBoardObject();
            clipboard.list.Clear();
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            foreach (int line in lines)
            {
                SDBListViewItemWrapper w = GetWrapper(line);
                if (w != null && w.data != null)
                    clipboard.Add(w.data);
            }
        }

        /// <summary>
        /// Pastes the copied rows onto the selected rows, in turn (the copied rows repeat when more
        /// rows are selected).
        /// </summary>
        public virtual void Paste()
        {
            SDBClipBoardObject clipboard = new SDBClipBoardObject();
            if (clipboard.list.Count == 0)
                return;
            int[] lines = new int[SelectedIndices.Count];
            SelectedIndices.CopyTo(lines, 0);
            Array.Sort(lines);
            for (int k = 0; k < lines.Length; k++)
            {
                SDBListViewItemWrapper w = GetWrapper(lines[k]);
                IList org = clipboard.list[k % clipboard.list.Count] as IList;
                if (w != null && w.data != null && org != null && org != w.data)
                    PasteObject(w.data, org);
            }
            Invalidate();
        }

        /// <summary>
        /// Copies org's values onto the row holding copy, column by column, where the column's
        /// editor allows pasting.
        /// </summary>
        public virtual bool PasteObject(IList copy, IList org)
        {
            for (int line = 0; line < Items.Count; line++)
            {
                SDBListViewItemWrapper w = GetWrapper(line);
                if (w != null && w.data == copy)
                {
                    for (int column = 0; column < Columns.Count && column < org.Count && column < copy.Count; column++)
                    {
                        SDBListViewEditor editor = w.GetEditor(line, column);
                        if (editor != null && editor.AllowPaste())
                            w.SetValue(column, org[column]);
                    }
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region filters

        public void AddFilter(int column, bool full)
        {
            m_filters[column] = new SDBListViewColumnFilter(this, column, full);
        }

        public bool isFiltred(int column)
        {
            return m_filters.ContainsKey(column);
        }

        public bool isFilterActive(int column)
        {
            SDBListViewColumnFilter filter = (SDBListViewColumnFilter)m_filters[column];
            return filter != null && filter.current != null;
        }

        public SDBListViewColumnFilter GetFilter(int column)
        {
            return (SDBListViewColumnFilter)m_filters[column];
        }

        /// <summary>
        /// Fills each filter's choices from the rows now shown.
        /// </summary>
        public void LoadFilters()
        {
            foreach (SDBListViewColumnFilter filter in m_filters.Values)
                filter.Load();
        }

        /// <summary>
        /// Clears every filter and shows all rows again.
        /// </summary>
        public void ResetFilters()
        {
            foreach (SDBListViewColumnFilter filter in m_filters.Values)
                filter.current = null;
            ApplyFilters();
        }

        /// <summary>
        /// Reloads the rows and takes out those a filter masks.
        /// </summary>
        public virtual void ApplyFilters()
        {
            Reload();
            m_masked.Clear();
            BeginUpdate();
            ArrayList kept = new ArrayList();
            for (int line = 0; line < Items.Count; line++)
            {
                SDBListViewItemWrapper w = GetWrapper(line);
                bool masked = false;
                foreach (SDBListViewColumnFilter filter in m_filters.Values)
                {
                    if (w != null && filter.current != null)
                    {
                        object v = w.GetValue(filter.index);
                        if (filter.mask(v == null ? "" : v.ToString()))
                        {
                            masked = true;
                            break;
                        }
                    }
                }
                if (masked)
                    m_masked.Add(new object[] { line, Items[line] });
            }
            for (int k = m_masked.Count - 1; k >= 0; k--)
                Items.Remove((ListViewItem)((object[])m_masked[k])[1]);
            EndUpdate();
            if (m_header != null)
                Invalidate();
        }

        #endregion

        #region find and replace

        /// <summary>
        /// Whether a cell's text matches what is searched for in the given mode.
        /// </summary>
        public static bool Matches(String text, String what, int mode)
        {
            if (text == null || what == null || what.Length == 0)
                return false;
            switch (mode)
            {
                case MATCH_WHOLE:
                    return String.Compare(text, what, true) == 0;
                case MATCH_START:
                    return text.StartsWith(what, StringComparison.CurrentCultureIgnoreCase);
                default:
                    return text.IndexOf(what, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// Replaces what in text (the whole text when the mode is whole cell).
        /// </summary>
        public static String ReplaceIn(String text, String what, String with, int mode)
        {
            switch (mode)
            {
                case MATCH_WHOLE:
                    return with;
                case MATCH_START:
                    return with + text.Substring(what.Length);
                default:
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    int start = 0;
                    int i;
                    while ((i = text.IndexOf(what, start, StringComparison.CurrentCultureIgnoreCase)) >= 0)
                    {
                        sb.Append(text, start, i - start).Append(with);
                        start = i + what.Length;
                    }
                    sb.Append(text.Substring(start));
                    return sb.ToString();
            }
        }

        private String CellText(int line, int column)
        {
            SDBListViewEditor editor = GetEditor(line, column);
            if (editor == null || !editor.isText())
                return null;
            return editor.GetDisplayText(line, column, GetWrapper(line));
        }

        /// <summary>
        /// With dialog, opens the find dialog on this list (with Replace when AllowReplace) and
        /// the other arguments are not used. Else looks for what in the column's cells and
        /// selects the first match (FindNext and FindPrev go on); gives the number of matches, a
        /// beep when there is none.
        /// </summary>
        public int FindMatches(bool dialog, String what, int column, String with, int mode)
        {
            if (dialog)
            {
                if (m_find == null || m_find.IsDisposed)
                {
                    m_find = new FFindAndReplace(this, m_allowReplace);
                    m_find.Owner = FindForm();
                }
                m_find.Show();
                m_find.Activate();
                return 0;
            }
            m_matches.Clear();
            m_matchIndex = -1;
            m_findWhat = what;
            m_findMode = mode;
            for (int line = 0; line < Items.Count; line++)
            {
                if (Matches(CellText(line, column), what, mode))
                    m_matches.Add(line);
            }
            if (m_matches.Count == 0)
            {
                System.Media.SystemSounds.Beep.Play();
                return 0;
            }
            m_selectedColumn = column;
            FindNext();
            return m_matches.Count;
        }

        /// <summary>
        /// Selects the next match of the last search, going back to the first after the last.
        /// </summary>
        public void FindNext()
        {
            if (m_matches.Count == 0)
                return;
            m_matchIndex = (m_matchIndex + 1) % m_matches.Count;
            SelectLine((int)m_matches[m_matchIndex]);
            Invalidate();
        }

        /// <summary>
        /// Selects the previous match of the last search, going to the last after the first.
        /// </summary>
        public void FindPrev()
        {
            if (m_matches.Count == 0)
                return;
            m_matchIndex = (m_matchIndex + m_matches.Count - 1) % m_matches.Count;
            SelectLine((int)m_matches[m_matchIndex]);
            Invalidate();
        }

        /// <summary>
        /// Replaces the searched text in the match now selected, then moves to the next match.
        /// Without a current match (nothing found, or the row no longer matches) nothing is
        /// changed and false is given.
        /// </summary>
        public bool Replace(int column, String with)
        {
            if (m_matchIndex < 0 || m_matchIndex >= m_matches.Count)
            {
                System.Media.SystemSounds.Beep.Play();
                return false;
            }
            int line = (int)m_matches[m_matchIndex];
            if (!Matches(CellText(line, column), m_findWhat, m_findMode))
            {
                System.Media.SystemSounds.Beep.Play();
                return false;
            }
            ReplaceCell(line, column, with);
            m_matches.RemoveAt(m_matchIndex);
            m_matchIndex--;
            FindNext();
            Invalidate(GetItemRect(line));
            return true;
        }

        private void ReplaceCell(int line, int column, String with)
        {
            SDBListViewEditor editor = GetEditor(line, column);
            SDBListViewItemWrapper w = GetWrapper(line);
            if (editor != null && w != null && editor.isEnabled(line, column, w))
            {
                editor.SetValue(line, column, w, ReplaceIn(CellText(line, column), m_findWhat, with, m_findMode));
            }
        }

        #endregion
    }
}
