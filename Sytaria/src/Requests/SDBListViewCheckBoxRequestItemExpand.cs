/*
 * Shows the expand checkbox only for request items whose variable, parsed by
 * SDBVariable.ParseArraySyntax, has a dimension greater than one; a null wrapper, item or variable
 * hides it.
 */
using System.Windows.Forms;
using SDBListView;
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBListViewCheckBoxRequestItemExpand : SDBListViewCheckbox
	{
		public SDBListViewCheckBoxRequestItemExpand()
			: base(  )
		{
		}

		public override bool isVisible( int line, int column, SDBListViewItemWrapper data )
		{	
			if ( data != null )
			{
				SDBRequestItem item = ( SDBRequestItem ) ( data.data );
                string variableName = "";
                int dimension = 1;
                int index = 0;
                if (item != null && item.variable != null)
                {
                    // dimension starts at 1, so the box stays hidden unless parsing sets it
                    // higher.
                    SDBVariable.ParseArraySyntax(item.variable, ref variableName, ref dimension, ref index);
                    return dimension > 1;
                }
                return false;
			}
			return false;
		}
	}
}
