/*
 * Exercises the list control through a four-column, four-row list on a shown form, built fresh for
 * each test and disposed after it. Each row's wrapper holds a number, a name, a colour and a flag.
 * A shared template gives a plain editor, a text box, a colour combo and a check box, in that
 * order. The tests drive keystrokes, clicks, copy and paste, filters, find and replace, and row
 * moves, and they read results back from the wrappers rather than from the items' text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;
using Xunit;

namespace Sytaria.Tests.ListViewControl
{
    // The list control of 003: rows are SDBListViewItemWrappers over a value list, each cell is
    // drawn and edited by the editor its row's template gives for the column.
    public class SDBListViewTests : IDisposable
    {
        class ColourList : SDBListViewComboBoxList
        {
            public override void Load(int line, int column, SDBListViewItemWrapper data)
            {
                // Clearing before adding leaves exactly the three colours, however often the list
                // is loaded.
                Items.Clear();
                Items.AddRange(new object[] { "red", "green", "blue" });
            }
        }

        class ColourEditor : SDBListViewComboBox
        {
            public ColourEditor()
            {
                // The choice list is linked back to this editor and kept hidden until an edit
                // shows it.
                m_list = new ColourList();
                m_list.SetEditor(this);
                m_list.Visible = false;
            }

            public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
            {
                // Writes the picked value straight into the wrapper's column, which is what Cell
                // reads back.
                data.SetValue(column, value);
            }
        }

        class TestList : global::SDBListView.SDBListView
        {
            public void Type(char c)
            {
                // Calls the protected handler directly, as a real key press on the list would.
                OnKeyPress(new KeyPressEventArgs(c));
            }

            public void Click(int line, int column)
            {
                // Aims at the middle of the cell: horizontally at the column start plus half its
                // width, as GetColumnSize fills them in, and vertically at the middle of the row's
                // rectangle.
                int x = 0, w = 0;
                GetColumnSize(column, ref x, ref w);
                Rectangle r = GetItemRect(line);
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x + w / 2, r.Y + r.Height / 2, 0));
            }
        }

        readonly Form m_form = new Form();
        readonly TestList m_list = new TestList();

        // Columns: number, name (text box), colour (combo), on (check box).
        public SDBListViewTests()
        {
            m_list.Dock = DockStyle.Fill;
            foreach (string c in new[] { "#", "Name", "Colour", "On" })
                m_list.Columns.Add(c, 100);
            SDBListViewItemTemplate template = new SDBListViewItemTemplate();
            template.AddEditor(new SDBListViewEditor());
            template.AddEditor(new SDBListViewTextBox());
            template.AddEditor(new ColourEditor());
            template.AddEditor(new SDBListViewCheckbox());
            string[] names = { "black cat", "grey dog", "white cat", "brown catfish" };
            string[] colours = { "red", "green", "red", "blue" };
            for (int i = 0; i < names.Length; i++)
            {
                ListViewItem item = new ListViewItem("");
                // The item text stays empty because the wrapper in Tag holds the values. The
                // expression i % 2 == 0 turns rows 0 and 2 on and leaves rows 1 and 3 off.
                item.Tag = new SDBListViewItemWrapper(m_list, new ArrayList { i + 1, names[i], colours[i], i % 2 == 0 }, template);
                m_list.Items.Add(item);
            }
            m_form.ClientSize = new Size(420, 200);
            m_form.Controls.Add(m_list);
            // Showing the form and pumping messages creates the handles and lays out the list,
            // which the editors and clicks rely on.
            m_form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_form.Dispose();
        }

        object Cell(int line, int column)
        {
            return ((SDBListViewItemWrapper)m_list.Items[line].Tag).GetValue(column);
        }

        string Column(int column)
        {
            // Joins a column's values in current row order; for example, column 0 gives "1,2,3,4"
            // before any move.
            string[] v = new string[m_list.Items.Count];
            for (int i = 0; i < v.Length; i++)
                v[i] = Convert.ToString(Cell(i, column));
            return string.Join(",", v);
        }

        void Select(int line, int column)
        {
            // Clearing first leaves a single selected row, because setting Selected only adds to
            // the selection.
            m_list.SelectedItems.Clear();
            m_list.Items[line].Selected = true;
            m_list.SetSelectedColumn(column);
        }

        [Fact]
        public void TypingEditsTheCellsAndPasteCopiesARow()
        {
            // A letter on a text cell opens its box with that letter; Enter stores and goes down.
            Select(1, 1);
            m_list.Type('m');
            SDBTextBox box = null;
            foreach (Control c in m_list.Controls)
                if (c is SDBTextBox && c.Visible) box = (SDBTextBox)c;
            Assert.NotNull(box);
            Assert.Equal("m", box.Text);
            box.AppendText("ouse");
            // Enter goes through the editor of row 1, column 1, the same cell the 'm' opened.
            m_list.GetEditor(1, 1).ProcessKey(Keys.Enter);
            Assert.Equal("mouse", Cell(1, 1));
            // Enter moved the selection from row 1 to row 2, so the next typing edits "white cat".
            Assert.Equal(2, m_list.SelectedIndices[0]);

            // The next edit's box comes last among the list's children, the place that shows on top.
            m_list.Type('x');
            foreach (Control c in m_list.Controls)
                if (c is SDBTextBox && c.Visible) box = (SDBTextBox)c;
            Assert.Equal("x", box.Text);
            Assert.Equal(m_list.Controls.Count - 1, m_list.Controls.GetChildIndex(box));
            // Escape closes the box; the edits that follow go to columns 2 and 3 of the same row
            // 2.
            m_list.GetEditor(2, 1).ProcessKey(Keys.Escape);

            // A letter on a combo cell picks the first choice starting with it; space toggles a check box.
            m_list.SetSelectedColumn(2);
            m_list.Type('b');
            // Row 2 held "red", and "blue" is the only colour starting with 'b'.
            Assert.Equal("blue", Cell(2, 2));
            m_list.SetSelectedColumn(3);
            m_list.Type(' ');
            // Row 2's flag started true because 2 % 2 is 0, so one space makes it false.
            Assert.Equal(false, Cell(2, 3));

            // Row 0 copied and pasted onto row 3 takes all its values.
            Select(0, 0);
            m_list.Copy();
            Select(3, 0);
            m_list.Paste();
            // Row 3 was "4,brown catfish,blue,False"; it takes all four of row 0's values, while
            // row 0 keeps its own.
            Assert.Equal("1,black cat,red,True", string.Join(",", new[] { Cell(3, 0), Cell(3, 1), Cell(3, 2), Cell(3, 3) }));
            Assert.Equal("black cat", Cell(0, 1));
        }

        [Fact]
        public void FiltersHideTheRowsTheyMaskAndResetPutsThemBackInOrder()
        {
            // Neither filter hides anything until a current value is set and ApplyFilters runs.
            m_list.AddFilter(2, true);
            m_list.AddFilter(1, false);
            Assert.True(m_list.isFiltred(2));
            Assert.False(m_list.isFilterActive(2));

            m_list.GetFilter(2).current = "red";
            m_list.ApplyFilters();
            Assert.True(m_list.isFilterActive(2));
            // "red" keeps rows 0 and 2 only.
            Assert.Equal("black cat,white cat", Column(1));

            // First-letter filter: both filters apply together.
            m_list.GetFilter(2).current = null;
            m_list.GetFilter(1).current = "b";
            m_list.ApplyFilters();
            // Of the four names, only "black cat" and "brown catfish" start with "b".
            Assert.Equal("black cat,brown catfish", Column(1));

            m_list.ResetFilters();
            // Rows hidden by the filters come back in their first order.
            Assert.Equal("black cat,grey dog,white cat,brown catfish", Column(1));
        }

        [Fact]
        public void FindMatchesByModeAndReplaceChangesOnlyTheCurrentMatch()
        {
            // As a part, "CAT" matches "black cat", "white cat" and "brown catfish" in column 1,
            // which gives 3. Row 0 is selected first.
            Assert.Equal(3, m_list.FindMatches(false, "CAT", 1, "", global::SDBListView.SDBListView.MATCH_PART));
            Assert.Equal(0, m_list.SelectedIndices[0]);
            m_list.FindNext();
            Assert.Equal(2, m_list.SelectedIndices[0]);
            m_list.FindPrev();
            Assert.Equal(0, m_list.SelectedIndices[0]);
            // Replace changes only row 0, the current match, and the selection moves on to row 2,
            // the next match.
            Assert.True(m_list.Replace(1, "lion"));
            Assert.Equal("black lion,grey dog,white cat,brown catfish", Column(1));
            Assert.Equal(2, m_list.SelectedIndices[0]);

            Assert.Equal(1, m_list.FindMatches(false, "white cat", 1, "", global::SDBListView.SDBListView.MATCH_WHOLE));
            // No cell is exactly "cat", so whole-cell mode finds none.
            Assert.Equal(0, m_list.FindMatches(false, "cat", 1, "", global::SDBListView.SDBListView.MATCH_WHOLE));
            Assert.Equal(1, m_list.FindMatches(false, "brown", 1, "", global::SDBListView.SDBListView.MATCH_START));
            // "brown catfish" starts with "brown", not with "catfish".
            Assert.Equal(0, m_list.FindMatches(false, "catfish", 1, "", global::SDBListView.SDBListView.MATCH_START));

            // Nothing found: Replace refuses and changes nothing.
            Assert.False(m_list.Replace(1, "lion"));
            // The last search found nothing, so Replace returned false and column 1 is unchanged.
            Assert.Equal("black lion,grey dog,white cat,brown catfish", Column(1));
        }

        [Fact]
        public void AClickSelectsTheRowUnderTheMouseWithoutFullRowSelect()
        {
            // The function dialogs' lists: a click beside the label leaves no row selected.
            m_list.FullRowSelect = false;
            m_list.SelectedItems.Clear();
            // The click lands in column 2, away from the item's label, yet it must select row 2
            // and set the selected column.
            m_list.Click(2, 2);
            Assert.Equal(1, m_list.SelectedIndices.Count);
            Assert.Equal(2, m_list.SelectedIndices[0]);
            Assert.Equal(2, m_list.selectedColumn);
        }

        [Fact]
        public void OpeningAnEmptyNumberCellShowsAnEmptyBoxAndEnterStoresTheTypedNumber()
        {
            // A row whose number column is edited by the Double editor, with no value yet.
            SDBListViewItemTemplate template = new SDBListViewItemTemplate();
            // This template carries just one editor, for the number column that the test opens.
            template.AddEditor(new SDBListViewDoubleEditor());
            ListViewItem item = new ListViewItem("");
            // Null in column 0 is the missing value that the box must show as "".
            item.Tag = new SDBListViewItemWrapper(m_list, new ArrayList { null, "", "", false }, template);
            m_list.Items.Add(item);

            Select(4, 0);
            m_list.OpenEditor();
            SDBTextBox box = null;
            foreach (Control c in m_list.Controls)
                if (c is SDBTextBox && c.Visible) box = (SDBTextBox)c;
            Assert.NotNull(box);
            Assert.Equal("", box.Text);
            box.AppendText("2.5");
            m_list.GetEditor(4, 0).ProcessKey(Keys.Enter);
            // The cell then holds the typed text, which compares equal to the string "2.5".
            Assert.Equal("2.5", Cell(4, 0));
        }

        [Fact]
        public void MoveUpAndDownStopAtTheEnds()
        {
            Select(0, 0);
            // Moving the first row up, or the last row down, changes nothing.
            m_list.MoveUp();
            Assert.Equal("1,2,3,4", Column(0));
            Select(3, 0);
            m_list.MoveDown();
            Assert.Equal("1,2,3,4", Column(0));

            Select(1, 0);
            m_list.Items[2].Selected = true;
            // Rows 1 and 2 (values 2 and 3) move above value 1 as a block, so "1,2,3,4" becomes
            // "2,3,1,4", and the selection follows to rows 0 and 1.
            m_list.MoveUp();
            Assert.Equal("2,3,1,4", Column(0));
            Assert.Equal(new[] { 0, 1 }, new[] { m_list.SelectedIndices[0], m_list.SelectedIndices[1] });
            // The block now starts at row 0, so a further move up is refused as a whole and
            // nothing shifts.
            m_list.MoveUp();
            Assert.Equal("2,3,1,4", Column(0));
        }
    }
}
