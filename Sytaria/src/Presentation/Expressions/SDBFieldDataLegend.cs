/*
 * Draws a legend as a grid of cells, with each visible configured string placed in the cell named
 * by its X and Y indices. UpdateBounds measures the strings and stores the grid size. Draw shifts
 * the origin for alignment and calls Paint, which reads those stored sizes, so it relies on
 * UpdateBounds having run with m_cfg set.
 */
using System;
using System.Xml;
using System.Drawing;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.SDBGraphics;
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldDataLegend : SDBField
    {
        #region Protected fields
        /// <summary>
        /// Legend configuration read by measuring and painting; this class never assigns it, so a
        /// subclass must set it before UpdateBounds.
        /// </summary>
        protected SDBCellContentCfgData m_cfg;
        /// <summary>
        /// Grid size in pixels from the last UpdateBounds, used by Paint for cell size and by Draw
        /// for alignment.
        /// </summary>
        protected int m_innerHeight;
        protected int m_innerWidth;		
        #endregion
        #region Read-only properties
        public override ESDBFieldType fieldType
        {
            get
            {
                return ESDBFieldType.DATALEGEND;
            }
        }

        /// <summary>
        /// Null here; the mean legend subclass returns its table's configuration instead.
        /// </summary>
        public virtual SDBCellContentCfgData Cfg
        {
            get
            {
                return null;
            }
        }
        #endregion
        public SDBFieldDataLegend(XmlNode xmlField) : base(xmlField)
        {
        }

        /// <summary>
        /// Every cell gets the size of the largest visible string plus 4 pixels, e.g. 2 lines and 3
        /// columns with a tallest string of 13.2 and widest of 40.5 give a height of 2 × (14 + 4) =
        /// 36 and a width of 3 × (41 + 4) = 135. Both sizes also go to m_height and m_width, and
        /// the height is returned.
        /// </summary>
        public override int UpdateBounds(Graphics g, SDBFont font)
        {
            //calculate bounds
            double maxHeight = 0;
            double maxWidth = 0;

            string s = "";
            for (int i = 0; i < m_cfg.nbFields; i++)
            {
                if (m_cfg.visible[i])
                {
                    // The test field shows the tests entry chosen by the test index rather than
                    // its own strings entry.
                    if (i == (int)SDBCellContentData.EStringField.TEST)
                        s = m_cfg.tests[m_cfg.test];
                    else
                        s = m_cfg.strings[i];

                    SizeF size = g.MeasureString(s, font.font);

                    if (maxHeight < size.Height)
                        maxHeight = size.Height;

                    if (maxWidth < size.Width)
                        maxWidth = size.Width;
                }					
            }

            m_innerHeight = m_height = m_cfg.actualLinesNumber * ((int)System.Math.Ceiling(maxHeight) + 4); //4 = margins (up + bottom)
            m_innerWidth = m_width = m_cfg.actualColumnsNumber * ((int)System.Math.Ceiling(maxWidth) + 4);
            return m_height;
        }

        /// <summary>
        /// Fills the grid with the back color, outlines each cell in black, then draws the visible
        /// strings centred horizontally; nothing is drawn while m_cfg is null.
        /// </summary>
        void Paint(Graphics g, SDBFont font, int boundsX, int boundsY)
        {
            if (m_cfg != null)
            {
                // Grid size over the counts, rounded up: 135 × 36 over 3 columns and 2 lines gives
                // 45 × 18 cells.
                int dw = (int)System.Math.Ceiling((double)m_innerWidth / (double)m_cfg.actualColumnsNumber);
                int dh = (int)System.Math.Ceiling((double)m_innerHeight / (double)m_cfg.actualLinesNumber);

                Brush brush = new SolidBrush(m_cfg.backColorData[(int)SDBCellContentData.EColorField.BACK].color);
                g.FillRectangle(brush, boundsX, boundsY, m_innerWidth, m_innerHeight);
                brush.Dispose();

                for (int y = 0; y < m_cfg.actualLinesNumber; y++)
                {
                    for (int x = 0; x < m_cfg.actualColumnsNumber; x++)
                    {
                        Rectangle r = new Rectangle(boundsX + x * dw, boundsY + y * dh, dw, dh);
                        g.DrawRectangle(Pens.Black, r);
                    }
                }

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;

                for (int i = 0; i < m_cfg.nbFields; i++)
                if (m_cfg.visible[i])
                {
                    // The 2 pixel inset keeps text off the grid lines.
                    Rectangle r = new Rectangle(boundsX + m_cfg.X[i] * dw + 2, boundsY + m_cfg.Y[i] * dh + 2, dw - 2, dh - 2);
                    if (i != (int)SDBCellContentData.EStringField.TEST)
                        g.DrawString(m_cfg.strings[i], font.font, font.brush, r, sf);
                    else
                        g.DrawString(m_cfg.tests[m_cfg.test], font.font, font.brush, r, sf);
                }
            }
        }

        /// <summary>
        /// Horizontal gap is this.width minus m_innerWidth, vertical gap is height minus
        /// m_innerHeight; Center adds half the gap rounded down, Far all of it, so height 50 and
        /// inner height 36 shift by 7 or 14.
        /// </summary>
        public override int Draw(Graphics g, SDBFont font, int boundsX, int boundsY, int height)
        {
            switch (font.stringFormat.Alignment)
            {
                case StringAlignment.Center:
                    int dw = (int)System.Math.Floor((this.width - m_innerWidth) / 2.0);
                    boundsX += dw;
                    break;
                case StringAlignment.Far:
                    boundsX += (this.width - m_innerWidth);
                    break;
                case StringAlignment.Near:
                default:
                    break;
            }

            switch (font.stringFormat.LineAlignment)
            {
                case StringAlignment.Center:
                    int dh = (int)System.Math.Floor((height - m_innerHeight) / 2.0);
                    boundsY += dh;
                    break;
                case StringAlignment.Far:
                    boundsY += (height - m_innerHeight);
                    break;
                case StringAlignment.Near:
                default:
                    break;
            }

            Paint(g, font, boundsX, boundsY);
            return m_width;
        }
    }
}
