/*
 * Shows an image read from a file named in the parameter string, scaled by an optional zoom
 * percentage. The first UpdateBounds, or Draw when it comes first, loads and scales the image once
 * and stores its size in m_width and m_height. A failed load is remembered, and the field then
 * draws nothing.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Presentation;
using Sytaria.SDBGraphics;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation.Expressions
{
    public class SDBFieldLogo : SDBField
    {
        private Bitmap m_bitmap = null;
        /// <summary>
        /// Set after a failed load so LoadBitmap returns at once and the error message box appears
        /// only once.
        /// </summary>
        private bool m_loadFailed = false;

        private string m_fileName = "";
        /// <summary>
        /// Percent scale; stays 100 until LoadBitmap parses a zoom.
        /// </summary>
        private int m_zoom = 100;

        public string fileName
        {
            get
            {
                return this.BitmapFileName();
            }
        }
        
        public int zoom
        {
            get
            {
                return m_zoom;
            }
        }

        public override ESDBFieldType fieldType
        {
            get
            {
                return ESDBFieldType.IMAGE;
            }
        }

        public SDBFieldLogo(XmlNode xmlField) : base(xmlField)
        {
        }

        public override String ToString()
        {
            return m_parameters;
        }

        /// <summary>
        /// Text before the first comma, or the whole parameter string without one, so "logo.bmp,50"
        /// gives "logo.bmp"; exceptions yield an empty string.
        /// </summary>
        private String BitmapFileName()
        {
            string s = "";
            try
            {
                int i = m_parameters.IndexOf(",");
                if (i != -1)
                {
                    s = m_parameters.Substring(0, i);
                }
                else
                {
                    s = m_parameters;
                }
            }
            catch (Exception)
            {
            }

            return s;
        }

        /// <summary>
        /// Splits "file,zoom", e.g. "logo.bmp,50" gives zoom 50, then opens the file. An unparsable
        /// zoom or an unreadable file lands in the catch.
        /// </summary>
        private void LoadBitmap()
        {
            if (m_loadFailed)
            {
                return;
            }

            try
            {
                int i = m_parameters.IndexOf(",");
                if (i != -1)
                {
                    m_fileName = m_parameters.Substring(0, i);
                    m_zoom = Convert.ToInt32(m_parameters.Substring(i + 1));
                }
                else
                {
                    m_fileName = m_parameters;
                    m_zoom = 100;
                }

                m_bitmap = new Bitmap(m_fileName);
            }
            catch (Exception e)
            {
                m_loadFailed = true;
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Loads and scales only while no bitmap is held, so scaling happens once. Returns the
        /// scaled height, or m_height unchanged when loading fails.
        /// </summary>
        public override int UpdateBounds(Graphics g, SDBFont font)
        {
            if (m_bitmap == null)
            {
                  this.LoadBitmap();
                  if (m_bitmap != null)
                  {
                      // Zoom 50 on a 301 × 120 image gives floor(150.5) × 60 = 150 × 60; the
                      // unscaled original is disposed once the copy exists.
                      float scale = m_zoom / 100.0F;
                      Size size = new Size((int)Math.Floor(scale * m_bitmap.Width), (int)Math.Floor(scale * m_bitmap.Height));
                      Bitmap scaled = new Bitmap(m_bitmap, size);
                      m_bitmap.Dispose();
                      m_bitmap = scaled;

                      m_width = m_bitmap.Width;
                      m_height = m_bitmap.Height;
                  }
            }

            return m_height;
        }

        public override int Draw(Graphics g, SDBFont font, int boundsX, int boundsY, int height)
        {
            // Draw may run before UpdateBounds, so the bitmap is loaded and scaled here too.
            if (m_bitmap == null)
            {
                this.UpdateBounds(g, font);
            }

            if (m_bitmap != null)
            {
                // Aligns like text: against this.width horizontally and the given height
                // vertically, adding half the gap rounded down for Center and all of it for Far.
                switch (font.stringFormat.Alignment)
                {
                    case StringAlignment.Center:
                        int dw = (int)Math.Floor((this.width - m_width) / 2.0);
                        boundsX += dw;
                        break;
                    case StringAlignment.Far:
                        boundsX += (this.width - m_width);
                        break;
                    case StringAlignment.Near:
                    default:
                        break;
                }

                switch (font.stringFormat.LineAlignment)
                {
                    case StringAlignment.Center:
                        int dh = (int)Math.Floor((height - m_height) / 2.0);
                        boundsY += dh;
                        break;
                    case StringAlignment.Far:
                        boundsY += (height - m_height);
                        break;
                    case StringAlignment.Near:
                    default:
                        break;
                }

                g.DrawImage(m_bitmap, boundsX, boundsY, m_width, m_height);
            }

            // The width is returned even when no image was drawn.
            return m_width;	
        }
    }
}
