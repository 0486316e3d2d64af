/*
 * Stores the raw data behind a script value: a type, an NA flag and a list of current values. For
 * a dimension above 1 it instead keeps a list of child values of dimension 1, one per occurrence.
 * Resizing adds children as needed, and Init resets either the children or the single value to its
 * NA placeholder.
 */
using System;
using System.Collections;

namespace CPLLib
{
	public class CPLLocalValue : ICPLValue
	{
		// class members
		ECPLValueType m_valueType;
		bool m_NA;
		ArrayList m_currentValue = new ArrayList ();
		/// <summary>
		/// Child CPLLocalValue objects, null whenever the dimension is 1.
		/// </summary>
		ArrayList m_occurences;
		uint m_dimension = 1;

		//constructor
		public CPLLocalValue (ECPLValueType valueType)
		{
			m_valueType = valueType;
			SetDimension (1);
			Init ();
		}

		public CPLLocalValue (ECPLValueType valueType, uint dimension)
		{
			m_valueType = valueType;
			SetDimension (dimension);
			Init ();
		}

		public ECPLValueType ValueType { get { return m_valueType; } }

		public string ValueAsString { get { return "to be implemented"; } }

		public void Init ()
		{
			// With several occurrences only the children are reset; this object's own flag and
			// list keep their state.
			if (m_dimension > 1) {
				foreach (CPLLocalValue occurence in m_occurences) {
					occurence.Init ();
				}
				return;
			}
			m_NA = true;
			m_currentValue.Clear ();
			// Each type gets a placeholder: SIMPLE Int32.MinValue, QUANTITY NaN, TEXT "", LOGICAL
			// false, while NONE and MULTIPLE stay empty.
			switch (m_valueType) {
			  case ECPLValueType.NONE:
			  case ECPLValueType.MULTIPLE:
				  break;
			  case ECPLValueType.SIMPLE:
				  m_currentValue.Add (Int32.MinValue);
				  break;
			  case ECPLValueType.QUANTITY:
				  m_currentValue.Add (Double.NaN);
				  break;
			  case ECPLValueType.TEXT:
				  m_currentValue.Add ("");
				  break;
			  case ECPLValueType.LOGICAL:
				  m_currentValue.Add (false);
				  break;
			  default:
				  throw (new System.ArgumentOutOfRangeException ());
			}
		}

		// Methods and properties

		public uint Dimension {
			get {
				return m_dimension;
			}
			set {
				SetDimension (value);
			}
		}

		void SetDimension (uint value)
		{
			m_dimension = value;
			if (value == 1) {
				if (m_occurences != null) {
					m_occurences.Clear ();
					m_occurences = null;
				}
				return;
			}
			if (m_occurences == null) {
				m_occurences = new ArrayList ();
			}
			// The list only grows: going from 5 to 3 keeps all 5 children, while going to 1 drops
			// them all.
			for (long a = m_occurences.Count; a < m_dimension; a++) {
				m_occurences.Add (new CPLLocalValue (m_valueType));
			}

		}

		public bool NA { get { return m_NA; } set { m_NA = value; } }

		public ArrayList CurrentValue { get { return m_currentValue; } }

		public ICPLValue GetOccurence (int index)
		{
			// With dimension 1 the value is its own only occurrence, whatever the index.
			if (m_dimension == 1)
				return this;
			return (ICPLValue)m_occurences[index];
		}

		public bool IsReadOnly { get { return false; } }
	}
}
