/*
 * Value ranges for int, double and string codes, with comparers for sorting them. The base class
 * answers false or null to every query, and each subclass keeps an inclusive min and max. Merge
 * never lowers min: it only tests whether the other range starts at or just after this range's
 * end, and then widens both ranges to the larger max. That test assumes the other range starts no
 * earlier than this one, which sorting with the matching comparer ensures. Bounds that fail to
 * parse from strings become open ends at the type's extreme value.
 */
using System;
using System.Collections;

namespace Sytaria.Study
{
    public class SDBValueRange
    {
        public virtual bool isValid()
        {
            return false;
        }

        public virtual bool Merge(SDBValueRange with)
        {
            return false;
        }

        public virtual bool isIn(object value)
        {
            return false;
        }

        public virtual bool isSimple()
        {
            return false;
        }

        public virtual object LowerBound()
        {
            return null;
        }
    }

    public class SDBValueRangeInt : SDBValueRange
    {
        protected int m_min;
        protected int m_max;

        public int min { get => m_min;
            set => m_min = value;
        }

        public int max { get => m_max;
            set => m_max = value;
        }

        public SDBValueRangeInt(int min, int max)
        {
            m_min = min;
            m_max = max;
        }

        public SDBValueRangeInt(string min, string max)
        {
            // A min or max that fails to parse leaves that side open: ("", "10") gives
            // int.MinValue to 10.
            if (!int.TryParse(min, out m_min))
            {
                m_min = int.MinValue;
            }
            if (!int.TryParse(max, out m_max))
            {
                m_max = int.MaxValue;
            }
        }

        /// <summary>
        /// Each bound goes through ToString and then the string constructor, so 5 and "5" give the
        /// same range. A null bound throws.
        /// </summary>
        public SDBValueRangeInt(object min, object max)
            : this(min.ToString(), max.ToString())
        {
        }

        public override string ToString()
        {
            // Formats as 3-7, or as just 3 when min is not below max.
            if (m_min < m_max)
            {
                return string.Format("{0}-{1}", m_min, m_max);
            }
            return string.Format("{0}", m_min);
        }

        public override bool Merge(SDBValueRange with)
        {
            var range = (SDBValueRangeInt)with;
            // The bound check uses long, so int.MaxValue + 1 does not overflow.
            if (range.min <= (long)m_max + 1)
            {
                // Adjacent ints merge: [1,3] with [4,6] gives 1-6, and the other range's max is
                // set to 6 as well.
                int widerMax = m_max < range.max ? range.max : m_max;
                m_max = widerMax;
                range.max = widerMax;
                return true;
            }
            return false;
        }

        public override bool isIn(object value)
        {
            try
            {
                // Convert.ToInt32 rounds doubles to the nearest integer, with ties going to even,
                // so 2.5 tests as 2. Text that is not an integer throws, and the method returns
                // false.
                int number = Convert.ToInt32(value);
                return number >= m_min && number <= m_max;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override bool isValid()
        {
            return m_min <= m_max;
        }

        public override bool isSimple()
        {
            return m_min == m_max;
        }

        public override object LowerBound()
        {
            return m_min;
        }
    }

    public class SDBValueRangeIntComparer : IComparer
    {
        /// <summary>
        /// Orders by min ascending and, for equal mins, by max descending, so [1,5] sorts before
        /// [1,3].
        /// </summary>
        public int Compare(object x, object y)
        {
            var range1 = (SDBValueRangeInt)x;
            var range2 = (SDBValueRangeInt)y;
            if (range1.min < range2.min)
            {
                return -1;
            }
            if (range1.min == range2.min)
            {
                return range2.max.CompareTo(range1.max);
            }
            return 1;
        }
    }

    public class SDBValueRangeNumeric : SDBValueRange
    {
        protected double m_min;
        protected double m_max;

        public double min { get => m_min;
            set => m_min = value;
        }

        public double max { get => m_max;
            set => m_max = value;
        }

        /// <summary>
        /// Parsing uses the current culture. A failure opens that side at double.MinValue or
        /// double.MaxValue.
        /// </summary>
        public SDBValueRangeNumeric(string min, string max)
        {
            if (!double.TryParse(min, out m_min))
            {
                m_min = double.MinValue;
            }
            if (!double.TryParse(max, out m_max))
            {
                m_max = double.MaxValue;
            }
        }

        public SDBValueRangeNumeric(object min, object max)
            : this(min.ToString(), max.ToString())
        {
        }

        public override string ToString()
        {
            if (m_min < m_max)
            {
                return string.Format("{0}-{1}", m_min, m_max);
            }
            return string.Format("{0}", m_min);
        }

        public override bool Merge(SDBValueRange with)
        {
            var range = (SDBValueRangeNumeric)with;
            // The allowed gap is 1.0, as for ints: [1,2.5] merges with [3.4,4] because 3.4 is at
            // most 3.5.
            if (range.min <= m_max + 1.0)
            {
                double widerMax = m_max < range.max ? range.max : m_max;
                m_max = widerMax;
                range.max = widerMax;
                return true;
            }
            return false;
        }

        public override bool isIn(object value)
        {
            try
            {
                double number = Convert.ToDouble(value);
                return number >= m_min && number <= m_max;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override bool isValid()
        {
            return m_min <= m_max;
        }

        public override object LowerBound()
        {
            return m_min;
        }
    }

    public class SDBValueRangeString : SDBValueRange
    {
        protected string m_min;
        protected string m_max;

        public string min { get => m_min;
            set => m_min = value;
        }

        public string max { get => m_max;
            set => m_max = value;
        }

        public SDBValueRangeString(string min, string max)
        {
            m_min = min;
            m_max = max;
        }

        public SDBValueRangeString(object min, object max)
            : this(min.ToString(), max.ToString())
        {
        }

        /// <summary>
        /// Two strings of the same length and the same prefix count as adjacent by their last
        /// character: "A1" to "A2" is 1. Different lengths or prefixes give 0.
        /// </summary>
        protected int dist(string x, string y)
        {
            if (x.Length == y.Length && string.CompareOrdinal(x, 0, y, 0, x.Length - 1) == 0)
            {
                return y[y.Length - 1] - x[x.Length - 1];
            }
            return 0;
        }

        public override bool Merge(SDBValueRange with)
        {
            var range = (SDBValueRangeString)with;
            // Merges when the other range starts at or before this max in culture-aware order, or
            // when it is the next string by dist. For example, A1-A3 with A4-A6 gives A1-A6.
            if (range.min.CompareTo(m_max) <= 0 || dist(m_max, range.min) == 1)
            {
                string widerMax = m_max.CompareTo(range.max) < 0 ? range.max : m_max;
                m_max = widerMax;
                range.max = widerMax;
                return true;
            }
            return false;
        }

        public override bool isIn(object value)
        {
            try
            {
                // A non-string value fails the cast and null fails the comparison. Both land in
                // the catch and return false.
                string str = (string)value;
                return str.CompareTo(m_min) >= 0 && str.CompareTo(m_max) <= 0;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override string ToString()
        {
            if (!m_min.Equals(m_max))
            {
                return string.Format("\"{0}\"-\"{1}\"", m_min, m_max);
            }
            return string.Format("\"{0}\"", m_min);
        }

        public override bool isValid()
        {
            return m_min.CompareTo(m_max) <= 0;
        }

        public override bool isSimple()
        {
            // == on strings compares contents ordinally.
            return m_min == m_max;
        }

        public override object LowerBound()
        {
            return m_min;
        }
    }

    public class SDBValueRangeStringComparer : IComparer
    {
        /// <summary>
        /// Orders by min, then for equal mins by max ascending, using culture-aware CompareTo.
        /// </summary>
        public int Compare(object x, object y)
        {
            var range1 = (SDBValueRangeString)x;
            var range2 = (SDBValueRangeString)y;
            if (range1.min.CompareTo(range2.min) < 0)
            {
                return -1;
            }
            if (range1.min.Equals(range2.min))
            {
                return range1.max.CompareTo(range2.max);
            }
            return 1;
        }
    }
}
