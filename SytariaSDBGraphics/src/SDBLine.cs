/*
 * Builds a GDI+ Pen from an SDBLineData's colour and width; a width of zero or less leaves pen
 * null. Dispose sets the pen to null, so a second call does nothing.
 */
using System;
using System.Drawing;

namespace Sytaria.SDBGraphics
{
	public class SDBLine : IDisposable
	{
		private Pen			m_pen;

		public Pen pen { get { return m_pen; } }

		public SDBLine(SDBLineData lineData)
		{
			if (lineData.width > 0)
			{
				Brush brush = new SolidBrush(lineData.color.color);
				m_pen = new Pen(brush, lineData.width);
				brush.Dispose();
			}
		}

		public void Dispose()
		{
			if (m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
		}
	}
}
