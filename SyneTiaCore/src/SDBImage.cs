namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBImage.
	/// </summary>
	public class SDBImage : SDBFormatterObject
	{
		#region Champs
		public string Source;
		#endregion

		#region Constructeurs
		/// <summary>
		/// The file name is stored as given and is not checked.
		/// </summary>
		public SDBImage (string fileName)
		{
			Source = fileName;
		}
		#endregion
	}
}
