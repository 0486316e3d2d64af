/*
 * Parses an infix expression into an operator tree rooted at m_root. Parse reads atoms with
 * GetAtom: parenthesised groups, constants, variables, indexed accessors, function calls, and
 * prefix or postfix unary operators. It reads binary operators with NextOp and uses Merge to place
 * each new one in the tree by Priority. Build, Execute and the type, dimension and read queries
 * all forward to m_root. Execute therefore needs a successful Parse first.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLValueExpression.
	/// </summary>
	public class CPLValueExpression:CPLExpression
	{
		protected CPLExpression m_root;
		public CPLValueExpression(CPLScript script)
			:base(script)
		{}
		/// <summary>
		/// Merge operators according to priotity
		/// </summary>
		/// <param name="ex1"></param>
		/// <param name="ex2"></param>
		/// <returns></returns>
		private CPLExpression Merge(CPLOperator ex1, CPLOperator ex2)
		{
			//find the first lower priority
			if(ex2.Priority <= ex1.Priority)
			{
				// Climbs from the previous operator through its parents while they have a higher
				// or equal Priority. Because equal priorities climb too, they group left to right:
				// a-b-c becomes (a-b)-c.
				do
				{
					ex1 = (CPLOperator)ex1.Parent;
				}while(ex1 != null && ex1.Priority >= ex2.Priority);
			}
			// ex1 binds more loosely than ex2, so ex2 replaces the operand returned by ex1.Pop()
			// and takes it as its own first operand. Example, if * has a higher Priority than -:
			// in a-b*c, ex1 is - and b moves under *, giving a-(b*c).
			if(ex1 != null)
			{
				CPLExpression ex1op2 = ex1.Pop();
				ex1.Add(ex2);
				ex2.Add(ex1op2);
			}
			else //al the other ones have higher priority
			{
				// No ancestor binds more loosely, so ex2 becomes the new root with the whole
				// previous tree as its first operand; in a*b-c, - becomes the root over a*b.
				ex2.Add(m_root);
				m_root = ex2;
			}
			return ex2;
		}
	
 		
		private CPLExpression GetConstantOrVariable(CPLTokenizer tokenizer)
		{
			CPLToken token = tokenizer.Next();
			if(token == null)
				return null;
			return GetConstantOrVariable(token, tokenizer);
		}

		/// <summary>
		/// Constanta sau variabila
		/// </summary>
		/// <param name="token"></param>
		/// <param name="tokenizer"></param>
		/// <returns></returns>
		private CPLExpression GetConstantOrVariable(CPLToken token, CPLTokenizer tokenizer)
		{
			CPLVariable variable;
			//constant
			switch (token.type)
			{
				// Literal constants are marked read-only.
				case ECPLTokenType.SIMPLECONSTANT:
				{
					CPLValue uiValue=CPLValue.NewValue(m_script, ECPLValueType.SIMPLE, token.value);
					uiValue.IsReadOnly = true;
					return uiValue;
				}
				//quantity constant
				case ECPLTokenType.QUANTITYCONSTANT:
				{
					CPLValue fValue =CPLValue.NewValue(m_script, ECPLValueType.QUANTITY, token.value);
					fValue.IsReadOnly = true;
					return fValue;
				}
				//string constant
				case ECPLTokenType.STRINGCONSTANT:
				{
					CPLValue strValue = CPLValue.NewValue(m_script, ECPLValueType.TEXT, token.value);
					strValue.IsReadOnly = true;
					return strValue;
				}
				//keyword or function
				case ECPLTokenType.KEYWORD:
					//get variable
					variable = (CPLVariable)m_script.GetVariable(token.value);
					//variable
					if(variable != null)
					{ 
						// A '[' after a variable name builds an indexed accessor over the
						// variable's value. Otherwise the token is pushed back and the variable's
						// Value object itself is returned.
						token = tokenizer.Next();
						if(token!= null && token.type == ECPLTokenType.LSB)
						{
							CPLAccessor exValue = new CPLAccessor(script, variable.Value);
							if(exValue.Parse(tokenizer) != null && exValue.Build() != null)
							{
								return exValue;
							}
							else
						  		return null;
						}
						else
						{
							tokenizer.PushBack(token);
							return variable.Value;
						}
					}
						//true constant
					else if(token.value.Equals(CPLKeywords.ToString(ECPLKeyword.TRUE)))
					{
						return CPLValue.NewValue(m_script, ECPLValueType.LOGICAL, token.value);
					}
					//false constant
					else if(token.value.Equals(CPLKeywords.ToString(ECPLKeyword.FALSE)))
					{
						return CPLValue.NewValue(m_script, ECPLValueType.LOGICAL, token.value);
					}
						//function
					else
					{
						// Any other word is looked up as a function. It must parse its own
						// arguments and build, or the atom is null.
						CPLExpression function = CPLExpressionFactory.NewExpression(m_script, token.value);
						if(function != null && 
							function.Parse(tokenizer) != null &&
							function.Build() != null)
						{
							return function;
						}
						return null;
					}
				default:
					return null;
			}
		}
		/// <param name="tokenizer"></param>
		/// <returns></returns>
		private CPLExpression GetAtom(CPLTokenizer tokenizer)
		{
			CPLToken token;
			CPLOperator unaryOp = null;
			//get an atom
			token = tokenizer.Next();
			if(token == null)
				return null;
			//paran
			switch (token.type)
			{
				// CPLParenthesis parses the inner expression and also consumes the closing
				// parenthesis.
				case ECPLTokenType.LPAREN:
					return new CPLParenthesis(m_script).Parse(tokenizer);
				//unary pre-operator
				case ECPLTokenType.OPERATOR:
					// Only one-position operators start an atom. The operand of a prefix operator
					// is read by GetConstantOrVariable, so a parenthesised operand makes this
					// return null.
					if(CPLOperators.Positions(m_script, token.value) != 1)
						break;
					unaryOp = CPLOperators.NewOperator(m_script, token.value);
					CPLExpression ex2 = GetConstantOrVariable(tokenizer);
					if(ex2 != null && unaryOp.Add(ex2))
					{
						return unaryOp;
					}
					else
					{
						tokenizer.PushBack(token);
						return null;
					}
				default:
				{
					CPLExpression atom = GetConstantOrVariable(token, tokenizer);
					if(atom != null)
					{
						// After an atom, a one-position operator from NextOp is treated as postfix
						// and wraps the atom. If SetPost fails, UNEXPECTED is logged. Any other
						// token is pushed back for Parse.
						token = tokenizer.NextOp();
						if(token != null && token.type == ECPLTokenType.OPERATOR && CPLOperators.Positions(m_script, token.value) == 1)
						{
							unaryOp = CPLOperators.NewOperator(m_script, token.value, atom);
							if(unaryOp.SetPost())
							{
								return unaryOp;
							}
							else
							{
								m_script.LogError(ECPLParserError.UNEXPECTED);
								return null;
							}
						}
						else
						{
							tokenizer.PushBack(token);
							return atom;
						}
					}
					else
					{
						tokenizer.PushBack(token);
						return null;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Parseaza un sir de tokenuri si creeaza un zbor
		/// </summary>
		/// <param name="tokenizer">tokenul</param>
		/// <returns>noul zbor</returns>
		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			CPLExpression e1 = GetAtom(tokenizer);
			if(e1 == null)
				return null;
			m_root = e1;
			CPLToken firstToken;
			// Each pass reads one binary operator (Positions of 2 or more) and then its right
			// operands. A non-operator token or a unary operator ends the expression and is pushed
			// back for the caller.
			while((firstToken = tokenizer.NextOp()) != null)
			{
				//check valid operator
				if(firstToken.type != ECPLTokenType.OPERATOR || CPLOperators.Positions(m_script, firstToken.value) < 2)
				{
					tokenizer.PushBack(firstToken);
					if(m_root != null)
						return Build();
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return null;
				}
				//create an operator
				CPLOperator op = CPLOperators.NewOperator(m_script, firstToken.value);
				// After the first pass e1 holds the previous binary operator, so the new one is
				// placed by Merge. At the start e1 is a single atom or unary operator and simply
				// becomes the first operand.
				if(e1 is CPLOperator && (e1 as CPLOperator).Positions != 1)
				{
					Merge(e1 as CPLOperator, op);
				}
				else
				{
					if(!op.Add(e1))
					{
						m_script.LogError(ECPLParserError.UNEXPECTED);
						return null;
					}
					m_root = op;
				}
				e1 = op;

				//other atoms
				do
				{
					CPLExpression e2 = GetAtom(tokenizer);
					if(e2 == null)
					{
						if(m_root != null)
							return Build();
						//error
						m_script.LogError(ECPLParserError.UNEXPECTED);
						return null;
					}
					if(!op.Add(e2))
					{
						m_script.LogError(ECPLParserError.UNEXPECTED);
						return null;//error
					}
					//args list;
					if(op.AllowArgsList())
					{
						CPLToken token = tokenizer.Next();
						if(token!= null && token.type == ECPLTokenType.SEMI)
							continue;
						else
						{
							tokenizer.PushBack(token);
							break;
						}
					}
					else
						break;
				}while(true);
			}
			if(m_root != null)
				return Build();
			return null;
		}
		
		/// <summary>
		/// Construieste
		/// </summary>
		/// <returns></returns>
		public override CPLExpression Build()
		{
			// An empty root is logged as INVALIDPARAMETERS, but this is still returned.
			if(m_root != null)
				m_root.Build();
			else
				m_script.LogError(ECPLParserError.INVALIDPARAMETERS);
			return this;
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute()
		{
			return m_root.Execute();
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute(int occurence)
		{
			return m_root.Execute(occurence);
		}
		/// <summary>
		/// Determina tipul valorii expresiei
		/// </summary>
		/// <returns></returns>
		public override ECPLValueType GetValueType()
		{
			if(m_root == null)
				return ECPLValueType.NONE;
			else
				return m_root.ValueType;
		}
		/// <summary>
		/// Dimensiunea expresiei
		/// </summary>
		/// <returns></returns>
		public override uint GetDimension()
		{
			if(m_root == null)
				return 1;
			else
				return m_root.Dimension;
		}
		/// <summary>
		/// Verifies if the value of this expression can be read
		/// </summary>
		/// <returns></returns>
		protected override bool ReadAllowed()
		{
			if(m_root == null)
				return false;
			return m_root.IsReadAllowed;
		}
	}
}
