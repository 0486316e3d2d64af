    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLIncrement
        /// </summary>
        public class CPLIncrement : CPLOperator
        {
            /// <summary>
            /// Takes the operand's value object, which is changed in place, and the result slot;
            /// post selects the postfix form.
            /// </summary>
            public delegate CPLValue IncrementDelegate(CPLValue v, CPLValue r, Boolean post);

            private IncrementDelegate m_delegate;

            private Boolean m_post;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLIncrement(CPLScript script) : base(script)
            {
                m_key = "++";
            }
            #endregion

            #region public method
            /// <summary>
            /// building of the expression
            /// </summary>
            /// <returns></returns>
            public override CPLExpression Build()
            {
                // The operand must build successfully before its type and dimension are copied;
                // otherwise no result or delegate is set up.
                if (Op1 != null && Op1.Build() != null)
                {
                    m_returnValue = CPLValue.NewValue(m_script, Op1.ValueType);
                    m_returnValue.Dimension = Op1.Dimension;
                    // Only integer and decimal operands get a delegate; any other type is an
                    // invalid operand.
                    switch (Op1.ValueType)
                    {
                        case ECPLValueType.SIMPLE:
                            m_delegate = IncrementSimple;
                            break;
                        case ECPLValueType.QUANTITY:
                            m_delegate = IncrementQuantity;
                            break;
                        default:
                            m_script.LogError(ECPLParserError.INVALIDOPERAND);
                            break;
                    }
                }

                return this;
            }

            /// <summary>
            /// Increases the operand's own stored value by one. The postfix form returns the old
            /// value and the prefix form the new one; for x = 5, x++ gives 5 and x becomes 6, while
            /// ++x gives 6.
            /// </summary>
            public static CPLValue IncrementQuantity(CPLValue v, CPLValue r, Boolean post)
            {
                if (!v.NA)
                {
                    Double val = (double)v.CurrentValue[0];
                    r.NA = false;
                    if (post)
                    {
                        r.CurrentValue[0] = val;
                    }
                    else
                    {
                        r.CurrentValue[0] = val + 1;
                    }
                    // The operand is written back in place, so later reads of the same value see
                    // the increased number.
                    v.CurrentValue[0] = val + 1;
                }
                else
                {
                    // A missing operand is left unchanged and the result becomes missing. NA is
                    // cleared again on the present path.
                    r.NA = true;
                }
                return r;
            }

            /// <summary>
            /// Integer form of the increment, with the same postfix and prefix rules; increasing
            /// the largest int wraps around.
            /// </summary>
            public static CPLValue IncrementSimple(CPLValue v, CPLValue r, Boolean post)
            {
                if (!v.NA)
                {
                    int val = (int)v.CurrentValue[0];
                    r.NA = false;
                    if (post)
                    {
                        r.CurrentValue[0] = val;
                    }
                    else
                    {
                        r.CurrentValue[0] = val + 1;
                    }
                    v.CurrentValue[0] = val + 1;
                }
                else
                {
                    r.NA = true;
                }
                return r;
            }

            /// <summary>
            /// execute method
            /// </summary>
            /// <returns></returns>
            public override CPLValue Execute()
            {
                // Every occurrence is incremented independently, each one into its own result
                // slot.
                uint dim = this.Dimension;
                if (dim > 1)
                {
                    for (int i1 = 0; i1 < dim; i1++)
                    {
                        // retrieves the value of the operand
                        CPLValue v1 = Op1.Execute(i1);

                        // invokes the method associated to the value
                        m_delegate(v1, m_returnValue[i1], m_post);
                    }
                }
                else
                {
                    // retrieves the value of the operand
                    CPLValue v1 = Op1.Execute();

                    // invokes the method associated to the value
                    m_delegate(v1, m_returnValue, m_post);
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
                // retrieves the value of the operand
                CPLValue v1 = Op1.Execute(occurence);

                // invokes the method associated to the value
                m_delegate(v1, m_returnValue[occurence], m_post);

                return m_returnValue[occurence];
            }

            /// <summary>
            /// sets post increment/decrement
            /// </summary>
            /// <returns></returns>
            public override Boolean SetPost()
            {
                // Marks the operator as postfix; there is no way back to prefix once this is set.
                m_post = true;

                return true;
            }
            #endregion
        }
    }
