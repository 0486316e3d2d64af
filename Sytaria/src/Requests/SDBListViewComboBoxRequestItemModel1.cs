/*
 * Model cell editor that offers the SDBListViewComboBoxListModels1 list and allows copy, paste and
 * reset on its cells.
 */
using System.Windows.Forms;
using Sytaria.Models;
using SDBListView;
using Sytaria.Study;
namespace Sytaria.Requests
{
	public class SDBListViewComboBoxRequestItemModel1 : SDBListViewComboBoxRequestItemModel
	{

		public SDBListViewComboBoxRequestItemModel1() : base()
		{
			m_list = new SDBListViewComboBoxListModels1();
			m_list.SetEditor(this);
		}

        /// <summary>
        /// Supplies no model, so Draw shows only the combo button for this column.
        /// </summary>
        protected override SDBModel GetModel( int line, int column, SDBListViewItemWrapper data )
		{
            return null;
        }

        public override bool AllowCopy()
        {
            return true;
        }

        public override bool AllowPaste()
        {
            return true;
        }

        public override bool AllowReset()
        {
            return true;
        }
	}
}
