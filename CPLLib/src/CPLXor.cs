    using System;
    using Sytaria.Utils;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLXor
        /// </summary>
        public class CPLXor : CPLLogicalOperator
        {
            private delegate CPLValue XorDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private XorDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLXor(CPLScript script) : base(script)
            {
                m_key = "^";
            }
            #endregion

            /// <summary>
            /// Logical exclusive-or on presence: true when exactly one operand is present; a false
            /// result is marked missing.
            /// </summary>
            public static CPLValue XorLogical(CPLValue v1, CPLValue v2, CPLValue r)
            {
                bool A = (!v1.NA ^ !v2.NA);
                r.CurrentValue[0] = A;
                r.NA = !A;
                return r;
            }

            /// <summary>
            /// Symmetric difference of two sorted code lists by a merge pass: codes found in only
            /// one list are kept. Example: {1,3,5} ^ {3,4} gives {1,4,5}.
            /// </summary>
            public static CPLValue XorMultiple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                // xor rule : NA true if one operand nilness is true
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    r.CurrentValue.Clear();
                    int i1 = 0, i2 = 0;
                    // compare each item the two multiple values
                    while (i1 < v1.CurrentValue.Count && i2 < v2.CurrentValue.Count)
                    {
                        int val1 = (int)v1.CurrentValue[i1];
                        int val2 = (int)v2.CurrentValue[i2];
                        if (val1 < val2)
                        {
                            i1++;
                            r.CurrentValue.Add(val1);
                        }
                        else if (val1 > val2)
                        {
                            i2++;
                            r.CurrentValue.Add(val2);
                        }
                        else // val1 == val2
                        {
                            // Codes present in both lists cancel out and are dropped.
                            i1++;
                            i2++;
                        }
                    }
                    // Only one of these two tails can still hold codes once the merge loop has
                    // ended.
                    while (i1 < v1.CurrentValue.Count)
                    {
                        r.CurrentValue.Add((int)v1.CurrentValue[i1++]);
                    }
                    while (i2 < v2.CurrentValue.Count)
                    {
                        r.CurrentValue.Add((int)v2.CurrentValue[i2++]);
                    }
                    // Identical lists cancel completely, and that empty result is reported as
                    // missing.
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
                // The operator always works on code lists, so every operand not already of that
                // type is wrapped in a converter.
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
                    case ECPLValueType.MULTIPLE:
                        m_delegate = XorMultiple;
                        break;
                    // mostPrecise is fixed to MULTIPLE above, so this branch can only matter if
                    // NewValue yields another type.
                    case ECPLValueType.LOGICAL:
                        // not allowed
                        m_script.LogError(ECPLParserError.UNEXPECTED);
                        return null;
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

            /// <summary>
            /// execute on one occurence
            /// </summary>
            /// <param name="occurence"></param>
            /// <returns></returns>
            public override CPLValue Execute(int occurence)
            {
                // retrieves the value of each of the two operands
                CPLValue v1 = Op1.Execute(occurence);
                // Evaluates one occurrence only, used when an enclosing operator iterates over
                // dimensions.
                CPLValue v2 = Op2.Execute(occurence);

                // invokes the method associated to the value
                m_delegate(v1, v2, m_returnValue[occurence]);

                return m_returnValue[occurence];
            }
            #endregion
        }
    }
