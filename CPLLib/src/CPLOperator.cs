/*
 * Base class for operator nodes that collect their operands while an expression is parsed. The
 * allowed operand count comes from CPLOperators.Positions for this node's key, and Add, Full and
 * Pop all check it. Comparisons have an unbounded count and so accept any number of operands.
 * TypeImplicitConversion picks a result type from two operand types, and GetValueType and
 * GetDimension report the result value once a subclass has set it.
 */
using System;
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLOperator.
	/// </summary>
	public class CPLOperator: CPLExpression
	{
		/// <summary>
		/// Operands in parse order; index 0 holds the left operand.
		/// </summary>
		protected ArrayList m_operands = new ArrayList();
		/// <summary>
		/// Stays null until a subclass sets it; until then the node reports type NONE and dimension
		/// 1.
		/// </summary>
		protected CPLValue m_returnValue;		
		/// <summary>
		/// Key used for every count and priority lookup. The constructors here leave it null, and a
		/// null key falls to the default of 2 in Positions.
		/// </summary>
		protected string m_key;

		public CPLExpression Op1
		{
			get{ return m_operands[0] as CPLExpression; }
		}
		public CPLExpression Op2
		{
			get{ return m_operands[1] as CPLExpression; }
		}
		public int Priority
		{			
			get { return CPLOperators.Priority(m_key); }
		}

		public int Positions
		{			
			get { return CPLOperators.Positions(m_script, m_key); }
		}

		/// <summary>
		/// Operands added here bypass the count check and are not given this node as their Parent.
		/// </summary>
		public CPLOperator(CPLScript script, CPLExpression v1, CPLExpression v2): base(script, ECPLExpressionType.OPERATOR)
		{
			m_operands.Add(v1);
			m_operands.Add(v2);
		}
		public CPLOperator(CPLScript script): base(script, ECPLExpressionType.OPERATOR)
		{
		}
		public virtual bool Add(CPLExpression operand)
		{
			// Example: "!" has one position, so a second Add returns false and leaves the list
			// unchanged.
			if(m_operands.Count >= CPLOperators.Positions(m_script, m_key))
			{
				return false;
			}

			// Pop sets Parent back to null when the operand is taken out again.
			operand.Parent = this;
			m_operands.Add(operand);
			return true;
		}

		public CPLValue Op(int index)
		{
			// Casts the stored operand to CPLValue, so the entry at that index must be a value and
			// not some other kind of expression.
			return (CPLValue)m_operands[index];
		}

		public bool Full()
		{
			// For an unbounded operator Positions returns int.MaxValue, so this is never true for
			// it.
			return m_operands.Count == CPLOperators.Positions(m_script, m_key);
		}

		/// <summary>
		/// Return true if it is a post position operator like x++
		/// </summary>
		/// <returns></returns>
		virtual public bool SetPost()
		{
			return false;
		}


		/// <summary>
		/// Removes the last operand only when the operator is full. For example, with 2 positions
		/// and 2 operands it removes index 1. An operator without a fixed count (a comparison)
		/// counts as full once it holds a right operand. A partly filled operator returns null and
		/// keeps its operands.
		/// </summary>
		virtual public CPLExpression Pop()
		{
			CPLExpression val = null;
			int nb = CPLOperators.Positions(m_script, m_key);
			if(nb == int.MaxValue && m_operands.Count > 1)
				nb = m_operands.Count;
			if(m_operands.Count == nb)
			{
				val = (CPLExpression)m_operands[nb-1];
				m_operands.RemoveAt(nb-1);

			}

			if(val != null)
			{
				val.Parent = null;
			}

			return val;
		}

		override public CPLLib.ECPLValueType GetValueType()
		{ 
			if(m_returnValue == null)
			{
				return ECPLValueType.NONE;
			}
			return m_returnValue.ValueType;
		}

		override public uint GetDimension()
		{ 
			if(m_returnValue == null)
			{
				return 1;
			}
			return m_returnValue.Dimension;
		}

		/// <summary>
		/// The result is the higher-ranked of the two types in the order LOGICAL, MULTIPLE,
		/// QUANTITY, SIMPLE, TEXT, NONE, so the order of the arguments does not matter. Example:
		/// TEXT with QUANTITY gives QUANTITY, and SIMPLE with LOGICAL gives LOGICAL. Any type
		/// outside these six gives NONE.
		/// </summary>
		virtual public ECPLValueType TypeImplicitConversion(CPLLib.ECPLValueType valueType1, CPLLib.ECPLValueType valueType2)
		{
			ECPLValueType returnType = ECPLValueType.NONE;
			switch(valueType1)
			{
				case ECPLValueType.SIMPLE:
					switch(valueType2)
					{
						case ECPLValueType.SIMPLE:
							returnType = ECPLValueType.SIMPLE;
							break;

						case ECPLValueType.MULTIPLE:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.TEXT:
							returnType = ECPLValueType.SIMPLE;
							break;

						case ECPLValueType.QUANTITY:
							returnType = ECPLValueType.QUANTITY;
							break;

						case ECPLValueType.LOGICAL:
							returnType = ECPLValueType.LOGICAL;
							break;

						case ECPLValueType.NONE:
							returnType = valueType1;
							break;
					}
					break;

				case ECPLValueType.MULTIPLE:
					switch(valueType2)
					{
						case ECPLValueType.SIMPLE:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.MULTIPLE:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.TEXT:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.QUANTITY:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.LOGICAL:
							returnType = ECPLValueType.LOGICAL;
							break;

						case ECPLValueType.NONE:
							returnType = valueType1;
							break;
					}
					break;

				case ECPLValueType.TEXT:
					switch(valueType2)
					{
						case ECPLValueType.SIMPLE:
							returnType = ECPLValueType.SIMPLE;
							break;

						case ECPLValueType.MULTIPLE:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.TEXT:
							returnType = ECPLValueType.TEXT;
							break;

						case ECPLValueType.QUANTITY:
							returnType = ECPLValueType.QUANTITY;
							break;

						case ECPLValueType.LOGICAL:
							returnType = ECPLValueType.LOGICAL;
							break;

						case ECPLValueType.NONE:
							returnType = valueType1;
							break;
					}
					break;

				case ECPLValueType.QUANTITY:
					switch(valueType2)
					{
						case ECPLValueType.SIMPLE:
							returnType = ECPLValueType.QUANTITY;
							break;

						case ECPLValueType.MULTIPLE:
							returnType = ECPLValueType.MULTIPLE;
							break;

						case ECPLValueType.TEXT:
							returnType = ECPLValueType.QUANTITY;
							break;

						case ECPLValueType.QUANTITY:
							returnType = ECPLValueType.QUANTITY;
							break;

						case ECPLValueType.LOGICAL:
							returnType = ECPLValueType.LOGICAL;
							break;

						case ECPLValueType.NONE:
							returnType = valueType1;
							break;
					}
					break;

				case ECPLValueType.LOGICAL:
					returnType = ECPLValueType.LOGICAL;
					break;

				case ECPLValueType.NONE:
					returnType = valueType2;
					break;
			}

			return returnType;
		}

		virtual public bool AllowArgsList()
		{
			return false;
		}
	}
}
