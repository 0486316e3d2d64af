/*
 * Field whose text is the title of the request's study; any exception while reaching it is logged
 * and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldStudyTitle : SDBField
    {
        public SDBFieldStudyTitle(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.request.study.title;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }	
    
    }
}
