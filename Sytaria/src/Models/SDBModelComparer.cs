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
		/// The difference is used as the sign; it overflows only for numbers far apart near the int
		/// limits.
		/// </summary>
		public int Compare(object x, object y)
		{
			return ((SDBModel)x).number -((SDBModel)y).number;
		}
	}
}
