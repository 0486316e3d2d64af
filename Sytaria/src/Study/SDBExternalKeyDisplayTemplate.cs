/*
 * Single shared editor layout for standard key rows: integer text boxes for columns 0 and 1 and a
 * variable combo box for column 2, matching SDBExternalStdKey's from, to and variable indexes.
 */
namespace Sytaria.Study;

public class SDBExternalKeyDisplayTemplate : SDBListView.SDBListViewItemTemplate
{
    private static SDBExternalKeyDisplayTemplate m_template = new SDBExternalKeyDisplayTemplate();

    public SDBExternalKeyDisplayTemplate()
    {
        this.m_editors.Add(new SDBListView.SDBListViewTextBoxInt());
        this.m_editors.Add(new SDBListView.SDBListViewTextBoxInt());
        this.m_editors.Add(new SDBListViewComboBoxExternalKeyVariable());
    }

    public static SDBExternalKeyDisplayTemplate Get()
    {
        return SDBExternalKeyDisplayTemplate.m_template;
    }
}
