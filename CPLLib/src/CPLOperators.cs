/*
 * Singleton registry of operator keys, with static tables giving each key's class, operand count
 * and binding priority. The meaning of "=" depends on CPLScript.EqualIsForAssignment at the time
 * of lookup: assignment with two operands, or comparison with an unbounded count. Keys are matched
 * case-sensitively.
 */
using System;
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLOperators.
	/// </summary>
	public class CPLOperators
	{
		/// <summary>
		/// Each key is stored as its own value; only the keys are used, by IsOperator.
		/// </summary>
		private Hashtable m_operators = new Hashtable();

		private CPLOperators()
		{
			m_operators.Add("=", "=");
			m_operators.Add("+", "+");
			m_operators.Add("-", "-");
			m_operators.Add("*", "*");
			m_operators.Add("**", "**");
			m_operators.Add("/", "/");
			m_operators.Add("%", "%");
			m_operators.Add("++", "++");
			m_operators.Add("--", "--");
			m_operators.Add("+=", "+=");
			m_operators.Add("-=", "-=");
			m_operators.Add("*=", "*=");
			m_operators.Add("/=", "/=");
			m_operators.Add("&", "&");
			m_operators.Add("|", "|");
			m_operators.Add("!", "!");
			m_operators.Add("~", "~");
			m_operators.Add("^", "^");
			m_operators.Add(">", ">");
			m_operators.Add(">=", ">=");
			m_operators.Add("<", "<");
			m_operators.Add("<=", "<=");
			m_operators.Add("==", "==");
			m_operators.Add("<>", "<>");
			m_operators.Add("between", "between");
			m_operators.Add("outside", "outside");
		}

		private bool _isOperator(string key)
		{
			return m_operators.ContainsKey(key);
		}


		public static bool IsOperator(string key)
		{
			return m_instance._isOperator(key);
		}


		/// <summary>
		/// Creates the operator and makes value its first operand; an unknown key returns null.
		/// </summary>
		public static CPLOperator NewOperator(CPLScript script, string key, CPLExpression value)
		{
			CPLOperator op = NewOperator(script, key);
			if(op != null)
			{
				op.Add(value);
			}
			return op;
		}

		public static CPLOperator NewOperator(CPLScript script, string key)
		{
			switch(key)
			{
				// The flag is read at creation time, so a parser must set it before the "=" token
				// is turned into an operator.
				case "=":
					if(script.EqualIsForAssignment)
					{
						return new CPLLib.CPLAssignOperator(script, key);
					}
					else
					{
						return new CPLLib.CPLComparisonOperator(script, key);
					}

				// All compound keys produce a CPLAssignOperator that keeps the key.
				case "+=":
				case "-=":
				case "*=":
				case "/=":
				case "&=":
				case "|=":
				case "^=":
				case "~=":
				case "**=":
					return new CPLAssignOperator(script, key);

				case "+":
					return new CPLAdd(script);

				case "-":
					return new CPLSubstract(script);

				case "*":
					return new CPLMultiply(script);

				case "**":
					return new CPLPow(script);

				case "/":
					return new CPLDivide(script);

				case "%":
					return new CPLModulo(script);

				case "++":
					return new CPLIncrement(script);

				case "--":
					return new CPLDecrement(script);

				case "&":
					return new CPLAnd(script);

				case "|":
					return new CPLOr(script);

				case "!":
					return new CPLNot(script);

				case "~":
					return new CPLExcept(script);

				case "^":
					return new CPLXor(script);

				case ">":
				case ">=":
				case "<":
				case "<=": 
				case "==":
				case "<>":
				case "between":
				case "outside":
					// Lowercasing leaves these keys unchanged, since the switch matches only
					// lowercase spellings.
					return new CPLComparisonOperator(script, key.ToLower());
			}

			return null;
		}

		/// <summary>
		/// Operand count per key, where int.MaxValue marks an unbounded list used by comparisons.
		/// CPLOperator.Pop treats such a list as full once it has a right operand. Keys not listed
		/// here, including the compound assignments, default to 2.
		/// </summary>
		public static int Positions(CPLScript script, string key)
		{
			switch(key)
			{
				case "=":
					if(script.EqualIsForAssignment)
					{
						return 2;
					}
					else
					{
						return int.MaxValue;
					}

				case "+":
					return 2;

				case "-":
					return 2;

				case "*":
					return 2;

				case "**":
					return 2;

				case "/":
					return 2;

				case "%":
					return 2;

				case "&":
					return 2;

				case "|":
					return 2;

				case "!":
					return 1;

				case "~":
					return 2;

				case "^":
					return 2;

				case "++":
					return 1;

				case "--":
					return 1;

				case "(":
					return 1;

				case ">":
				case ">=":
				case "<":
				case "<=": 
				case "<>":
					return int.MaxValue;

				case "==":
					return int.MaxValue;

				case "between":
				case "outside":
					// Three operands, so these operators are full after their third Add.
					return 3;
			}

			return 2;
		}

		/// <summary>
		/// Gives binding strength, from 0 for assignment up to 5 for unary operators and power;
		/// unknown keys get -1. For example, in a + b * c the * (4) binds before the + (3).
		/// </summary>
		public static int Priority(string key)
		{
			switch (key)
			{
				case "=":
					return 0;

				case "+": 
					return 3;

				case "-":
					return 3;

				case "*":
					return 4;
				
				case "|":
				case "&":
				case "~":
				case "^":
					return 1;

				case "/":
				case "%":
					return 4;

				case "++":
				case "--":
				case "**":
				case "!":
					return 5;

				case ">":
				case ">=":
				case "<":
				case "<=": 
				case "==":
				case "<>":
				case "between":
				case "outside":
					return 2;
			}

			return -1;
		}

		/// <summary>
		/// Created during type initialisation, before any static method runs.
		/// </summary>
		private static CPLOperators m_instance = new CPLOperators();
	}
}
