/*
 * Holds a logical value in element 0 of its list, starting as NA with false. Same-type Set copies
 * the flag and list. Every other source, strings included, is converted to logical by CPLConvert
 * and passed back through Set.
 */
namespace CPLLib
{
	public class CPLValueLogical : CPLValue
	{
		public CPLValueLogical (CPLScript script, ICPLValue localValue) : base (script, localValue) { }

		public CPLValueLogical (CPLScript script) : base (script, ECPLValueType.LOGICAL)
		{
			m_value.NA = true;
			m_value.CurrentValue.Clear ();
			m_value.CurrentValue.Add (false);
		}

		/*************************************************************************/
		#region Assignment

		public override CPLValue Set (CPLValueLogical from)
		{
			// Flag and list come from the source's local value; CopyCurrentValue skips when both
			// share one list.
			SetNA (from.IsNA ());
			CopyCurrentValue (GetCurrentValue (), from.GetCurrentValue ());
			return this;
		}

		public override CPLValue Set (CPLValueSimple from)
		{
			return Set (CPLConvert.ToLogical (from));
		}

		public override CPLValue Set (CPLValueText from)
		{
			return Set (CPLConvert.ToLogical (from));
		}

		public override CPLValue Set (CPLValueQuantity from)
		{
			return Set (CPLConvert.ToLogical (from));
		}

		public override CPLValue Set (CPLValueMultiple from)
		{
			return Set (CPLConvert.ToLogical (from));
		}

		public override CPLValue Set (string from)
		{
			return Set (CPLConvert.ToLogical (m_script, from));
		}

		#endregion
		/*************************************************************************/
		#region Execute

		protected override string ConvertValueToString ()
		{
			return NA ? CPLKeywords.ToString (ECPLKeyword.FALSE) : CPLKeywords.ToString (ECPLKeyword.TRUE);
		}

		/// <summary>
		/// Out-of-range occurrence reads on a logical return this shared NA constant.
		/// </summary>
		public override CPLValue DefaultNA () { return CPLConvert.NALogical ; }

		#endregion
	}
}
