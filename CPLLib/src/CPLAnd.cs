/*
 * Implements the & operator for two operand expressions. Build, which must run before Execute,
 * picks a combiner from the type of m_returnValue: MULTIPLE values are intersected as sorted index
 * lists and LOGICAL values go to AndLogical. Execute evaluates both operands and writes the result
 * into m_returnValue, one element per occurrence when the operator has more than one dimension.
 */
using System;
namespace CPLLib
{
	/// <summary>
	/// And operator
	/// </summary>
	public class CPLAnd: CPLLogicalOperator
	{
		private delegate CPLValue AndDelegate(CPLValue v1, CPLValue v2, CPLValue r);
		/// <summary>
		/// Set only by Build, and only for MULTIPLE or LOGICAL return types.
		/// </summary>
		private AndDelegate m_delegate;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="script"></param>
		public CPLAnd(CPLScript script):base(script)
		{
			m_key = "&";
		}

		/// <summary>
		/// AndLogical
		/// </summary>
		/// <param name="v1"></param>
		/// <param name="v2"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		public static CPLValue AndLogical(CPLValue v1, CPLValue v2, CPLValue r)
		{
			// The result is taken from the operands' NA flags alone: true and available when
			// neither is NA, false and NA otherwise.
			bool ok = !v1.NA && !v2.NA;
			r.CurrentValue[0] = ok;
			r.NA = !ok;
			return r;
		}

		/// <summary>
		/// AndMultiple
		/// </summary>
		/// <param name="v1"></param>
		/// <param name="v2"></param>
		/// <param name="r"></param>
		/// <returns></returns>
		public static CPLValue AndMultiple(CPLValue v1, CPLValue v2, CPLValue r)
		{
			if (v1.NA || v2.NA)
			{
				r.NA = true;
			}
			else
			{
				r.CurrentValue.Clear();
				int i1 = 0;
				int i2 = 0;
				// Merge walk in which the smaller index advances and equal indexes are kept, so
				// both lists must be sorted ascending. Example: [1,3,5] and [3,4,5] give [3,5].
				// When there is no common index the result is NA.
				while (i1 < v1.CurrentValue.Count && i2 < v2.CurrentValue.Count)
				{
					int index1 = (int)v1.CurrentValue[i1];
					int index2 = (int)v2.CurrentValue[i2];
					if(index1 < index2)
						i1++;
					else if(index1 > index2)
						i2++;
					else
					{
						i1++;
						i2++;
						r.CurrentValue.Add(index1);
					}
				}
				r.NA = r.CurrentValue.Count == 0;
			}
			return r;
		}

		/// <summary>
		/// Construieste
		/// </summary>
		/// <returns></returns>
		public override CPLExpression Build()
		{
			base.Build();
			switch(m_returnValue.ValueType)
			{
				case ECPLValueType.MULTIPLE:
					m_delegate = new AndDelegate(AndMultiple);
					break;
				case ECPLValueType.LOGICAL:
					m_delegate = new AndDelegate(AndLogical);
					break;
			}
			return this;
		}

		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute()
		{
			if (Dimension > 1)
			{
				for(int i = 0; i < m_returnValue.Dimension; i++)
				{
					CPLValue v1 = Op1.Execute(i);
					CPLValue v2 = Op2.Execute(i);
					m_delegate(v1, v2, m_returnValue[i]);
				}
			}
			else
			{
				CPLValue v1 = Op1.Execute();
				CPLValue v2 = Op2.Execute();
				m_delegate(v1, v2, m_returnValue);
			}
			return m_returnValue;
		}

		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute(int occurence)
		{
			CPLValue v1 = Op1.Execute(occurence);
			CPLValue v2 = Op2.Execute(occurence);
			m_delegate(v1, v2, m_returnValue[occurence]);
			return m_returnValue[occurence];
		}
	}
}
