/*
 * Field whose text is the title of the table's request; any exception while reading it is logged
 * and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldRequestTitle : SDBField
    {
        public SDBFieldRequestTitle(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.request.title;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }	
    
    }
}
