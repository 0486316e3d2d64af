/*
 * Field whose text is the table's printing date as a string; any exception while reading it is
 * logged and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldPrintDate : SDBField
    {
        public SDBFieldPrintDate(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string  ToString()
        {
            string s = "";
            
            try
            {
                s = m_table.printingDate.ToString();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
