using SDBListView;

namespace Sytaria.Models
{
	/// <summary>
	/// Base of the dialogs that ask what to do with a model whose number is already used in the
	/// study (FModelOverrideByImportDlg).
	/// </summary>
	public class SDBModelOverrideDlg : SDBExcelLikeDlg
	{
		/// <summary>
		/// ADD: the number is free, the model is added as it is. OVERRIDE: the existing model is
		/// replaced. SHIFT: the model is added under another number. SKIP: the model is not taken.
		/// </summary>
		public enum Action
		{
			ADD = 0,
			OVERRIDE = 1,
			SHIFT = 2,
			SKIP = 3
		}
	}
}
