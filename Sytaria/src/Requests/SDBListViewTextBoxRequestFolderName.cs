/*
 * Text box cell editor adding no behaviour to SDBListViewTextBox.
 */
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBListViewTextBoxRequestFolderName : SDBListViewTextBox
	{
		public SDBListViewTextBoxRequestFolderName()
		{
		}
	}
}
