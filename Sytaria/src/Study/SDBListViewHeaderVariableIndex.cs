/*
 * A list-view header whose cells refuse both copy and paste.
 */
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewHeaderVariableIndex : SDBListViewHeader
    {
        public override bool AllowCopy()
        {
            return false;
        }

        public override bool AllowPaste()
        {
            return false;
        }
    }
}
