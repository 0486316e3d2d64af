/*
 * Lists a set of labels as rows and keeps the label collection in step with row inserts, deletes,
 * pastes and swaps. It can also insert a label that sums the selected ones. Load builds one row
 * per label, with the label's number as the row text. InsertSum merges the selected labels' values
 * into a new label, inserts its row with position AFTER, and registers the label in the collection
 * at the row index the list returns.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewFormats : SDBListView.SDBListView
    {
        private SDBLabels m_labels;
        /// <summary>
        /// Template from SDBFormatDisplayTemplate.Get(), used by Load and InsertSum; NewTag calls
        /// Get() again.
        /// </summary>
        private SDBListViewItemTemplate m_formatTemplate = SDBFormatDisplayTemplate.Get();

        public SDBListViewFormats()
        {
        }

        public void Load(SDBLabels labels)
        {
            m_labels = labels;

            Items.Clear();
            foreach (SDBLabel la in labels)
            {
                Items.Add(la.number.ToString()).Tag = new SDBListViewItemWrapper(this, la, m_formatTemplate);
            }
        }

        public void InsertSum(EVariableType type)
        {
            // With no rows, nothing happens.
            if (Items.Count > 0)
            {
                SDBLabel label = new SDBLabel("", "");
                foreach (ListViewItem item in SelectedItems)
                {
                    SDBLabel curLabel = (SDBLabel)((SDBListViewItemWrapper)item.Tag).data;
                    // Each selected label's values are added into one new label, which starts with
                    // empty strings.
                    label.AddValue(curLabel.values);
                }
                SDBFormatValuesList result = new SDBFormatValuesList(type, label.values);
                // The merged values are rebuilt as a list of the given variable type and stored
                // back in string form.
                label.values = result.ToString();

                int newIndex = InsertItem(
                    new SDBListViewItemWrapper(
                    this, label, m_formatTemplate),
                    ESDBListViewItemPosition.AFTER);

                // The label joins the collection at the row index that InsertItem returned, so
                // rows and labels keep the same positions.
                m_labels.InsertLabel(newIndex, label);

                Invalidate();
                Refresh();
            }
        }

        protected override bool DeleteTag(object tag)
        {
            if (tag != null)
            {
                SDBLabel la = (SDBLabel)tag;
                // The label's own collection deletes it by number, and that result tells the list
                // whether the row may go; a null tag returns false.
                return la.labels.RemoveLabel(la.number);
            }
            return false;
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            // InsertLabel(index) returns the label placed at the row's index.
            SDBLabel la = m_labels.InsertLabel(index);
            return new SDBListViewItemWrapper(this, la, SDBFormatDisplayTemplate.Get());
        }

        /// <summary>
        /// A label's number is its position, so a paste leaves it as it was, as ResetItem does.
        /// </summary>
        public override bool PasteObject(IList copy, IList org)
        {
            // copy is cast to a label, and its number is saved before the base paste so it can be
            // put back afterwards.
            SDBLabel la = (SDBLabel)copy;
            int number = la.number;
            bool pasted = base.PasteObject(copy, org);
            la.number = number;
            return pasted;
        }

        protected override void ResetItem(int line, int column, object tag)
        {
            // Column 0 is never reset; any other column is reset on the label by column number.
            if (tag != null) if (column > 0) ((SDBLabel)tag).Reset(column);
        }

        protected override int Swap(int i, int j)
        {
            // Labels are swapped at i and j in the collection, then the row tags are swapped, so
            // row order matches collection order; only the two rows are invalidated and repainted.
            SDBListViewItemWrapper di = (SDBListViewItemWrapper)Items[i].Tag;
            SDBListViewItemWrapper dj = (SDBListViewItemWrapper)Items[j].Tag;

            ((SDBLabel)di.data).labels.Swap(i, j);

            Items[i].Tag = dj;
            Items[j].Tag = di;

            Invalidate(GetItemRect(i));
            Invalidate(GetItemRect(j));
            Update();

            // Returns j, the new position of the row that was at i.
            return j;
        }

    }
}
