/*
 * Field whose text is the universe string of the table's request; any exception while reading it
 * is logged and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldUniverseDef : SDBField
    {
        public SDBFieldUniverseDef(XmlNode xmlField) : base(xmlField)
        {
        }
        
        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.request.universe;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
