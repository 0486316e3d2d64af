/*
 * Turns a universe expression, a string of identifiers, operators and bracketed groups separated
 * by spaces, into a tree of SDBOperator nodes, and then checks that tree against a study.
 * ParseExpression reads an operand with GetItem, an operator with GetOP and the rest of the string
 * recursively, then places each operator by its type. Errors go through LogError, which shows a
 * message titled by m_logTitle and clears m_isValid. CheckUniverseOperator walks the tree, binds
 * identifiers to study variables and records the dimension and level range exposed by the three
 * properties.
 */
using System;
using System.Linq;
using Sytaria.Study;
using Sytaria.Misc;
using Sytaria.Utils;

namespace Sytaria.Requests.Operators
{
    public class SDBUniverseParser
    {
        string m_logTitle;
        bool m_isValid;
        int m_dimension;
        int m_minLevel;
        int m_maxLevel;


        public int dimension { get { return m_dimension; } }
        
        public int minLevel { get { return m_minLevel; } }

        public int maxLevel { get { return m_maxLevel; } }



        public SDBUniverseParser()
        {}

        protected virtual void LogError(int start, int end, string key, string[] values)
        {
            SDBMessages.DisplayError(m_logTitle, key, values);
            m_isValid = false;
        }

        ///<summary>
        /// Ignore initial blanks, return the first index of a non-blank characters from
        ///universe.
        ///</summary>
        public int SkipBlanks(int start, string exp)
        {
            int ichar;

            // Only the space character counts as blank, and the method returns exp.Length when
            // only spaces remain; for example, SkipBlanks(1, "a  b") returns 3.
            for(ichar=start; ichar<exp.Length; ichar++)
                if(exp[ichar] != ' ')
                    break;
            start = ichar;
            return start;
        }

        /// <summary>
        /// Reads one operand from start: either an identifier that ends at a space, a ')' or the
        /// range end, or a whole bracketed group, which is parsed recursively.
        /// </summary>
        public SDBOperator GetItem(int start, int end, string universe)
        {
            string exp;
            char c;
            int ichar, iend, iopen;
            int level;

            exp = universe.Substring(0, end);
            if (exp == null)
            {
                return null;
            }
            ichar = start = SkipBlanks(start, exp);
            iend = exp.Length;
            for (; ichar < iend; ichar++ )
            {
                c = exp[ichar];
                if(c == '(')
                {
                    iopen = ichar;
                    level = 1;
                    // Counts nesting to find the matching ')', and ichar ends one past it. For "(a
                    // and (b))" from 0, level goes 1, 2, 1, 0 and ichar stops at 11.
                    for(ichar++; ichar<iend && level>0; ichar++)
                    {
                        if (exp[ichar] == '(')
                            level++;
                        else if (exp[ichar] == ')')
                            level--;
                    }
                    // The inner range ends one past ')', so the inner parse stops at that ')'. The
                    // group node is retyped BRACKETS and ends past the ')', so parsing continues
                    // after the group.
                    SDBOperator op = this.ParseExpression(iopen+1, ichar, universe);
                    op.end = ichar;
                    op.type = EOPERATOR.BRACKETS;
                    return op;
                }
                else if(c == ' ' || c == ')')
                {
                    return new SDBOperatorID(start, ichar, exp);
                }
            }
            return new SDBOperatorID(start, ichar, exp);
        }
        ///<summary>
        ///Get the symbol for operation
        ///</summary>
        public SDBOperator GetOP(int start, int end, string universe)
        {
            string s;
            int iend;
            SDBOperator op;

            s = universe.Substring(0, end);
            // The operator token runs from the first non-blank to the next space or bracket. An
            // empty token, at the range end or at a ')', returns null without an error.
            end = iend = start = SkipBlanks(start, s);
            for(; end<s.Length; end++)
                if (s[end] == ' ' || s[end] == '(' || s[end] == ')')
                    break;
            if(end > start)
            {
                // An unknown token is reported at its start position and gives null, which ends
                // the expression at the preceding operand.
                op = SDBOperator.GetInstance(start, end, s);
                if(op == null)
                    this.LogError(start, end,
                        "Study.Errors.UniverseInvalidOperator",
                        new string[]{start.ToString()});
                return op;
            }
            return null;
        }

        public SDBOperator ParseExpression(string universe)
        {
            if (universe != null && universe.Length > 0)
            {
                m_logTitle = universe;
                return this.ParseExpression(0, universe.Length, universe);
            }
            return null;
        }

        ///<summary>
        /// Parse the universe expression, O(n^2), I haven't found a better way.
        ///</summary>
        protected SDBOperator ParseExpression(int start, int end, string universe)
        {
            SDBOperator lop, rop;
            try
            {
                lop = this.GetItem(start, end, universe);
                if (lop == null)
                    return lop;
                start = lop.end;

                rop = this.GetOP(start, end, universe);
                if (rop == null)
                    return lop;
                start = rop.end;

                SDBOperator tmp = this.ParseExpression(start, end, universe);

                rop.lo = lop;
                if(tmp != null)
                {
                    // If the operator's type value is below tmp's type, the operator becomes the
                    // root with tmp as its right operand. Otherwise it takes tmp's left operand
                    // and becomes tmp's left child. For example, with a op1 b op2 c, op1 of type 2
                    // and tmp = op2(b, c) of type 1, the result is op2(op1(a, b), c).
                    if(rop.type < tmp.type)
                    {
                        rop.ro = tmp;
                        return rop;
                    }
                    else
                    {
                        rop.ro = tmp.lo;
                        tmp.lo = rop;
                        return tmp;
                    }
                }
                else
                {
                    // An operator with nothing parsable after it is reported as a syntax error and
                    // returned without a right operand.
                    LogError(start, universe.Length,
                        "Study.Errors.UniverseSyntaxError",
                        new string[] { start.ToString() });
                    return rop;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
                return null;
            }
        }

        public bool CheckUniverseOperator(SDBStudy study, SDBOperator op)
        {
            // The levels start at sentinels so the first variable sets both; if no variable is
            // found, they remain int.MaxValue and int.MinValue. Resetting m_isValid here means
            // parse errors logged earlier do not change this result.
            m_dimension = 1;
            m_isValid = true;
            m_logTitle = study.title;
            m_minLevel = int.MaxValue;
            m_maxLevel = int.MinValue;
            this._CheckUniverseOperator(study, op);
            return m_isValid;
        }

        protected void _CheckUniverseOperator(SDBStudy study, SDBOperator op)
        {
            string name;
            string vName;
            int addr_start, addr_end;
            SDBVariable variable;


            if (op != null)
            {
                if (op.type == EOPERATOR.ID)
                {
                    name = ((SDBOperatorID)op).vname;
                    vName = "";
                    addr_start = -1;
                    addr_end = -1;
                    SDBVariable.ParseArraySyntax(name, ref vName, ref addr_start, ref addr_end);
                    variable = study.GetVariable(vName);
                    if (variable != null)
                    {
                        if (variable.type != EVariableType.BASE)
                        {
                            LogError(op.start, op.end,
                            "Study.Errors.InvalidUniverseVariableType",
                            new string[] { op.start.ToString() });
                        }
                        else if (addr_end < 1 && variable.dimension > 1)
                        {
                            // A variable with dimension above 1 and an address end below 1 fixes
                            // the universe dimension. The first such variable sets it, and a later
                            // one of a different dimension is an error: dimensions 5 then 3 log
                            // InvalidDimension.
                            if (m_dimension == 1)
                                m_dimension = variable.dimension;
                            else if (m_dimension != variable.dimension)
                                LogError(op.start, op.end,
                                "Study.Errors.InvalidDimension", null);
                        }
                        ((SDBOperatorID)op).variable = variable;
                        // Levels are tracked for every variable found, including one of the wrong
                        // type; for example, levels 2 and 3 give minLevel 2 and maxLevel 3.
                        m_minLevel = variable.level < m_minLevel ? variable.level : m_minLevel;
                        m_maxLevel = variable.level > m_maxLevel ? variable.level : m_maxLevel;
                    }
                    else
                    {
                        LogError(op.start, op.end,
                            "Study.Errors.InvalidUniverseVariable",
                            new string[] { op.start.ToString() });
                    }
                }
                else
                {
                    this._CheckUniverseOperator(study, op.lo);
                    this._CheckUniverseOperator(study, op.ro);
                }
            }
        }
    }
}
