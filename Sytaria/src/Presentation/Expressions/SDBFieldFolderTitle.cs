/*
 * Field whose text is the title of the table's request folder; any exception while reaching it is
 * logged and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldFolderTitle : SDBField
    {
        public SDBFieldFolderTitle(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";
            try
            {
                s = m_table.request.folder.title;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }	
    
    }
}
