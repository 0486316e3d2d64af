    /*
     * Implements the set-difference operator on MULTIPLE values. Build converts every operand to
     * MULTIPLE, sizes the result to the largest operand dimension and binds ExceptMultiple, which
     * Execute then calls for the whole value or for each occurrence. The difference is computed in
     * a single merge pass over two lists that must already be sorted ascending.
     */
    using System;
    using Sytaria.Utils;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLExcept
        /// </summary>
        public class CPLExcept : CPLLogicalOperator
        {
            private delegate CPLValue ExceptDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private ExceptDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLExcept(CPLScript script) : base(script)
            {
                m_key = "~";
            }
            #endregion

            /// <summary>
            /// Keeps the items of v1 that do not occur in v2 by walking both sorted lists in step,
            /// e.g. v1 = [1, 3, 5] and v2 = [3, 4] give [1, 5]; a missing operand on either side
            /// makes the result missing.
            /// </summary>
            public static CPLValue ExceptMultiple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    // The result list is reused between calls, so it is emptied before the merge
                    // refills it.
                    r.CurrentValue.Clear();
                    int i1 = 0, i2 = 0;
                    // compare each item the two multiple values
                    while (i1 < v1.CurrentValue.Count && i2 < v2.CurrentValue.Count)
                    {
                        int val1 = (int)v1.CurrentValue[i1];
                        int val2 = (int)v2.CurrentValue[i2];
                        // A smaller item of v1 cannot appear later in v2, so it belongs to the
                        // result; a smaller item of v2 is just skipped, and equal items are
                        // dropped from both lists.
                        if (val1 < val2)
                        {
                            i1++;
                            r.CurrentValue.Add(val1);
                        }
                        else if (val1 > val2)
                        {
                            i2++;
                        }
                        else // val1 == val2
                        {
                            i1++;
                            i2++;
                        }
                    }

                    // Items of v1 left after v2 is exhausted have no counterpart and are all kept;
                    // leftover items of v2 are ignored.
                    while (i1 < v1.CurrentValue.Count)
                    {
                        r.CurrentValue.Add((int)v1.CurrentValue[i1++]);
                    }
                    // An empty difference is reported as missing, e.g. [2] minus [2] is NA.
                    r.NA = r.CurrentValue.Count == 0;
                }
                return r;
            }

            #region public method
            /// <summary>
            /// building of the expression
            /// </summary>
            /// <returns></returns>
            public override CPLExpression Build()
            {
                // retreives the operands
                uint dim = 1;
                // Every operand is coerced to MULTIPLE whatever its own type, e.g. a LOGICAL
                // operand gets a converter.
                ECPLValueType mostPrecise = ECPLValueType.MULTIPLE;
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    op.Build();
                    if (mostPrecise != op.ValueType)
                    {
                        // inserts a converter
                        m_operands[i1] = new CPLConverter(m_script, mostPrecise, op);
                    }
                    // The dimension comes from the unconverted operand; the result uses the
                    // largest one, with a minimum of 1.
                    if (op.Dimension > dim)
                    {
                        dim = op.Dimension;
                    }
                }
                m_returnValue = CPLValue.NewValue(m_script, mostPrecise);
                m_returnValue.Dimension = dim;

                // defines the return type and check for constant booleanity
                switch (m_returnValue.ValueType)
                {
                    case ECPLValueType.LOGICAL:
                        // not allowed to have a logical result
                        m_script.LogError(ECPLParserError.UNEXPECTED);
                        return null;
                    case ECPLValueType.MULTIPLE:
                        m_delegate = ExceptMultiple;
                        break;
                }

                return this;
            }

            /// <summary>
            /// execute method
            /// </summary>
            /// <returns></returns>
            public override CPLValue Execute()
            {
                uint dim = this.Dimension;
                // Several occurrences are processed one by one, each into its own result slot;
                // otherwise the operands are evaluated once.
                if (dim > 1)
                {
                    for (int i1 = 0; i1 < dim; i1++)
                    {
                        // retrieves the value of each of the two operands
                        CPLValue v1 = Op1.Execute(i1);
                        CPLValue v2 = Op2.Execute(i1);

                        // invokes the method associated to the value
                        m_delegate(v1, v2, m_returnValue[i1]);
                    }
                }
                else
                {
                    // retrieves the value of each of the two operands
                    CPLValue v1 = Op1.Execute();
                    CPLValue v2 = Op2.Execute();

                    // invokes the method associated to the value
                    m_delegate(v1, v2, m_returnValue);
                }

                return m_returnValue;
            }
            #endregion
        }
    }
