/*
 * Field whose text is the table's total printed page count; any exception while reading it is
 * logged and gives an empty string.
 */
using System;
using System.Xml;
using Sytaria.Presentation.TableCells;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldNumberOfPages : SDBField
    {
        public SDBFieldNumberOfPages(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.printingTotalPages.ToString();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }

    }
}
