/*
 * Holds text as a string in element 0, starting as "" and not NA. Set(string) stores the string as
 * is rather than converting it. Other sources go through CPLConvert.ToText and back through Set.
 */
namespace CPLLib
{
	public class CPLValueText : CPLValue
	{
		public
		CPLValueText (CPLScript script, ICPLValue localValue) : base (script, localValue) { }

		public CPLValueText (CPLScript script) : base (script, ECPLValueType.TEXT)
		{
			m_value.NA = false;
			m_value.CurrentValue.Clear ();
			m_value.CurrentValue.Add ("");
		}

		/*************************************************************************/
		#region Assignment

		public override CPLValue
		Set (CPLValueSimple from)
		{
			return Set (CPLConvert.ToText (from));
		}

		public override CPLValue
		Set (CPLValueMultiple from)
		{
			return Set (CPLConvert.ToText (from));
		}

		public override CPLValue
		Set (string from)
		{
			// Any string, "" included, makes the value non-NA with that string as its only
			// element.
			SetNA (false);
			GetCurrentValue().Clear ();
			GetCurrentValue().Add (from);
			return this;
		}

		public override CPLValue Set (CPLValueText from)
		{
			SetNA (from.IsNA ());
			CopyCurrentValue (GetCurrentValue(), from.GetCurrentValue());
			return this;
		}

		public override CPLValue Set (CPLValueQuantity from)
		{
			return Set(CPLConvert.ToText (from));
		}

		public override CPLValue Set (CPLValueLogical from)
		{
			return Set(CPLConvert.ToText (from));
		}

		#endregion
		/*************************************************************************/
		#region Execute

		protected override string
		ConvertValueToString ()
		{
			// An empty list also prints as the NA keyword.
			if (IsNA() || (CurrentValue.Count == 0)) {
				return CPLKeywords.ToString (ECPLKeyword.NA);
			} else {
				return (string)CurrentValue[0];
			}
		}

		public override CPLValue DefaultNA () { return CPLConvert.NAText ; }

		#endregion
	}
}
