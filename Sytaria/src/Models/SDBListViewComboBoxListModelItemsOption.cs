/*
 * Combo-box list-view editor offering thirteen EModelItemOption values; loading a row selects the
 * value matching that row's SDBModelItem option.
 */
using System.Windows.Forms;

using SDBListView;

namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModelItemsOption : SDBListViewComboBoxList
	{
		private void InitializeComponent()
		{
			BorderStyle = BorderStyle.FixedSingle;
		}

		/// <summary>
		/// Load selects the item equal to the row's option, so this order is free of the enum's.
		/// </summary>
		public SDBListViewComboBoxListModelItemsOption() : base()
		{
			Items.Add(EModelItemOption.T);
			Items.Add(EModelItemOption.N);
			Items.Add(EModelItemOption.D);
			Items.Add(EModelItemOption.A);
			Items.Add(EModelItemOption.C);
			Items.Add(EModelItemOption.NT);
			Items.Add(EModelItemOption.M);
			Items.Add(EModelItemOption.W);
			Items.Add(EModelItemOption.Mi);
			Items.Add(EModelItemOption.Ma);
			Items.Add(EModelItemOption.Md);
			Items.Add(EModelItemOption.NB);
			Items.Add(EModelItemOption.LO);
		}

		public override void Load(int line, int column, SDBListViewItemWrapper data)
		{		
			// The cast throws unless data.data is an SDBModelItem; an option missing from Items
			// gives -1, which clears the selection.
			this.SelectedIndex = Items.IndexOf(((SDBModelItem) data.data).option);
		}
	}
}
