/*
 * Represents a read-only NA constant of a given value type that belongs to no script. Every
 * assignment and every attempt to change its NA flag throws CPLWriteToConstException. It always
 * reports NA and read-only, and prints as the NA keyword.
 */
namespace CPLLib
{
	public class CPLNAConst : CPLValue
	{
		public
		CPLNAConst (ECPLValueType type)
			: base ((CPLScript)null, type)
		{ }

		/*************************************************************************/
		#region Assignment

		public override CPLValue
		Set (CPLValueLogical from)
		{
			throw new CPLWriteToConstException ();
		}

		public override CPLValue
		Set (CPLValueMultiple from)
		{
			throw new CPLWriteToConstException ();
		}

		public override CPLValue
		Set (CPLValueQuantity from)
		{
			throw new CPLWriteToConstException ();
		}

		public override CPLValue
		Set (CPLValueSimple from)
		{
			throw new CPLWriteToConstException ();
		}

		public override CPLValue
		Set (CPLValueText from)
		{
			throw new CPLWriteToConstException ();
		}

		public override CPLValue
		Set (string from)
		{
			throw new CPLWriteToConstException ();
		}

		#endregion
		/*************************************************************************/
		#region NA operations

		protected override void
		SetNA (bool value)
		{
			// The inherited Set(CPLValue) assigns NA first, so it also ends up throwing here.
			throw new CPLWriteToConstException ();
		}

		protected override bool
		IsNA ()
		{
			// The underlying local value's own flag is never consulted.
			return true;
		}

		#endregion
		/*************************************************************************/
		#region Execute

		protected override bool
		GetReadOnly ()
		{
			return true;
		}

		protected override string ConvertValueToString () { return CPLKeywords.ToString (ECPLKeyword.NA); }

		#endregion
	}
}
