/*
 * Field whose text is the page header cell at the current data page index.
 */
using System;
using System.Xml;
using Sytaria.Presentation.TableCells;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldPageTitle : SDBField
    {
        public SDBFieldPageTitle(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                // An index outside allCells or a cell of another type throws, and that is logged
                // with an empty result.
                s = ((SDBTableCellData)m_table.pHeader.allCells[m_table.printingCurrentDataPage]).ToString();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }

    }
}
