/*
 * Pairs a logical page with two empty cell lists, held in the fields m_vCells and m_hCells.
 */
using System.Collections;

namespace Sytaria.Presentation
{
	public class SDBTablePhysicalPage
	{
		private SDBTableLogicalPage m_logicalPage;
		private ArrayList m_vCells = new ArrayList();
		private ArrayList m_hCells = new ArrayList();

		public SDBTablePhysicalPage(SDBTableLogicalPage lp)
		{
			m_logicalPage = lp;
		}
	}
}
