/*
 * Parses and runs "for (start, stop, increment) body". Parse requires the parentheses and both
 * commas, and it fetches the body through CPLExpression.Dispatch, then calls Parse and Build on
 * it. Execute runs start once and then repeats three steps: test stop, run the body, run the
 * increment. The loop ends the first time stop yields NA, and break and continue exceptions from
 * the body are caught here.
 */
namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLLoopStatement.
	/// </summary>
	public class CPLLoopStatement : CPLExpression
	{
		protected CPLExpression m_start;
		protected CPLExpression m_stop;
		protected CPLExpression m_increment;

		protected CPLExpression m_main;


		public CPLLoopStatement(CPLScript script) : base(script)
		{
		}

		public override CPLExpression Parse(CPLTokenizer tokenizer)
		{
			CPLToken token = tokenizer.Next();

			if(token == null || token.type != ECPLTokenType.LPAREN)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}

			m_start = new CPLValueExpression(m_script);
			m_start = m_start.Parse(tokenizer);


			token = tokenizer.Next();
			if(token == null || token.type != ECPLTokenType.COMMA)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}

			m_stop = new CPLValueExpression(m_script);
			m_stop = m_stop.Parse(tokenizer);


			token = tokenizer.Next();
			if(token == null || token.type != ECPLTokenType.COMMA)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}

			m_increment = new CPLValueExpression(m_script);
			m_increment = m_increment.Parse(tokenizer);


			token = tokenizer.Next();
			if(token == null || token.type != ECPLTokenType.RPAREN)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}


			m_main = CPLExpression.Dispatch(m_script, tokenizer);
			if(m_main == null || m_main.Parse(tokenizer) == null || m_main.Build() == null)
			{
				m_script.LogError(ECPLParserError.UNEXPECTED);
				return null;
			}

			return Build();
		}

		override public CPLValue Execute()
		{
			if(m_start != null)
			{
				m_start.Execute();
			}

			while(true)
			{
				// Stop is tested before every pass, so if stop is NA at the start the body never
				// runs.
				if(m_stop.Execute().NA)
				{
					break;
				}

				try
				{
					m_main.Execute();
				}
				catch(CPLBreakException) 
				{
					// Break leaves the loop without running the increment.
					break;
				}
				catch(CPLContinueException) 
				{
				}


				// Also reached after a continue, so the counter still advances.
				m_increment.Execute();
			}
			return null;
		}

		override public CPLValue Execute(int occurence)
		{
			// Only the body receives the occurrence index; start, stop and increment run without
			// it.
			if(m_start != null)
			{
				m_start.Execute();
			}

			while(true)
			{
				if(m_stop.Execute().NA)
				{
					break;
				}

				try
				{
					m_main.Execute(occurence);
				}
				catch(CPLBreakException) 
				{
					break;
				}
				catch(CPLContinueException) 
				{
				}

				m_increment.Execute();
			}
			return null;
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}
}
