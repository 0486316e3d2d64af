/*
 * Turns an SDBFontData into GDI+ drawing objects (a Font, a SolidBrush and a StringFormat) and
 * draws text with them inside a rectangle shrunk by a margin. SetFont and SetColor replace the
 * cached objects, disposing the old ones, and write the new values back into the same SDBFontData
 * instance, which is kept by reference rather than copied. Dispose releases all three objects.
 */
using System;
using System.Drawing;

namespace Sytaria.SDBGraphics
{
	public class SDBFont : IDisposable
	{
		protected SDBFontData		m_fontData;
		protected Font				m_font;
		protected Brush				m_brush;
		protected StringFormat		m_stringFormat;
		protected Color				m_color;

		public Font font { get { return m_font; } set { SetFont( value);} }
		public Brush brush { get { return m_brush; } }
		public StringFormat stringFormat { get { return m_stringFormat; } }
		public Color color { get { return m_color;} }

		public SDBFont(SDBFontData data)
		{
			m_fontData = data;
			m_font = GetFont();
			m_stringFormat = GetStringFormat();
			m_color = m_fontData.color.color;
			m_brush = new SolidBrush(m_color);
		}

		/// <summary>
		/// Starts from Bold or Regular, then ORs in the other flags; bold plus underline gives Bold
		/// | Underline.
		/// </summary>
		private Font GetFont()
		{
			FontStyle style;

			if (m_fontData.bold)
				style = FontStyle.Bold;
			else
				style = FontStyle.Regular;

			if ( m_fontData.italic )
				style |= FontStyle.Italic;
			if ( m_fontData.strikeOut )
				style |= FontStyle.Strikeout;
			if ( m_fontData.underline )
				style |= FontStyle.Underline;

			return new Font( m_fontData.family, m_fontData.size, style );
		}

		public StringFormat GetStringFormat()
		{
			return new StringFormat() {Alignment = m_fontData.stringFormat.Alignment, LineAlignment = m_fontData.stringFormat.LineAlignment, Trimming = m_fontData.stringFormat.Trimming };
		}

		/// <summary>
		/// The previous Font is disposed before the new one is stored, so nobody may keep drawing
		/// with it. The colour is passed back as its own current value, so only the font fields of
		/// the data change, with size truncated to an int.
		/// </summary>
		public void SetFont(Font newFont)
		{
			if (m_font != null)
				m_font.Dispose();

			m_font = newFont;
			m_fontData.SetFont(newFont, m_fontData.color.color);
		}
		/// <summary>
		/// Only the brush is rebuilt; the Font and StringFormat are untouched.
		/// </summary>
		public void SetColor(Color newColor)
		{
			if (m_brush != null)
				m_brush.Dispose();

			m_color = newColor;
			m_brush = new SolidBrush(m_color);
			m_fontData.color.R = newColor.R;
			m_fontData.color.G = newColor.G;
			m_fontData.color.B = newColor.B;
		}

		/// <summary>
		/// Each side shrinks by its margin: X=10, MX=2, W=100 gives a rectangle at x 12 and 96
		/// wide.
		/// </summary>
		public void DrawString(Graphics g, string text, int MX, int MY, int X, int Y, int W, int H)
		{
			g.DrawString( text, m_font, m_brush, new Rectangle(X + MX, Y + MY, W - 2*MX, H - 2*MY), m_stringFormat);
		}
		public void DrawString(Graphics g, string text, int X, int Y, int W, int H)
		{
			g.DrawString( text, m_font, m_brush, new Rectangle(X + 1, Y + 1, W - 2, H - 2), m_stringFormat);
		}
		/// <summary>
		/// The caller's brush and format are used as given and are not disposed here.
		/// </summary>
		public void DrawString(Graphics g, string text, Brush brush, StringFormat stringFormat, int X, int Y, int W, int H)
		{
			g.DrawString( text, m_font, brush, new Rectangle(X + 1, Y + 1, W - 2, H - 2), stringFormat);
		}

		public void Dispose()
		{
			if (m_font != null)
				m_font.Dispose();
			if (m_brush != null)
				m_brush.Dispose();
			if (m_stringFormat != null)
				m_stringFormat.Dispose();
		}
	}
}
