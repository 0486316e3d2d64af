using System;
using System.Drawing;
using System.Xml;
using Sytaria.Presentation.Data;
using Sytaria.SDBGraphics;
using Sytaria.Utils;

namespace Sytaria.Presentation.Expressions
{
    /// <summary>
    /// One part of a header or footer expression. The fields map holds one template per field,
    /// read from a node carrying "uid" and "code"; Clone gives the copy bound to a table. By
    /// default a field is text: its ToString is measured and drawn with the cell font.
    /// </summary>
    public class SDBField
    {
        protected SDBTableSettingsData m_table;
        protected string m_parameters = "";
        protected int m_uid;
        protected string m_code = "";
        protected int m_width;
        protected int m_height;

        public int uid
        {
            get { return m_uid; }
        }

        /// <summary>
        /// Name written in expressions as "&amp;[code]" or "&amp;[code(parameters)]".
        /// </summary>
        public string code
        {
            get { return m_code; }
        }

        public string parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        public int width
        {
            get { return m_width; }
        }

        public int height
        {
            get { return m_height; }
        }

        public virtual ESDBFieldType fieldType
        {
            get { return ESDBFieldType.TEXT; }
        }

        public SDBField(XmlNode xmlField)
        {
            if (xmlField != null)
            {
                m_uid = SDBXmlReader.GetInt(xmlField, "uid");
                m_code = SDBXmlReader.GetString(xmlField, "code");
            }
        }

        /// <summary>
        /// Copy of this field, with its current parameters, bound to the given table.
        /// </summary>
        public SDBField Clone(SDBTableSettingsData table)
        {
            SDBField field = (SDBField)this.MemberwiseClone();
            field.m_table = table;
            return field;
        }

        /// <summary>
        /// The text of a plain field is its parameters.
        /// </summary>
        public override string ToString()
        {
            return m_parameters;
        }

        /// <summary>
        /// Measures the text and returns its height.
        /// </summary>
        public virtual int UpdateBounds(Graphics g, SDBFont font)
        {
            SizeF size = g.MeasureString(this.ToString(), font.font);
            m_width = (int)Math.Ceiling(size.Width);
            m_height = (int)Math.Ceiling(size.Height);
            return m_height;
        }

        /// <summary>
        /// Draws the text in its measured width and the given height; returns the width used.
        /// </summary>
        public virtual int Draw(Graphics g, SDBFont font, int boundsX, int boundsY, int height)
        {
            g.DrawString(this.ToString(), font.font, font.brush, new Rectangle(boundsX, boundsY, m_width, height), font.stringFormat);
            return m_width;
        }
    }
}
