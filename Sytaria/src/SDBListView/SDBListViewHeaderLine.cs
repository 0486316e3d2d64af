using System.Windows.Forms;

namespace SDBListView {
	public class SDBListViewHeaderLine : SDBListViewHeader { 
		public SDBListViewHeaderLine() { }
		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data) {
			// Shows a 1-based row number, so line 0 shows "1".
			return (line + 1).ToString();
		}
	}
}
