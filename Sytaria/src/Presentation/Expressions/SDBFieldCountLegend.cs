/*
 * Binds the data legend to the table's ND configuration; both Cfg and UpdateBounds read ND from
 * the table that Clone attached, so only a cloned field can use them.
 */
using System.Xml;
using System.Drawing;
using Sytaria.Presentation.Data;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.Expressions
{
    /// <summary>
    /// Legend bound to the table's ND (counts) configuration.
    /// </summary>
    public class SDBFieldCountLegend : SDBFieldDataLegend
    {
        public override SDBCellContentCfgData Cfg
        {
            get
            {
                return m_table.ND;
            }
        }

        public SDBFieldCountLegend(XmlNode xmlField) : base(xmlField)
        {
        }

        public override int UpdateBounds(Graphics g, SDBFont font)
        {
            // m_cfg is reassigned on every call, before the base measures, so it follows the
            // table's current ND.
            m_cfg = m_table.ND;
            return base.UpdateBounds(g, font);
        }
    }
}
