/*
 * Presents an SDBLabel as a three-column list view row: check state, value string and label text.
 * Only the check column can be written, and each change makes the parent format value editor
 * dialog resync from the list.
 */
using SDBListView;

namespace Sytaria.Study
{
	public class SDBFormatValueDisplayWrapper 
        : SDBListViewItemWrapper
	{
        public SDBFormatValueDisplayWrapper(SDBListView.SDBListView listView, System.Collections.IList data, SDBListViewItemTemplate template)
            : base(listView, data, template)
		{
		}

		public override object GetValue(int index)
		{
			object value = null;
			switch (index)
			{
				case 0 : value = IsChecked(); break;
				case 1 : value = ((Sytaria.Study.SDBLabel) m_data).values; break;
				case 2 : value = ((Sytaria.Study.SDBLabel) m_data).label; break;
			}
			return value;
		}

		public override void SetValue(int index, object value)
		{
			if (index == 0)
			{
				Checked = (bool) value;
				// A null parent skips the resync.
				FFormatValueEditorDlg dlg = (FFormatValueEditorDlg) m_listView.Parent;
				if (dlg != null)
					dlg.SynchronizeFromList();
			}
		}
	}
}
