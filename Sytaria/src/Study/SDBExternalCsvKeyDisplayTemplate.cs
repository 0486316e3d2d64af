/*
 * Single shared editor layout for CSV key rows: an integer text box for column 0 and a variable
 * combo box for column 1, matching SDBExternalCsvKey's value indexes.
 */
namespace Sytaria.Study;

public class SDBExternalCsvKeyDisplayTemplate : SDBListView.SDBListViewItemTemplate
{
    private static SDBExternalCsvKeyDisplayTemplate m_template = new SDBExternalCsvKeyDisplayTemplate();

    public SDBExternalCsvKeyDisplayTemplate()
    {
        this.m_editors.Add(new SDBListView.SDBListViewTextBoxInt());
        this.m_editors.Add(new SDBListViewComboBoxExternalCsvKeyVariable());
    }

    public static SDBExternalCsvKeyDisplayTemplate Get()
    {
        return SDBExternalCsvKeyDisplayTemplate.m_template;
    }
}
