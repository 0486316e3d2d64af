/*
 * A named or anonymous wrapper around a CPLValue, used as an expression that evaluates to that
 * value. Execute returns the stored value object itself, so a caller that changes that object
 * changes the variable. The Set overloads delegate to CPLValue.Set on the held value.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLVariable.
	/// </summary>
	public class CPLVariable : CPLExpression
	{
		protected string m_name;
		protected CPLValue m_value;

		public string Name
		{
			get { return m_name; }
		}
		
		public string CPLTypeString
		{
			get { return CPLValue.CPLTypeToString(m_value.ValueType); }
		}

		public string ValueAsString
		{
			get { return m_value.ValueAsString; }
		}

		public CPLValue Value
		{
			get { return m_value; }
		}

		public CPLVariable(CPLScript script, string name, ECPLValueType type): base(script, ECPLExpressionType.VALUE)
		{
			m_name = name;
			m_value = CPLValue.NewValue(m_script, type);
		}
		/// <summary>
		/// Keeps the given CPLValue object, so the variable and the caller share it.
		/// </summary>
		public CPLVariable(CPLScript script, string name, CPLValue value): base(script)
		{
			m_name = name;
			m_value = value;
		}
		
		/// <summary>
		/// Builds an unnamed literal: the new value's list is emptied and given this one item, and
		/// NA is cleared so the value counts as present.
		/// </summary>
		public CPLVariable(CPLScript script, ECPLValueType type, object value): base(script, ECPLExpressionType.VALUE)
		{
			m_name = "";
			m_value = CPLValue.NewValue(m_script, type);

			m_value.CurrentValue.Clear();
			m_value.CurrentValue.Add(value);
			m_value.NA = false;
		}

		public void Set(string text)
		{
			m_value.Set(text);
		}
		
		public void Set(CPLVariable from)
		{
			m_value.Set(from.Value);
		}

		public void Set(CPLValue from)
		{
			m_value.Set(from);
		}

		public override string ToString()
		{
			return ValueAsString;
		}

		override public CPLValue Execute()
		{
			return m_value;
		}

		override public CPLValue Execute(int occurence)
		{
			// Returns the entry for a single occurrence index.
			return m_value[occurence];
		}

		override public void SetDimension(uint value)
		{ 
			m_value.SetDimension(value);
		}

		override public uint GetDimension()
		{ 
			return m_value.GetDimension();
		}

		override public CPLLib.ECPLValueType GetValueType()
		{ 
			// Only this accessor checks for a missing value; CPLTypeString and ValueAsString use
			// m_value directly.
			if(m_value == null)
			{
				return ECPLValueType.NONE;
			}
			return m_value.ValueType;
		}
	}
}
