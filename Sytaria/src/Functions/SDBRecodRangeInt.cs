using Sytaria.Study;
using System;

namespace Sytaria.Functions
{
	public class SDBRecodRangeInt : SDBValueRange
	{
		protected int m_min;
		protected int m_max;

		#region Getters & Setters
		public int min {set{m_min=value;}get{return m_min;}}
		public int max {set{m_max=value;}get{return m_max;}}
		#endregion

		#region Constructor
		/// <summary>
		/// A bound that does not parse becomes open, so "" to "5" gives Int32.MinValue to 5.
		/// </summary>
		public SDBRecodRangeInt(string min, string max)
		{
			if(!Int32.TryParse(min, out m_min))
						{ m_min = Int32.MinValue; }
			if(!Int32.TryParse(max, out m_max))
						{ m_max = Int32.MaxValue; }
		}
		#endregion

		#region SDBValueRange
		public override string ToString()
		{
			if(m_min<m_max)
				return String.Format("{0} - {1}", m_min, m_max);
			else
				return String.Format("{0}", m_min);
		}

		/// <summary>
		/// This assumes `with` does not start before this range, which holds after the comparer
		/// sort. Touching ranges also join, so 1-3 and 4-6 become 1-6. Both ranges get the new max.
		/// The bound check uses long, so Int32.MaxValue + 1 does not overflow.
		/// </summary>
		public override bool Merge(SDBValueRange with)
		{
			SDBRecodRangeInt sRange = (SDBRecodRangeInt) with;
			if(sRange.min <= (long)m_max + 1)
			{
				int newMax = (m_max < sRange.max ? sRange.max : m_max);
				m_max = newMax;
				sRange.max = newMax;
				return true;
			}
			else 
			{
				return false;
			}
		}

		public override bool isIn(object value)
		{
			try
			{
				// Values that cannot convert to an int, such as null strings or non-numeric text,
				// count as outside the range.
				int iValue = Convert.ToInt32(value);
				return (iValue >= m_min && iValue <= m_max);
			}
			catch(Exception)
			{
			}
			return false;
		}

		public override bool isValid()
		{
			return (m_min <= m_max);
		}
		#endregion

	}
}
