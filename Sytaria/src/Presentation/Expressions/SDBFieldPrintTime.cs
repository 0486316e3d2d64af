/*
 * Field whose text is the table's printing time as a string; any exception is logged and gives an
 * empty string.
 */
using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldPrintTime : SDBField
    {
        public SDBFieldPrintTime(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.printingTime.ToString();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
