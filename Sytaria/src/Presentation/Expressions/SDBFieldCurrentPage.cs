using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    /// <summary>
    /// Number of the printed page being drawn, or an empty string if the table cannot supply it.
    /// </summary>
    public class SDBFieldCurrentPage : SDBField
    {
        public SDBFieldCurrentPage(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.printingCurrentPage.ToString();
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
