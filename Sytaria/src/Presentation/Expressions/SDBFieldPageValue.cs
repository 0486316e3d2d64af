/*
 * Field built from an XML node with no behaviour of its own.
 */
using System.Xml;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldPageValue : SDBField
    {
        public SDBFieldPageValue(XmlNode xmlField) : base(xmlField)
        {
        }	
    }
}
