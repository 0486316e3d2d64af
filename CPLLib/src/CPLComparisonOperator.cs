/*
 * Evaluates the script language's comparison operators (greater, less, equal, not equal, between,
 * outside) on operands of any value type. Build builds every operand, merges their value types
 * into one, wraps operands of another type in a converter, and then picks one static routine by
 * operator key and merged type. Execute gathers operand values into a list and passes them to that
 * routine, once per occurrence when the dimension exceeds one. Each routine writes its outcome
 * into a logical return value: the bool goes in CurrentValue[0], and a false outcome is also
 * flagged NA. Build must run before Execute, because Execute calls the chosen routine without
 * checking it.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Operator node whose m_key text selects the comparison family, and whose merged operand type
	/// selects the variant within that family.
	/// </summary>
	public class CPLComparisonOperator : CPLOperator
	{
    	/// <summary>
    	/// Contract for every comparison routine: values holds CPLValue objects with the subject
    	/// first, and the routine writes its outcome into returnValue and returns the same bool.
    	/// </summary>
    	public delegate bool ComparisonDelegate(System.Collections.ArrayList values,CPLValue returnValue);

		/// <summary>
		/// Null until Build assigns it. Execute and Execute(int) call it directly, so a node whose
		/// Build returned null must not be executed.
		/// </summary>
		protected ComparisonDelegate m_delegate;

		/*key must be in between,outside,=,==,>,>=,<,<=,<>*/

		public CPLComparisonOperator(CPLScript script,string key) : base(script)
		{
			// The key is matched by exact, case-sensitive string comparison in Build and
			// AllowArgsList, so text such as "Between" matches no case and Build logs UNEXPECTED.
			m_key=key;
		}

		//SimpleGT
		public static bool SimpleGT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			// Starts true, so a list holding only the subject yields true; with no items at all,
			// reading values[0] throws.
			bool rslt=true;
			// The first value is the subject; it must be strictly greater than every later value.
			// For example, 7 against 3 and 5 gives true, while 7 against 3 and 7 stops at 7 and
			// gives false.
			int val1=((CPLValue)values[0]).ValueInt();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueInt()>=val1) {rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}

		//QuantityGT
		public static bool QuantityGT(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool rslt=true;
			// Same rule as SimpleGT, but on ValueDouble, so fractional quantities compare exactly
			// as doubles.
			double val1=((CPLValue)values[0]).ValueDouble();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueDouble()>=val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//TextGT
		public static bool TextGT(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			// Uses string.CompareTo, a culture-sensitive ordering in .NET, not an ordinal one;
			// each later text must sort strictly before the subject.
			string val1=((CPLValue)values[0]).ValueText();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueText().CompareTo(val1)>=0){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//MultipleGT
		public static bool MultipleGT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Only the largest element of each multiple value is compared; for example, {2,9}
			// against {8} compares 9 with 8 and gives true.
			int val1=((CPLValue)values[0]).ValueMax();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueMax()>=val1) {rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//LogicalGT
		public static bool LogicalGT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// For logical values, presence is compared instead of content: true only when the
			// subject is present (not NA) and every later value is NA.
			bool val1=!((CPLValue)values[0]).NA;
			for(int i=1;i<values.Count;++i)
				if(!((CPLValue)values[i]).NA || !val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}

		//SimpleGE
		public static bool SimpleGE(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Same as SimpleGT except that equal values pass; only a later value strictly above
			// the subject fails.
			int val1=((CPLValue)values[0]).ValueInt();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueInt()>val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//QuantityGE
		public static bool QuantityGE(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			double val1=((CPLValue)values[0]).ValueDouble();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueDouble()>val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//TextGE
		public static bool TextGE(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			// Here the subject's text is fetched again on each pass, whereas TextGT reads it once;
			// the ordering is the same CompareTo, with equal texts allowed.
			CPLValue val1=(CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueText().CompareTo(val1.ValueText())>0){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//MultipleGE
		public static bool MultipleGE(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			// The maximum is held as a double here, and each later maximum is promoted to double
			// for the comparison.
			double val1=((CPLValue)values[0]).ValueMax();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueMax()>val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//LogicalGE
		public static bool LogicalGE(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Fails only when a later value is present while the subject is NA, so a present
			// subject passes against anything.
			bool val1=!((CPLValue)values[0]).NA;
			for(int i=1;i<values.Count;++i)
				if(!((CPLValue)values[i]).NA && !val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}

		//SimpleLT
		public static bool SimpleLT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Mirror of SimpleGT: the subject must be strictly below every later value. For
			// example, 2 against 5 and 9 gives true, and 2 against 2 gives false.
			int val1=((CPLValue)values[0]).ValueInt();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueInt()<=val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//QuantityLT
		public static bool QuantityLT(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			double val1=((CPLValue)values[0]).ValueDouble();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueDouble()<=val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//TextLT
		public static bool TextLT(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			CPLValue val1=(CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueText().CompareTo(val1.ValueText())<=0){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//MultipleLT
		public static bool MultipleLT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			int val1=((CPLValue)values[0]).ValueMax();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueMax()<=val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//LogicalLT
		public static bool LogicalLT(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// True only when the subject is NA and every later value is present, which is the
			// reverse of LogicalGT.
			bool val1=!((CPLValue)values[0]).NA;
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).NA || val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}

		//SimpleLE
		public static bool SimpleLE(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Fails only when a later value is strictly below the subject, so equal values pass.
			int val1=((CPLValue)values[0]).ValueInt();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueInt()<val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//QuantityLE
		public static bool QuantityLE(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			double val1=((CPLValue)values[0]).ValueDouble();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueDouble()<val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//TextLE
		public static bool TextLE(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			string val1=((CPLValue)values[0]).ValueText();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueText().CompareTo(val1)<0){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//MultipleLE
		public static bool MultipleLE(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			int val1=((CPLValue)values[0]).ValueMax();
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).ValueMax()<val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}
		//LogicalLE
		public static bool LogicalLE(System.Collections.ArrayList values,CPLValue returnValue)
		{	
			bool             rslt=true;
			// Fails only when the subject is present and some later value is NA.
			bool val1=!((CPLValue)values[0]).NA;
			for(int i=1;i<values.Count;++i)
				if(((CPLValue)values[i]).NA && val1){rslt=false;break;}

			returnValue.NA=!rslt;
			returnValue.CurrentValue[0]=rslt;
			return rslt;
		}

		//SimpleEqual
		public static bool SimpleEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			// An "any of" test: the subject is compared with each later value in turn, and the
			// loop stops at the first match.
			CPLValue value1 = (CPLValue)values[0];

			for(int i=1;i<values.Count;++i)
			{
				CPLValue value2 = (CPLValue)values[i];
				// Two NA values count as equal. A present value never equals an NA one. Two
				// present values compare their raw CurrentValue[0] cast to int.
				rslt = (value1.NA && value2.NA) || (!value1.NA && !value2.NA && (int)value1.CurrentValue[0]==(int)value2.CurrentValue[0]);
				// When no value matches, rslt holds the outcome of the last comparison, which is
				// false. A one-item list skips the loop and stays true.
				if(rslt) break;
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//QuantityEqual
		public static bool QuantityEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			CPLValue value1 = (CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
			{
				CPLValue value2 = (CPLValue)values[i];
				// Doubles are compared with ==, so values that differ only by rounding count as
				// unequal.
				rslt = (value1.NA && value2.NA) || (!value1.NA && !value2.NA && (double)value1.CurrentValue[0]==(double)value2.CurrentValue[0]);
				if(rslt) break;
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//TextEqual
		public static bool TextEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			CPLValue value1 = (CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
			{
				CPLValue value2 = (CPLValue)values[i];
				// String.Equals here is ordinal and case-sensitive, unlike the CompareTo ordering
				// used by the text ordering routines.
				rslt = (value1.NA && value2.NA) || (!value1.NA && !value2.NA && ((string)value1.CurrentValue[0]).Equals((string)value2.CurrentValue[0]));
				if(rslt) break;
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//MultipleEqual
		public static bool MultipleEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			// Two multiple values are equal when they share at least one element; the subject may
			// match any later operand.
			CPLValue value1 = (CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
			{
				CPLValue value2 = (CPLValue)values[i];
				if(!value1.NA && !value2.NA)
				{
					// These starting values differ on purpose: if either list is empty the walk
					// never runs, and the check after it sees val1 != val2 and yields false.
					int idx1=0,idx2=0,val1=int.MinValue,val2=int.MaxValue;
					// A merge walk that always advances the side holding the smaller element. It
					// finds a shared element only when both lists are in ascending order. For
					// example, {1,4,7} and {2,4}: 1<2 advances the left side, then 4>2 advances
					// the right side, then 4==4 ends the walk with a match.
					while(idx1 < value1.CurrentValue.Count && idx2 < value2.CurrentValue.Count)
					{
						val1 = (int)value1.CurrentValue[idx1];
						val2 = (int)value2.CurrentValue[idx2];
						if(val1==val2) break;
						else if(val1<val2) ++idx1;
						else	++idx2;
					}
					// When the walk runs off the end without a match, val1 and val2 hold the last
					// elements examined, and these differ.
					if(val1!=val2) rslt=false;
					else rslt=true;
				}
				else rslt = value1.NA && value2.NA;
				// The first operand that shares an element ends the search with true.
				if(rslt) break;
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//LogicalEqual
		public static bool LogicalEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool             rslt=true;
			CPLValue value1 = (CPLValue)values[0];
			for(int i=1;i<values.Count;++i)
			{
				CPLValue value2 = (CPLValue)values[i];
				// Present logical values compare their stored bools; NA matches only NA, as in the
				// other Equal routines.
				rslt = (value1.NA && value2.NA) || (!value1.NA && !value2.NA && (bool)value1.CurrentValue[0]== (bool)value2.CurrentValue[0]);
				if(rslt) break;
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}

		//SimpleNotEqual
		public static bool SimpleNotEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			// The Equal routine writes into returnValue first. Those fields are then overwritten
			// with the negated outcome, so the final NA and CurrentValue[0] reflect not-equal. An
			// equal-to-none result becomes true here.
			bool rslt = !SimpleEqual(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//QuantityNotEqual
		public static bool QuantityNotEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool rslt = !QuantityEqual(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//TextNotEqual
		public static bool TextNotEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool rslt = !TextEqual(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//MultipleNotEqual
		public static bool MultipleNotEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool rslt = !MultipleEqual(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//LogicalNotEqual
		public static bool LogicalNotEqual(System.Collections.ArrayList values,CPLValue returnValue)
		{
			bool rslt = !LogicalEqual(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}

		//LBound required for between and outside
		private static System.Collections.ArrayList LBound(System.Collections.ArrayList values)
		{
			// Pairs the subject with the lower bound, so a GT routine can test subject > low; it
			// assumes at least two items.
			return new System.Collections.ArrayList(new object[] {values[0],values[1]});
		}
		//RBound required for between and outside
		private static System.Collections.ArrayList RBound(System.Collections.ArrayList values)
		{
			// Pairs the subject with the upper bound (third item) for the LT test; it assumes at
			// least three items.
			return new System.Collections.ArrayList(new object[] {values[0],values[2]});
		}

		//SimpleBetween
		public static bool SimpleBetween(System.Collections.ArrayList values, CPLValue returnValue)
		{
			// Any count other than three leaves rslt false, so a malformed between yields false
			// without an error, and the matching outside yields true.
			bool rslt = false;
			if(values.Count==3)
			{
				// Both bounds are exclusive. For example, 5 between 1 and 9 passes both tests, but
				// 1 between 1 and 9 fails at this step.
				rslt = SimpleGT(LBound(values),returnValue);
				// The upper test runs only when the lower test passed. Both calls write into the
				// same returnValue, and the final assignments below replace whatever they left
				// there.
				if(rslt) rslt = SimpleLT(RBound(values),returnValue);
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//QuantityBetween
		public static bool QuantityBetween(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool rslt = false;
			if(values.Count==3)
			{
				rslt = QuantityGT(LBound(values),returnValue);
				if(rslt) rslt = QuantityLT(RBound(values),returnValue);
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//TextBetween
		public static bool TextBetween(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool rslt = false;
			if(values.Count==3)
			{
				rslt = TextGT(LBound(values),returnValue);
				if(rslt) rslt = TextLT(RBound(values),returnValue);
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//MultipleBetween
		public static bool MultipleBetween(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool rslt = false;
			if(values.Count==3)
			{
				rslt = MultipleGT(LBound(values),returnValue);
				if(rslt) rslt = MultipleLT(RBound(values),returnValue);
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//LogicalBetween
		public static bool LogicalBetween(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool rslt = false;
			if(values.Count==3)
			{
				rslt = LogicalGT(LBound(values),returnValue);
				if(rslt) rslt = LogicalLT(RBound(values),returnValue);
			}
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}

		//SimpleOutside
		public static bool SimpleOutside(System.Collections.ArrayList values, CPLValue returnValue)
		{
			// Outside is the plain negation of Between, so a value equal to either bound counts as
			// outside; for example, 9 outside 1 and 9 is true.
			bool rslt = !SimpleBetween(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//QuantityOutside
		public static bool QuantityOutside(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool rslt = !QuantityBetween(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//TextOutside
		public static bool TextOutside(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool  rslt = !TextBetween(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//MultipleOutside
		public static bool MultipleOutside(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool  rslt = !MultipleBetween(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}
		//LogicalOutside
		public static bool LogicalOutside(System.Collections.ArrayList values, CPLValue returnValue)
		{
			bool  rslt = !LogicalBetween(values,returnValue);
			returnValue.NA = !rslt;
			returnValue.CurrentValue[0] = rslt;
			return rslt;
		}

		public override CPLExpression Build()
		{
			int operandsNumber,iOperand;
			ECPLValueType valueType;
			CPLExpression expr;
			uint dimension = 1;
			
			valueType = ECPLValueType.NONE;

			// Positions gives the operand count the key expects. Int32.MaxValue skips the check,
			// and a mismatch is logged while building carries on.
			operandsNumber = CPLOperators.Positions(m_script,m_key);
			if(operandsNumber!=Int32.MaxValue && operandsNumber!=m_operands.Count)
			{
				this.m_script.LogError(ECPLParserError.INVALIDOPERANDSNUMBER);
			}

			// The first operand's type seeds the merge; each later operand's type is folded in
			// through TypeImplicitConversion, in operand order.
			Op1.Build();
			valueType = Op1.ValueType;

			for(iOperand=1;iOperand<m_operands.Count;++iOperand)
			{
				expr = (CPLExpression)m_operands[iOperand];
				expr.Build();
				valueType = this.TypeImplicitConversion(valueType,expr.ValueType);
			}

			// Second pass: now that the common type is known, any operand of another type is
			// wrapped so that the chosen routine can cast every value to one type.
			for(iOperand=0;iOperand<m_operands.Count;++iOperand)
			{
				expr = ((CPLExpression)m_operands[iOperand]);
				if(expr.ValueType != valueType)
				{
					// The wrapper replaces the list entry, but expr still refers to the unwrapped
					// operand, and the dimension test below reads that.
					m_operands[iOperand] = new CPLConverter(m_script,valueType,expr);
				}
				// The result takes the largest operand dimension, so a single scalar compared with
				// a multi-occurrence operand produces one result per occurrence.
				if(expr.Dimension > dimension) 
					dimension = expr.Dimension;
			}

			// Two-level dispatch: the key picks the family and the merged type picks the variant.
			// A type outside the five handled types leaves m_delegate unassigned.
			switch(m_key)
			{
				case ">":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleGT); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityGT); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextGT); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleGT); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalGT); break;
					}
					break;
				}
				case ">=":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleGE); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityGE); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextGE); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleGE); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalGE); break;
					}
					break;
				}
				case "<":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleLT); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityLT); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextLT); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleLT); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalLT); break;
					}
					break;
				}
				case "<=":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleLE); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityLE); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextLE); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleLE); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalLE); break;
					}
					break;
				}
				// "=" and "==" are synonyms and share the Equal routines.
				case "==":
				case "=":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleEqual); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityEqual); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextEqual); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleEqual); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalEqual); break;
					}
					break;
				}
				case "<>":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleNotEqual); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityNotEqual); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextNotEqual); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleNotEqual); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalNotEqual); break;
					}
					break;
				}
				// Between expects the subject followed by the lower and then the upper bound; the
				// routine checks that there are exactly three values.
				case "between":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleBetween); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityBetween); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextBetween); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleBetween); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalBetween); break;
					}
					break;
				}
				case "outside":
				{
					switch(valueType)
					{
						case ECPLValueType.SIMPLE:
							m_delegate = new ComparisonDelegate(SimpleOutside); break;
						case ECPLValueType.QUANTITY:
							m_delegate = new ComparisonDelegate(QuantityOutside); break;
						case ECPLValueType.TEXT:
							m_delegate = new ComparisonDelegate(TextOutside); break;
						case ECPLValueType.MULTIPLE:
							m_delegate = new ComparisonDelegate(MultipleOutside); break;
						case ECPLValueType.LOGICAL:
							m_delegate = new ComparisonDelegate(LogicalOutside); break;
					}
					break;
				}
			}
			// Reached when the key or the merged type matched no case; the null return tells the
			// caller that no usable node was built.
			if(m_delegate==null)
			{
				this.m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}

			// Every comparison yields a logical value, whatever the operand type, sized to the
			// merged dimension.
			m_returnValue = CPLValue.NewValue(m_script,ECPLValueType.LOGICAL);
			m_returnValue.Dimension = dimension;
			return this;
		}
		public override CPLValue Execute()
		{
			// The dimension decides whether each occurrence is evaluated separately or the
			// operands are evaluated once.
			uint dim=this.Dimension;
			System.Collections.ArrayList args = new System.Collections.ArrayList();

			// When there are several occurrences, each operand is asked for occurrence i, and the
			// outcome is written into the matching per-occurrence slot of m_returnValue.
			if(dim > 1)
			for(int i=0;i<dim;++i)
			{
				// The argument list is reused across occurrences, so it is cleared to keep values
				// from the previous occurrence out of the routine.
				args.Clear();
				foreach(CPLExpression op in m_operands)
					args.Add(op.Execute(i));
				// The routine's bool return is ignored here; the outcome is read back from the
				// slot it wrote.
				m_delegate(args,((CPLValue)m_returnValue[i]));
			}
			else
			{
				foreach(CPLExpression op in m_operands)
					args.Add(op.Execute());
				m_delegate(args,m_returnValue);
			}
			return m_returnValue;
		}
		public override CPLValue Execute(int occurence)
		{
			// Evaluates a single occurrence on request, for example when an enclosing
			// multi-occurrence expression drives this node one index at a time.
			System.Collections.ArrayList args = new System.Collections.ArrayList();
			foreach(CPLExpression op in m_operands)
				args.Add(op.Execute(occurence));

			// The occurrence index must be within the dimension set by Build, because it indexes
			// the per-occurrence return values directly.
			m_delegate(args,(CPLValue)m_returnValue[occurence]);
			return (CPLValue)m_returnValue[occurence];
		}
		/// <summary>
		/// The equality operators accept an argument list on the right, matching the "any of"
		/// loops in the Equal routines; between and outside take their two bounds as a list.
		/// </summary>
		public override bool AllowArgsList()
		{
			// Uses the same exact-text matching as Build, so both "=" and "==" qualify, while
			// ordering keys such as ">" do not.
			return (m_key.Equals("=") || m_key.Equals("==") || m_key.Equals("<>") || m_key.Equals("between") || m_key.Equals("outside"));
		}
	}
}
