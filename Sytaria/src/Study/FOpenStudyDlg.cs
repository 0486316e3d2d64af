/*
 * Collects the string Tag of each selected study row into m_paths on OK, returning false when
 * nothing is selected.
 */
using System.Windows.Forms;

namespace Sytaria.Study
{
	public class FOpenStudyDlg : FOpenDeleteStudyDlg
	{
		public FOpenStudyDlg()
		{
		}

		protected override bool OnOK()
		{
			// Cleared first so no paths from an earlier call remain.
			m_paths.Clear();
			if (listViewStudies.SelectedIndices.Count > 0)
			{
				foreach (ListViewItem selectedItem in listViewStudies.SelectedItems)
				{
					m_paths.Add((string)selectedItem.Tag);
				}
				return true;
			}
			return false;
		}
	}
}
