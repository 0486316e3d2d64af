using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    /// <summary>
    /// Title of the row (horizontal header) logical page of the printed page being drawn.
    /// </summary>
    public class SDBFieldCurrentHLPage : SDBField
    {
        public SDBFieldCurrentHLPage(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.printingCurrentPrinterPage.hPart.title;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
