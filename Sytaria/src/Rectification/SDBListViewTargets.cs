/*
 * Lists reference lines. Pasting copies the source line's values into every selected target line,
 * column by column: as many columns as the reference has V2 labels, or one when V2Labels is null.
 * Any exception is swallowed, and the result is always false.
 */
using SDBListView;
using System.Collections;
namespace Sytaria.Rectification
{
	public class SDBListViewTargets : SDBListView.SDBListView
	{
		public SDBListViewTargets() : base()
		{
		}

		public override bool PasteObject(IList copy, IList org)
		{
			try
			{
				SDBRectificationReferenceLine line = (SDBRectificationReferenceLine)org;

				int targetColCount = (line.reference.V2Labels != null) ? line.reference.V2Labels.Count : 1;

				foreach(System.Windows.Forms.ListViewItem lvlItem in SelectedItems)
				{
					SDBRectificationReferenceLine target = (SDBRectificationReferenceLine) ((SDBListViewItemWrapper) lvlItem.Tag).data;
					if(target != null)
					{
						for(int j = 0 ; j < targetColCount ; j ++)
						{
							target[j] = line[j];
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}
	}
}
