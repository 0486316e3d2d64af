/*
 * Holds a multiple value as a list of ints, empty and NA when newly made. ArrayToSet turns a list
 * into a sorted list without duplicates or nulls. Set copies same-type values and converts others
 * through CPLConvert, and the string form joins the ints with commas.
 */
using System.Collections;

namespace CPLLib
{
	public class CPLValueMultiple : CPLValue
	{
		public CPLValueMultiple (CPLScript script, ICPLValue localValue) : base (script, localValue) { }

		public CPLValueMultiple (CPLScript script) : base (script, ECPLValueType.MULTIPLE)
		{
			m_value.NA = true;
			m_value.CurrentValue.Clear ();
		}

		/// <summary>
		/// Works in place: [3, null, 1, 3] is sorted with nulls first to [null, 1, 3, 3], then
		/// compacted to [1, 3].
		/// </summary>
		public static void ArrayToSet (ArrayList a)
		{
			// Function sort and removes doubles of multiples
			a.Sort (new IntComparer ()); //sort
			// endIndex counts the kept entries, and each kept value moves down to that slot, so
			// entries before it already form the final set.
			int endIndex = 0;
			for (int f = 0; f < a.Count; f++) {
				if (a[f] != null) {
					if (((int)a[f] != 0) || ((int)a[f] != System.Int32.MinValue)) {
						if (endIndex > 0) {
							// After sorting, duplicates are neighbours, so comparing with the last
							// kept entry suffices.
							if ((int)a[f] != (int)a[endIndex - 1]) {
								a[endIndex] = a[f];
								endIndex++;
							}
						} else {
							a[endIndex] = a[f];
							endIndex++;
						}
					}
				}
			}
			// Drops the leftover tail; for the example above, two entries are removed.
			while (endIndex < a.Count) {
				a.RemoveAt (endIndex); // update array list size
			}
		}

		/*************************************************************************/
		#region Assignment

		public override CPLValue Set (CPLValueMultiple from)
		{
			SetNA (from.IsNA ());
			CopyCurrentValue (GetCurrentValue (), from.GetCurrentValue ());
			return this;
		}

		public override CPLValue Set (CPLValueSimple from)
		{
			return Set (CPLConvert.ToMultiple (from));
		}

		public override CPLValue Set(CPLValueText from)
		{
			return Set(CPLConvert.ToMultiple(from));
		}

		public override CPLValue Set (CPLValueQuantity from)
		{
			return Set(CPLConvert.ToMultiple(from));
		}

		public override CPLValue Set(CPLValueLogical from)
		{
			return Set(CPLConvert.ToMultiple(from));
		}

		public override CPLValue Set (string from)
		{
			return Set(CPLConvert.ToMultiple(m_script, from));
		}

		#endregion
		/*************************************************************************/
		#region Execute

		protected override string ConvertValueToString ()
		{
			if (base.NA)
				return CPLKeywords.ToString (ECPLKeyword.NA);
			// Values are joined without spaces, e.g. 1, 4 and 7 give "1,4,7", and an empty non-NA
			// list gives "".
			string acc = "";
			foreach (int value in CurrentValue) {
				if (acc.Length > 0) {
					acc += ",";
				}
				acc += value.ToString ();
			}
			return acc;
		}

		public override CPLValue DefaultNA () { return CPLConvert.NAMultiple ; }

		#endregion

		/// <summary>
		/// Orders ints ascending and places nulls before any int, with two nulls equal.
		/// </summary>
		private class IntComparer : IComparer
		{
			int IComparer.Compare (object x, object y)
			{
				if ((x != null) && (y != null)) {
					return ((int)x).CompareTo ((int)y);
				}
				if (x == null) {
					if (y == null) {
						return 0;
					}
					return -1;
				}
				if (y == null) {
					return 1;
				}
				return 0;
			}
		}
	}
}
