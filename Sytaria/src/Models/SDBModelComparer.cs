using System.Collections;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBModelComparer.
	/// </summary>
	public class SDBModelComparer : IComparer 
	{
		public SDBModelComparer()
		{
		}

		/// <summary>
		/// Orders the models by number.
		/// </summary>
		public int Compare(object x, object y)
		{
			return ((SDBModel)x).number.CompareTo(((SDBModel)y).number);
		}
	}
}
