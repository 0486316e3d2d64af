/*
 * Holds four integer page margins (left, right, top, bottom) as plain properties that start at
 * zero; nothing here checks or converts their values. It lives in the SDBGraphics namespace, not
 * Sytaria.SDBGraphics like the other types.
 */
using SDBGraphics;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace SDBGraphics
{
	public class SDBDocumentSettings
	{
		private int		m_marginLeft;
		private int		m_marginRight;
		private int		m_marginTop;
		private int		m_marginBottom;

		public int MarginLeft 
		{ 
			get 
			{ 
				return m_marginLeft; 
			}
			set
			{
				m_marginLeft = value;
			}
		}
		public int MarginRight 
		{ 
			get 
			{ 
				return m_marginRight; 
			}
			set
			{
				m_marginRight = value;
			}
		}
		public int MarginTop 
		{ 
			get 
			{ 
				return m_marginTop; 
			}
			set
			{
				m_marginTop = value;
			}
		}
		public int MarginBottom 
		{ 
			get 
			{ 
				return m_marginBottom; 
			}
			set
			{
				m_marginBottom = value;
			}
		}


		public SDBDocumentSettings()
		{
		}
	}
}
