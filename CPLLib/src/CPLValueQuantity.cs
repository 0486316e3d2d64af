/*
 * Holds a quantity as a double in element 0, starting as 0.0 and not NA. Same-type Set copies the
 * flag and list. Other sources and strings are converted by CPLConvert and passed back through
 * Set.
 */
namespace CPLLib
{
	public class CPLValueQuantity : CPLValue
	{
		public CPLValueQuantity (CPLScript script, ICPLValue localValue) : base (script, localValue) { }

		public CPLValueQuantity (CPLScript script) : base (script, ECPLValueType.QUANTITY)
		{
			// These replace the NaN placeholder and the NA flag that the local value's Init set.
			m_value.NA = false;
			m_value.CurrentValue.Clear ();
			m_value.CurrentValue.Add (0.0);
		}

		/*************************************************************************/
		#region Assignment

		public override CPLValue Set(CPLValueSimple from)
		{
			return Set(CPLConvert.ToQuantity (from));
		}

		public override CPLValue Set(CPLValueMultiple from)
		{
			return Set(CPLConvert.ToQuantity(from));
		}

		public override CPLValue Set(CPLValueText from)
		{
			return Set(CPLConvert.ToQuantity(from));
		}

		public override CPLValue Set (CPLValueQuantity from)
		{
			SetNA (from.IsNA ());
			CopyCurrentValue (GetCurrentValue (), from.GetCurrentValue ());
			return this;
		}

		public override CPLValue Set (CPLValueLogical from)
		{
			return Set (CPLConvert.ToQuantity (from));
		}

		public override CPLValue Set (string from)
		{
			return Set (CPLConvert.ToQuantity (m_script, from));
		}

		#endregion
		/*************************************************************************/
		#region Execute

		protected override string ConvertValueToString ()
		{
			if (base.NA) {
				return CPLKeywords.ToString (ECPLKeyword.NA);
			}
			// Replace turns a comma decimal separator into a dot, so 1.5 prints "1.5" even under a
			// culture that writes "1,5".
			return ((double)CurrentValue[0]).ToString ().Replace(',', '.') ;
		}

		public override CPLValue DefaultNA () { return CPLConvert.NAQuantity ; }

		#endregion
	}
}
