/*
 * Adapts a standard key row for the list view and keeps its first value no greater than its
 * second.
 */
using System.Collections;

namespace Sytaria.Study;

public class SDBExternalKeyDisplayWrapper : SDBListView.SDBListViewItemWrapper
{
    public SDBExternalKeyDisplayWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template)
        : base(listView, data, template)
    {
    }

    public override object GetValue(int index)
    {
        SDBExternalKey key = (SDBExternalKey)this.m_data;
        // With from 10 and to 4, reading index 0 or 1 first raises to to 10.
        if ((index == 0 || index == 1) && (int)key[0] > (int)key[1])
        {
            this.m_data[1] = this.m_data[0];
        }
        return this.m_data[index];
    }
}
