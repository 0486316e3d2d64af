/*
 * Data legend that takes its configuration from the table's MD data.
 */
using System.Xml;
using System.Drawing;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.SDBGraphics;
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldMeanLegend : SDBFieldDataLegend
    {
        public override SDBCellContentCfgData Cfg
        {
            get
            {
                return m_table.MD;
            }
        }

        public SDBFieldMeanLegend(XmlNode xmlField) : base(xmlField)
        {
        }

        public override int UpdateBounds(Graphics g, SDBFont font)
        {
            // Refreshing m_cfg here lets the base class measure and later paint from the table's
            // current MD configuration.
            m_cfg = m_table.MD;
            return base.UpdateBounds(g, font);
        }
    }
}
