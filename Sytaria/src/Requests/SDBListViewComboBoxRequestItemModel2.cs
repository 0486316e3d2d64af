/*
 * Model cell editor that offers the SDBListViewComboBoxListModels2 list and also supplies a model,
 * so Draw shows the stored model's number and name.
 */
using System.Windows.Forms;
using Sytaria.Models;
using SDBListView;
using Sytaria.Study;
namespace Sytaria.Requests
{
	public class SDBListViewComboBoxRequestItemModel2 : SDBListViewComboBoxRequestItemModel
	{

		public SDBListViewComboBoxRequestItemModel2() : base()
		{
			m_list = new SDBListViewComboBoxListModels2();
			m_list.SetEditor(this);
		}

		protected override SDBModel GetModel ( int line, int column, SDBListViewItemWrapper data )
		{
			// Resolves the cell's stored number through the request item's study; a null item
			// gives no model.
			SDBRequestItem item = (SDBRequestItem)(data.data);
			if ( item != null )
			{
				int reference = (int)(data.GetValue(column));
				return item.request.study.GetModel( reference );
			}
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
