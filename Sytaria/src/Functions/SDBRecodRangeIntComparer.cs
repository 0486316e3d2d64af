using System;
using System.Collections;

namespace Sytaria.Functions
{
	/// <summary>
	/// Range sort method
	/// </summary>
	public class SDBRecodRangeIntComparer : IComparer
	{
		public SDBRecodRangeIntComparer()
		{
		}

		/// <summary>
		/// Orders by min, and on equal min the larger max comes first, so the widest range leads
		/// and absorbs the rest when merging.
		/// </summary>
		public int Compare(object x, object y)
		{
			SDBRecodRangeInt sRange1 = (SDBRecodRangeInt) x;
			SDBRecodRangeInt sRange2 = (SDBRecodRangeInt) y;
			if(sRange1.min < sRange2.min)
				return -1;
			else if(sRange1.min == sRange2.min)
				return sRange2.max.CompareTo(sRange1.max);	// the longest first
			else
				return 1;
		}
	}
}
