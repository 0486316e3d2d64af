/*
 * Maps a token's text to a new, unparsed expression object. Keywords known to CPLKeywords pick a
 * statement or function class, and other keys go to CPLOperators.NewOperator. The caller must
 * parse the returned object, and null means the key is neither a keyword nor an operator.
 */
using System;
using CPLLib.BuiltInFunctions;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLExpressionFactory.
	/// </summary>
	public class CPLExpressionFactory
	{
		public CPLExpressionFactory()
		{
		}

		public static CPLExpression NewExpression(CPLScript script, string key)
		{
			if(CPLKeywords.IsKeyword(key))
			{
				// Keyword lookup ignores case, so "IF" and "if" both reach the IF case. Keywords
				// with no case here, such as BEGIN or ELSE, fall through and return null.
				switch(CPLKeywords.Keyword(key))
				{
					case ECPLKeyword.VAR:
						return new CPLVariableDeclarator(script);

					case ECPLKeyword.DEBUG:
						return new CPLDebug(script);

					case ECPLKeyword.FSETWRITER:
						return new CPLLib.CPLFSetWriter(script);

					case ECPLKeyword.WRITE:
						return new CPLWrite(script);

					case ECPLKeyword.FWRITE:
						return new CPLLib.CPLFWrite(script);

					case ECPLKeyword.RESET:
						return new CPLReset(script);

					case ECPLKeyword.PROCNAME:
						return new CPLProcName(script);

					case ECPLKeyword.NA:
						return new CPLNA(script);

					case ECPLKeyword.IND:
						return new CPLInd(script);

					case ECPLKeyword.MFUNCTION:
						// Each function family shares one class, and the lowercased key is passed
						// to its constructor.
						return new CPLMathFunction(script, key.ToLower());

					case ECPLKeyword.SFUNCTION:
						return new CPLStringFunction(script, key.ToLower());

					case ECPLKeyword.IF:
						return new CPLIfStatement(script);

					case ECPLKeyword.FOR:
						return new CPLLoopStatement(script);

					case ECPLKeyword.BREAK:
						return new CPLBreak(script);

					case ECPLKeyword.CONTINUE:
						return new CPLContinue(script);

					case ECPLKeyword.EXIT:
						return new CPLExitSection(script);

					case ECPLKeyword.STOP:
						return new CPLStop(script);
				}
			}
			else if(CPLOperators.IsOperator(key))
			{
				return CPLOperators.NewOperator(script, key);
			}

			return null;
		}
	}
}
