/*
 * Parses a brace-delimited sequence of statements into an ordered list, then executes them in that
 * order. Parse is called after the opening brace has been consumed and reads until the matching
 * closing brace, recursing for nested braces. Keyword tokens go to CPLExpressionFactory, and any
 * other token is pushed back for a CPLValueExpression to read.
 */
using System.Collections;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLBlock.
	/// </summary>
	public class CPLBlock : CPLExpression
	{
		public ArrayList expressions
		{
			get{return m_expressions;}
		}

		private ArrayList m_expressions = new ArrayList();


		public CPLBlock(CPLScript script) : base(script, ECPLExpressionType.BLOCK)
		{
		}

		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			CPLToken token;
			// Running out of tokens here means the closing brace never came, so the error after
			// the loop applies.
			while((token = tokenizer.Next()) != null)
			{
				switch(token.type)
				{
					case ECPLTokenType.LBLOCK:
						CPLBlock block = new CPLBlock(m_script);
						block.Parse(tokenizer);
						m_expressions.Add(block);
						break;

					case ECPLTokenType.RBLOCK:
						// The closing brace ends only this block; an enclosing block goes on
						// reading from the next token.
						return this;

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
									m_expressions.Add(expression);
								}
							}
						}
						else
						{
							// Pushed back so the value expression reads its first token itself.
							tokenizer.PushBack(token);
							CPLExpression expression = new CPLValueExpression(m_script);
							if(expression != null)
							{
								expression = expression.Parse(tokenizer);
								if(expression != null)
								{
									m_expressions.Add(expression);
									break;
								}
							}

							// Reached only when the value expression's Parse returns null.
							m_script.LogError(ECPLParserError.UNEXPECTED);
						}
						break;
				}
			}

			// The base LogError throws, so the return below runs only when a CPLScript subclass
			// overrides OnLogError and does not throw.
			m_script.LogError(ECPLParserError.UNEXPECTED);
			return this;
		}

		override public CPLValue Execute()
		{
			// Runs each statement with no occurrence index. Any exception from a child, such as a
			// break, skips the remaining statements and passes upward.
			foreach (object expr in m_expressions)
			{
				((CPLExpression)expr).Execute();
			}

			return null;
		}

		override public CPLValue Execute(int occurence)
		{
			foreach (object expr in m_expressions)
			{
				((CPLExpression)expr).Execute(occurence);
			}

			return null;
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}
}
