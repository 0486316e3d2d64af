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
        protected SDBListViewEditor m_openEditor;

        // Rows the filters took out, each with the index it had, so Reload can put them back.
        private ArrayList m_masked = new ArrayList();

        // Find and replace: the cells found by the last FindMatches and the one shown now.
        private ArrayList m_matches = new ArrayList();
        private int m_matchIndex = -1;
        private String m_findWhat = "";
        private int m_findMode = 0;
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

        public SDBListViewEditor openEditor
        {
            get { return m_openEditor; }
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
            m_header = new SDBListViewColumnHeader(this);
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
            int x = e.Bounds.X;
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
            back.Dispose();
            fore.Dispose();
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // The whole row is drawn by OnDrawItem.
        }

        #endregion

        #region mouse and keys

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;
            ListViewItem item = GetItemAt(e.X, e.Y);
            int column = GetColumnAt(e.X);
            if (item == null || column < 0)
                return;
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

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            SDBListViewColumnFilter filter = (SDBListViewColumnFilter)m_filters[e.Column];
            if (filter != null)
            {
                if (filter.Visible)
                {
                    filter.Close();
                }
                else
                {
                    filter.Load();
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
            if (e.Handled || SelectedIndices.Count == 0)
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
            switch (keyData)
            {
                case Keys.Left:
                    MoveLeft();
                    return true;
                case Keys.Right:
                    MoveRight();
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
            }
            return base.ProcessDialogKey(keyData);
        }

        protected virtual void MoveLeft()
        {
            if (m_selectedColumn > 0)
            {
                m_selectedColumn--;
                Invalidate();
            }
        }

        protected virtual void MoveRight()
        {
            if (m_selectedColumn < Columns.Count - 1)
            {
                m_selectedColumn++;
                Invalidate();
            }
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
            m_openEditor = editor;
        }

        /// <summary>
        /// Called by an editor when it closes; the key that closed it moves the current cell
        /// (Enter and Down to the next row, Up to the previous one, Tab to the next column).
        /// </summary>
        public void EditorClosed(Keys key)
        {
            m_openEditor = null;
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
                    MoveRight();
                    break;
            }
            if (key != Keys.None && !Focused)
                Focus();
        }

        private void SelectLine(int line)
        {
            if (line < 0 || line >= Items.Count)
                return;
            SelectedItems.Clear();
            Items[line].Selected = true;
            Items[line].Focused = true;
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

        /// <summary>
        /// Inserts a new row before the selected one (at the end when nothing is selected) and
        /// selects it; gives the new row's wrapper.
        /// </summary>
        public virtual object Insert()
        {
            int index = SelectedIndices.Count > 0 ? SelectedIndices[0] : Items.Count;
            return InsertAt(index);
        }

        public virtual object AddItem()
        {
            return InsertAt(Items.Count);
        }

        public virtual object InsertItem(ESDBListViewItemPosition position)
        {
            int index = SelectedIndices.Count > 0 ? SelectedIndices[0] : Items.Count;
            if (position == ESDBListViewItemPosition.AFTER && SelectedIndices.Count > 0)
                index++;
            return InsertAt(index);
        }

        protected object InsertAt(int index)
        {
            SDBListViewEditor first = GetEditor(Math.Min(index, Items.Count - 1), 0);
            if (first != null && !first.AllowInsert())
                return null;
            SDBListViewItemWrapper w = NewTag(index, GetWrapper(index));
            if (w == null)
                return null;
            ListViewItem item = new ListViewItem("");
            item.Tag = w;
            Items.Insert(index, item);
            SelectLine(index);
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
        /// Imports rows from another study; only lists that hold study objects can.
        /// </summary>
        public virtual void Import()
        {
            throw new NotSupportedException(GetType().Name + " cannot import rows.");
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
                SelectLine(Math.Min(last, Items.Count - 1));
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
        /// Opens the find (and replace) dialog on this list.
        /// </summary>
        public void Find(bool allowReplace)
        {
            FFindAndReplace dlg = new FFindAndReplace(this, allowReplace);
            dlg.Owner = FindForm();
            dlg.Show();
        }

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
        /// Looks for what in the column's cells; with replaceAll, every match is replaced with
        /// with, else the first match is selected (FindNext goes on). Gives the number of matches;
        /// none gives a beep.
        /// </summary>
        public int FindMatches(bool replaceAll, String what, int column, String with, int mode)
        {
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
            if (replaceAll)
            {
                foreach (int line in m_matches)
                    ReplaceCell(line, column, with);
                int n = m_matches.Count;
                m_matches.Clear();
                Invalidate();
                return n;
            }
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
