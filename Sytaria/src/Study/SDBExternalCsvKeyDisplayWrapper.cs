/*
 * Adapts a CSV key row for the list view: GetValue casts the wrapped data to SDBExternalCsvKey,
 * throwing if it is another type, then returns the indexed value.
 */
using System.Collections;

namespace Sytaria.Study;

public class SDBExternalCsvKeyDisplayWrapper : SDBListView.SDBListViewItemWrapper
{
    public SDBExternalCsvKeyDisplayWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template)
        : base(listView, data, template)
    {
    }

    public override object GetValue(int index)
    {
        SDBExternalCsvKey key = (SDBExternalCsvKey)this.m_data;
        return this.m_data[index];
    }
}
