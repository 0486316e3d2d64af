using System;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    /// <summary>
    /// Title of the column (vertical header) logical page of the printed page being drawn.
    /// </summary>
    public class SDBFieldCurrentVLPage : SDBField
    {
        public SDBFieldCurrentVLPage(XmlNode xmlField) : base(xmlField)
        {
        }

        public override string ToString()
        {
            string s = "";

            try
            {
                s = m_table.printingCurrentPrinterPage.vPart.title;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }

            return s;
        }
    }
}
