/*
 * Stores the table settings and keeps an empty list intended for physical pages.
 */
using System.Collections;

namespace Sytaria.Presentation
{
	public class SDBTableLogicalPage
	{
		private SDBTableSettings  m_tableSettings;
		private ArrayList	      m_PhysicalPages = new ArrayList(); 

		public SDBTableLogicalPage(SDBTableSettings tableSettings)
		{
			this.m_tableSettings = tableSettings;
		}
	}
}
