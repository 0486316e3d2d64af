/*
 * Builds one field object from an XML field node, choosing its class by the node's numeric uid
 * attribute.
 */
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldFactory
    {
        /// <summary>
        /// Each uid from 1 to 16 maps to exactly one field class, for example 13 to SDBFieldLogo
        /// and 16 to SDBFieldMeanLegend. Any other uid returns null, so callers must allow for a
        /// null field. The node is passed unchanged to the chosen constructor, and the uid alone
        /// decides the class.
        /// </summary>
        public static SDBField NewField(XmlNode xmlField)
        {
            int uid = SDBXmlReader.GetInt(xmlField, "uid");
            switch (uid)
            {
                case 1:
                    return new SDBFieldPrintDate(xmlField);
                case 2:
                    return new SDBFieldPrintTime(xmlField);
                case 3:
                    return new SDBFieldNumberOfPages(xmlField);
                case 4:
                    return new SDBFieldCurrentPage(xmlField);
                case 5:
                    return new SDBFieldWeightingTitle(xmlField);
                case 6:
                    return new SDBFieldFolderTitle(xmlField);
                case 7:
                    return new SDBFieldRequestTitle(xmlField);
                case 8:
                    return new SDBFieldStudyTitle(xmlField);
                case 9:
                    return new SDBFieldPageTitle(xmlField);
                case 10:
                    return new SDBFieldUniverseDef(xmlField);
                case 11:
                    return new SDBFieldCurrentVLPage(xmlField);
                case 12:
                    return new SDBFieldCurrentHLPage(xmlField);
                case 13:
                    return new SDBFieldLogo(xmlField);
                case 14:
                    return new SDBFiledThreshold(xmlField);
                case 15:
                    return new SDBFieldCountLegend(xmlField);
                case 16:
                    return new SDBFieldMeanLegend(xmlField);
                default:
                    return null;
            }
        }
    }
}
