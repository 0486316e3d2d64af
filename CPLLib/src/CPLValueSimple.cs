/*
 * Holds a simple value as an int in element 0, starting as 0 and not NA. Same-type Set copies the
 * flag and list. Every other source, strings included, is converted by CPLConvert and passed back
 * through Set.
 */
namespace CPLLib
{
	public class CPLValueSimple : CPLValue
	{
		public CPLValueSimple (CPLScript script, ICPLValue localValue) : base (script, localValue) { }

		public CPLValueSimple (CPLScript script) : base (script, ECPLValueType.SIMPLE)
		{
			// These override the Int32.MinValue placeholder and the NA flag that the local value's
			// Init set.
			m_value.NA = false;
			m_value.CurrentValue.Clear ();
			m_value.CurrentValue.Add (0);
		}

		/*************************************************************************/
		#region Assignment

		public override CPLValue Set (CPLValueSimple from)
		{
			SetNA (from.IsNA ());
			CopyCurrentValue (GetCurrentValue (), from.GetCurrentValue ());
			return this;
		}

		public override CPLValue Set (CPLValueMultiple from)
		{
			return Set (CPLConvert.ToSimple (from));
		}

		public override CPLValue Set (CPLValueText from)
		{
			return Set (CPLConvert.ToSimple (from));
		}

		public override CPLValue Set (CPLValueQuantity from)
		{
			return Set (CPLConvert.ToSimple (from));
		}

		public override CPLValue Set (CPLValueLogical from)
		{
			return Set (CPLConvert.ToSimple (from));
		}

		public override CPLValue Set (string from)
		{
			return Set (CPLConvert.ToSimple (m_script, from));
		}
		#endregion
		/*************************************************************************/
		#region Execute

		protected override string ConvertValueToString ()
		{
			// A non-NA value prints with the int's ToString, e.g. 42 gives "42".
			return NA ? CPLKeywords.ToString (ECPLKeyword.NA) : CurrentValue[0].ToString ();
		}

		public override CPLValue DefaultNA () { return CPLConvert.NASimple ; }

		#endregion
	}
}
