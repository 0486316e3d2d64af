/*
 * Parses and runs "if (condition) statement [else statement]". The condition is parsed with "="
 * meaning comparison and then wrapped so that it yields a logical value. The true branch is a
 * block or a single statement, and the else branch is fetched through CPLExpression.Dispatch. At
 * run time a non-NA condition selects the true branch and an NA condition selects the false one,
 * row by row when the condition has more than one row.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLIfStatement.
	/// </summary>
	public class CPLIfStatement : CPLExpression
	{
		/// <summary>
		/// After Build, a condition whose type is not LOGICAL is held inside a CPLConverter.
		/// </summary>
		private CPLExpression m_condition;
		private CPLExpression m_ifTrue;
		private CPLExpression m_ifFalse;

		public CPLIfStatement(CPLScript script) : base(script)
		{
		}

		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			try
			{
				// Makes CPLOperators build a comparison for "=", so "if (a = 1)" tests instead of
				// assigning. The finally block restores assignment mode even when LogError throws.
				m_script.EqualIsForAssignment = false;
				CPLToken token = tokenizer.Next();
				if(token == null || token.type != ECPLTokenType.LPAREN)
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return null;
				}

				m_condition = new CPLValueExpression(script);
				m_condition = (CPLValueExpression)m_condition.Parse(tokenizer);
				if(m_condition == null)
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return null;
				}
				((CPLExpression)m_condition).Build();

				// Restored before the branches are parsed, so "=" inside them assigns again.
				m_script.EqualIsForAssignment = true;
				token = tokenizer.Next();
				if(token == null || token.type != ECPLTokenType.RPAREN)
				{
					m_script.LogError(ECPLParserError.UNEXPECTED);
					return null;
				}

				token = tokenizer.Next();
				if(token != null)
				{
					switch(token.type)
					{
						case ECPLTokenType.LBLOCK:
							m_ifTrue = new CPLBlock(m_script);
							if(m_ifTrue.Parse(tokenizer) == null)
							{
								return null;
							}
							break;

						// A comment directly after the closing parenthesis is consumed, and the
						// true branch stays null.
						case ECPLTokenType.INLINECOMMENT:
							break;

						case ECPLTokenType.COMMENT:
							break;

						default:
							if(CPLKeywords.IsKeyword(token.value))
							{
								CPLExpression expression = CPLExpressionFactory.NewExpression(m_script, token.value);
								if(expression != null)
								{
									expression = expression.Parse(tokenizer);
									if(expression != null)
									{
										m_ifTrue = expression;
										break;
									}
								}

								m_script.LogError(ECPLParserError.UNEXPECTED);
							}
							else
							{
								tokenizer.PushBack(token);
								CPLExpression expression = new CPLValueExpression(m_script);
								if(expression != null)
								{
									expression = expression.Parse(tokenizer);
									if(expression != null)
									{
										m_ifTrue = expression;
										break;
									}
								}

								m_script.LogError(ECPLParserError.UNEXPECTED);
							}
							break;
					}
				}

				// Comments between the true branch and a possible else are skipped so that the
				// else keyword can still be found.
				token = tokenizer.Next();
				while(token != null && (token.type == ECPLTokenType.COMMENT || token.type == ECPLTokenType.INLINECOMMENT))
				{
					token = tokenizer.Next();
				}

				if(token != null && token.type == ECPLTokenType.KEYWORD && CPLKeywords.Keyword(token.value) == ECPLKeyword.ELSE)
				{
					m_ifFalse = CPLExpression.Dispatch(m_script, tokenizer);
					if(m_ifFalse == null || m_ifFalse.Parse(tokenizer) == null || m_ifFalse.Build() == null)
					{
						m_script.LogError(ECPLParserError.UNEXPECTED);
						return null;
					}
				}
				else
				{
					// Without an else, the token is handed back to the enclosing parser.
					tokenizer.PushBack(token);
				}

				return Build();
			}
			finally
			{
				m_script.EqualIsForAssignment = true;
			}
		}

		public override CPLExpression Build()
		{
			if(m_condition != null && m_condition.ValueType != ECPLValueType.LOGICAL)
			{
				// Example: a SIMPLE condition gets a converter to LOGICAL, so Execute always tests
				// NA on a logical value.
				m_condition = new CPLConverter(m_script, ECPLValueType.LOGICAL, m_condition);
			}
			return this;
		}

		override public CPLValue Execute()
		{
			if(m_condition != null)
			{
				uint too = m_condition.Dimension;

				// Example: a condition of dimension 3 runs Execute(0), Execute(1) and Execute(2),
				// and each call picks the branch for that row only.
				if(m_condition.Dimension > 1)
				{
					for(int row = 0; row < too; row ++)
					{
						if(!m_condition.Execute(row).NA)
						{
							if(m_ifTrue != null)
							{
								m_ifTrue.Execute(row);
							}
 						}
						else
						{
							if(m_ifFalse != null)
							{
								m_ifFalse.Execute(row);
							}
						}
					}			
				}
				else
				{
					// A single-row condition runs the chosen branch once, without an occurrence
					// index.
					if(!m_condition.Execute().NA)
					{
						if(m_ifTrue != null)
						{
							m_ifTrue.Execute();
						}
					}
					else
					{
						if(m_ifFalse != null)
						{
							m_ifFalse.Execute();
						}
					}
				}
			}

			return null;
		}

		override public CPLValue Execute(int occurence)
		{
			if(m_condition != null)
			{
				// Used when an enclosing multi-row statement runs one row; the condition and the
				// branch are evaluated at that same row.
				if(!m_condition.Execute(occurence).NA)
				{
					if(m_ifTrue != null)
					{
						m_ifTrue.Execute(occurence);
					}
				}
				else
				{
					if(m_ifFalse != null)
					{
						m_ifFalse.Execute(occurence);
					}
				}
			}

			return null;
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}
}
