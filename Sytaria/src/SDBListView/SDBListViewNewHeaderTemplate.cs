/*
 * Item template whose editor list gains an SDBListViewNewHeader after the base constructor has
 * run.
 */
using System.Resources;
using System.Windows.Forms;

using Sytaria.SDBGraphics;

namespace SDBListView {
	public class SDBListViewNewHeaderTemplate : SDBListViewItemTemplate {
		public SDBListViewNewHeaderTemplate() : base()
		{
			m_editors.Add(new SDBListViewNewHeader());
		}
	}
}
