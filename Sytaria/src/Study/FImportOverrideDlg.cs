namespace Sytaria.Study
{
	/// <summary>
	/// Base of the dialogs that ask what to do with an imported object whose key is already used
	/// in the study (FLabelsImportOverrideDlg, FVariableImportOrLinkOverrideDlg).
	/// </summary>
	public class FImportOverrideDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// The choice, in the order of the dialogs' NORMAL, IGNORE, OVERRIDE and RENAME codes. A
		/// dialog that is not shown (no clash) keeps NORMAL, which adds the object.
		/// </summary>
		public enum EAction
		{
			ADD = 0,
			SKIP = 1,
			OVERRIDE = 2,
			RENAME = 3
		}
	}
}
