namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBFormatterObject.
	/// </summary>
	public class SDBFormatterObject
	{
		/// <summary>
		/// Common base type for the objects passed to a formatter.
		/// </summary>
		public SDBFormatterObject()
		{
		}
	}
}
