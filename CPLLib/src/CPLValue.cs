/*
 * Wraps an ICPLValue as a script expression and adds typed assignment, occurrence access and
 * string output. Static factories map a value type or an existing local value to one of the five
 * typed subclasses, each of which overrides Set for every source type and DefaultNA. For
 * dimensions above 1 the wrapper keeps a parallel list of typed wrappers, one per child of the
 * underlying value, so changes through either side reach the same data. Reading an occurrence also
 * passes it through the optional JIT converter.
 */
using System.Collections;

namespace CPLLib
{
	public class CPLValue : CPLExpression
	{
		/// <summary>
		/// Holds the actual data; the typed subclass methods and the occurrence wrappers all read
		/// and write through it.
		/// </summary>
		protected ICPLValue m_value;
		protected bool m_isReadOnly;
		/// <summary>
		/// Typed wrappers around m_value's child occurrences, built lazily and null while the
		/// dimension is 1.
		/// </summary>
		protected ArrayList m_occurences;
		protected CPLConvert.TypeToType m_JITConverter; // uebergangsloesung bis echtes JIT evaluieren

		#region Additional properties to solve the 'do not use null' problem

		// NA is public and based on internal virtuals in order to comply with the existing philosophy,
		// and also to be able to use the type for internal functions.

		public bool NA { get { return IsNA (); } set { SetNA (value); } }
		public ArrayList CurrentValue { get { return GetCurrentValue (); } }

		// Just-in-time conversion such that the JIT variable appears this variable type.	
		public CPLConvert.TypeToType JITConverter { get { return m_JITConverter; } set { m_JITConverter = value; } }

		#endregion
		/// <summary>
		/// Existing wrappers are kept and only missing indices are added, e.g. growing from 2 to 4
		/// wraps children 2 and 3.
		/// </summary>
		public void InitOccurences (uint value)
		{
			// List with dependent occurences.
			if (value > 1) {
				if (m_occurences == null) {
					m_occurences = new ArrayList ();
				}
				for (long a = m_occurences.Count; a < value; a++) {
					// NewValue picks the subclass from the child's own type.
					m_occurences.Add (NewValue (m_script, m_value.GetOccurence ((int)a)));
				}
			} else if (m_occurences != null) {
				m_occurences.Clear ();
				m_occurences = null;
			}
		}

		/// <summary>
		/// The local value is resized first so that the children InitOccurences wraps already
		/// exist.
		/// </summary>
		public override void SetDimension (uint value)
		{
			m_value.Dimension = value;
			InitOccurences (value);
		}

		public string ValueAsString { get { return ConvertValueToString (); } }

		public CPLValue this[int index] { get { return GetOccurence (index); } }

		public CPLValue (CPLScript script, ECPLExpressionType type) : base (script, type) { }
		public CPLValue (CPLScript script) : base (script) { }

		public CPLValue (CPLScript script, ICPLValue localValue) : base (script) { m_value = localValue; }

		public CPLValue (CPLScript script, ECPLValueType type) : base (script) { m_value = new CPLLocalValue (type); }

		public static ECPLValueType GetCPLType (string type)
		{
			// Matching is case-insensitive, so "s" and "S" both give SIMPLE, and unknown letters
			// give NONE.
			switch (type.ToUpper ()) {
			  case "S" : return ECPLValueType.SIMPLE;
			  case "Q" : return ECPLValueType.QUANTITY;
			  case "M" : return ECPLValueType.MULTIPLE;
			  case "T" : return ECPLValueType.TEXT;
			  case "L" : return ECPLValueType.LOGICAL;
			  default  : return ECPLValueType.NONE;
			}
		}
		public static string CPLTypeToString (ECPLValueType type)
		{
			switch (type) {
			  case ECPLValueType.SIMPLE   : return "S";
			  case ECPLValueType.MULTIPLE : return "M";
			  case ECPLValueType.TEXT     : return "T";
			  case ECPLValueType.QUANTITY : return "Q";
			  case ECPLValueType.LOGICAL  : return "L";
			  default                     : return "";
			}
		}

		public static CPLValue NewValue (CPLScript script, ECPLValueType type, bool NA)
		{
			// NONE gives null, in which case no flag is set.
			CPLValue result = NewValue (script, type);
			if (result != null)
				result.NA = NA;
			return result;
		}

		public static CPLValue NewValue (CPLScript script, ECPLValueType type, string value)
		{
			CPLValue result = NewValue (script, type);
			// The string is parsed by the subclass Set(string) overload.
			if (result != null)
				result.Set (value);
			return result;
		}

		public static CPLValue NewValue (CPLScript script, ICPLValue localValue)
		{
			if (localValue == null)
				return null;
			CPLValue result = null;
			switch (localValue.ValueType) {
			  case ECPLValueType.SIMPLE   : result = new CPLValueSimple (script, localValue); break;
			  case ECPLValueType.MULTIPLE : result = new CPLValueMultiple (script, localValue); break;
			  case ECPLValueType.TEXT     : result = new CPLValueText (script, localValue); break;
			  case ECPLValueType.QUANTITY : result = new CPLValueQuantity (script, localValue); break;
			  case ECPLValueType.LOGICAL  : result = new CPLValueLogical (script, localValue); break;
			  default                     : return null;
			}
			return result;
		}

		/// <summary>
		/// Each subclass constructor creates a fresh local value; NONE gives null.
		/// </summary>
		public static CPLValue NewValue (CPLScript script, ECPLValueType type)
		{
			switch (type) {
			  case ECPLValueType.SIMPLE   : return new CPLValueSimple   (script);
			  case ECPLValueType.MULTIPLE : return new CPLValueMultiple (script);
			  case ECPLValueType.TEXT     : return new CPLValueText     (script);
			  case ECPLValueType.QUANTITY : return new CPLValueQuantity (script);
			  case ECPLValueType.LOGICAL  : return new CPLValueLogical  (script);
			  default                     : return null;
			}
		}

		/*************************************************************************/
		#region Access

		public override uint
		GetDimension ()
		{
			return m_value.Dimension;
		}

		#endregion
		/*************************************************************************/
		#region NA operations

		protected virtual bool
		IsNA ()
		{
			return m_value.NA;
		}

		protected virtual void
		SetNA (bool value)
		{
			m_value.NA = value;
		}

		#endregion
		/*************************************************************************/
		#region Set flag operation

		protected ArrayList GetCurrentValue () { return m_value.CurrentValue;  }

		public virtual CPLValue GetOccurence (int index)
		{
			CPLValue result;
			if (Dimension > 1) {
				if (m_occurences == null) {
					InitOccurences (Dimension);
				}
				// An out-of-range index does not throw but yields the subclass NA constant, e.g.
				// index 5 on dimension 3.
				result = (index >= 0) && (index < m_occurences.Count) ? (CPLValue)m_occurences[index] : DefaultNA ();
			} else
				result = this;
			// The converter applies at dimension 1 too, so this[0] can be a different object from
			// this.
			return (m_JITConverter != null) ? m_JITConverter (result) : result;
		}

		#endregion
		/*************************************************************************/
		#region Execute

		public override ECPLValueType
		GetValueType ()
		{
			if (m_value == null)
				return ECPLValueType.NONE;
			return m_value.ValueType;
		}

		protected virtual string ConvertValueToString ()
		{
			return "toto";
		}

		#region Assignment

		protected ArrayList CopyCurrentValue (ArrayList to, ArrayList from)
		{
			// Skipping the same list matters, since clearing it before AddRange would leave it
			// empty.
			if ((to != null) && (to != from)) {
				to.Clear () ;
				to.AddRange (from);
			}
			return to;
		}

		public virtual CPLValue DefaultNA () { return null ; }

		public virtual CPLValue Set (CPLValueSimple   from) { return null ; }
		public virtual CPLValue Set (CPLValueMultiple from) { return null ; }
		public virtual CPLValue Set (CPLValueText     from) { return null ; }
		public virtual CPLValue Set (CPLValueQuantity from) { return null ; }
		public virtual CPLValue Set (CPLValueLogical  from) { return null ; }

		public virtual CPLValue Set (string from) { return this ; }

		/// <summary>
		/// Unlike the typed overloads, this copies the raw list without any type conversion.
		/// </summary>
		public CPLValue Set (CPLValue from)
		{
			NA = from.NA ;
			if (! NA) {
				CopyCurrentValue (CurrentValue, from.CurrentValue);
			} else if (from.GetValueType () == ECPLValueType.MULTIPLE) {
				CurrentValue.Clear ();
			}
			return this;
		}

		#endregion

		public override CPLValue
		Execute ()
		{
			return this;
		}

		public override CPLValue
		Execute (int occurence)
		{
			return GetOccurence (occurence);
		}

		protected override bool
		GetReadOnly ()
		{
			return m_isReadOnly;
		}

		protected override void
		SetReadOnly (bool value)
		{
			m_isReadOnly = value;
		}
		#endregion
		/*************************************************************************/
		#region hacks to always give first value of CurrentValue

		public int ValueInt ()
		{
			// These helpers read element 0 only and return int.MinValue, double.MinValue or ""
			// when NA; the cast throws if the stored element has another type.
			if (NA) {
				return int.MinValue;
			}
			return (int)CurrentValue[0];
		}

		public double ValueDouble ()
		{
			if (NA) {
				return double.MinValue;
			}
			return (double)CurrentValue[0];
		}

		public int ValueMin ()
		{
			if (NA) {
				return int.MinValue;
			}
			return (int)CurrentValue[0];
		}

		public int ValueMax ()
		{
			if (NA) {
				return int.MinValue;
			}
			// ValueMax takes the last element, which for a sorted list is the largest, e.g. 2, 5,
			// 9 gives 9.
			return (int)CurrentValue[CurrentValue.Count - 1];
		}

		public string ValueText ()
		{
			return NA ? "" : (string)CurrentValue[0];
		}

		public bool ValueBase ()
		{
			return !NA;
		}

		#endregion
	}
}
