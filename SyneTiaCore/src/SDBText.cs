namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBText.
	/// </summary>
	public class SDBText : SDBFormatterObject
	{
		#region Champs
		public string Text;
		#endregion

		#region Constructeurs
		/// <summary>
		/// Plain text field for a page header, passed to NewField.
		/// </summary>
		public SDBText (string text)
		{
			Text = text;
		}
		#endregion
	}
}
