/*
 * Two positions, BEFORE and AFTER, stored as short values 0 and 1.
 */
namespace SDBListView
{
    public enum ESDBListViewItemPosition : short
    {
        BEFORE,
        AFTER
    }
}
