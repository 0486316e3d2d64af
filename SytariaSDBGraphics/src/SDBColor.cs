/*
 * Holds a System.Drawing Color built once from an SDBColorData's red, green and blue values, so
 * later edits to that data are not seen here.
 */
using System.Drawing;

namespace Sytaria.SDBGraphics
{
	public class SDBColor
	{
		private Color m_color;

		public SDBColor(SDBColorData colorData)
		{
			m_color = Color.FromArgb(colorData.R, colorData.G, colorData.B);
		}

		public Color color { get { return m_color; } }
	}
}
