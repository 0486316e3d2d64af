/*
 * Field holding literal text for a given table, built without an XML node.
 */
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldText : SDBField
    {
        /// <summary>
        /// The text is stored as the parameters and returned unchanged by ToString.
        /// </summary>
        public SDBFieldText(SDBTableSettingsData table, string text) : base(null)
        {
            m_table = table;
            m_parameters = text;
        }

        public override string ToString()
        {
            return m_parameters;
        }
    }
}
