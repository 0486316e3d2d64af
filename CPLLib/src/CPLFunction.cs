/*
 * Base for functions called by name with an optional parenthesised argument list. Parse reads
 * arguments as value expressions separated by SEMI tokens up to m_maxArgs, requires a closing
 * RPAREN when an opening one was found, and ends with Build. Build builds each argument and raises
 * m_dimension to the largest argument dimension. Derived classes override Build and Execute and
 * read m_args.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Basic class for any C Tree function
    /// </summary>
    public class CPLFunction : CPLExpression
    {
        /// <summary>
        /// Argument limit; derived classes set it through InitMaxArgs.
        /// </summary>
        protected int m_maxArgs = int.MaxValue;
        /// <summary>
        /// Occurrence count of the result; Build only ever raises it.
        /// </summary>
        protected uint m_dimension = 1;
        /// <summary>
        /// Arguments
        /// </summary>
        protected ArrayList m_args = new ArrayList();
        public CPLFunction(CPLScript script) : base(script)

        {
        }

        /// <summary>
        /// Initialize the maximum number of parameters allowed for the function, to be customized in child classes
        /// </summary>
        public virtual void InitMaxArgs()
        {
        }

        /// <summary>
        /// Returns false once the limit is reached, which ends the argument loop in Parse.
        /// </summary>
        protected bool ParseArg(CPLTokenizer tokenizer)
        {
            CPLExpression expr = new CPLValueExpression(m_script);
            expr.Parse(tokenizer);
            if (expr != null)
            {
                if (m_args.Count >= m_maxArgs)
                {
                    m_script.LogError(ECPLParserError.UNEXPECTED);
                    return false;
                }
                else
                {
                    m_args.Add(expr);
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public override CPLExpression Parse(CPLTokenizer tokenizer)
        {
            // The flag is set when an opening parenthesis is present, and then a
            // closing one is required.
            bool hasParenthesis = false;
            CPLToken token = tokenizer.Next();
            if (token != null && token.type == ECPLTokenType.LPAREN)
            {
                hasParenthesis = true;
            }
            else
            {
                // Without a parenthesis the token is handed back, so the first argument can start
                // with it.
                tokenizer.PushBack(token);
            }
            // With a limit of zero no argument is read, but a "()" pair is still consumed.
            if (m_maxArgs > 0)
            {
                while (ParseArg(tokenizer))
                {
                    // A SEMI separates arguments; any other token is pushed back and ends the
                    // list.
                    token = tokenizer.Next();
                    if (token == null || token.type != ECPLTokenType.SEMI)
                    {
                        tokenizer.PushBack(token);
                        break;
                    }
                }
            }
            if (hasParenthesis)
            {
                token = tokenizer.Next();
                if (token == null || token.type != ECPLTokenType.RPAREN)
                {
                    // The error is logged but Build still runs.
                    m_script.LogError(ECPLParserError.UNEXPECTED);
                }
            }
            return Build();
        }

        public override CPLExpression Build()
        {
            foreach (CPLExpression arg in m_args)
            {
                arg.Build();
                // Example: arguments of dimension 0 and 4 leave m_dimension at 4.
                if (arg.Dimension > m_dimension)
                    m_dimension = arg.Dimension;

            }
            return this;
        }
    }
}
