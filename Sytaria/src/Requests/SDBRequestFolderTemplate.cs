/*
 * Provides one shared list-view item template for request folders. Its only editor is a text box
 * for the folder name, and Get returns that shared instance.
 */
using SDBListView;

namespace Sytaria.Requests
{
    public class SDBRequestFolderTemplate : SDBListViewItemTemplate
    {
        public SDBRequestFolderTemplate()
        {
            m_editors.Add(new SDBListViewTextBoxRequestFolderName());
        }

        public static SDBRequestFolderTemplate Get()
        {
            return(m_template);
        }
        private static SDBRequestFolderTemplate m_template = new SDBRequestFolderTemplate();
    }
}
