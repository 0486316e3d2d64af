/*
 * Pairs two model items, fixed at construction, with a list of cells that starts empty.
 */
using System.Collections;
using Sytaria.Utils;
using Sytaria.Models;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBRequestStringData.
	/// </summary>
	public class SDBRequestStringData
	{
        public SDBModelItem MI1
        {
            get { return this.m_mi1; }
        }

        public SDBModelItem MI2
        {
            get { return this.m_mi2; }
        }

		/// <summary>
		/// Returns the live list rather than a copy, so entries added through it are stored here.
		/// </summary>
		public ArrayList Cells
		{
			get { return this.m_cells; }
		}

        public SDBRequestStringData(SDBModelItem mi1, SDBModelItem mi2)
        {
            m_mi1 = mi1;
            m_mi2 = mi2;
        }

        private ArrayList m_cells = new ArrayList();
        private SDBModelItem m_mi1;
        private SDBModelItem m_mi2;
    }
}
