    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLAdd
        /// </summary>
        public class CPLAdd : CPLNumericalOperator
        {
            private delegate CPLValue AddDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private AddDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLAdd(CPLScript script) : base(script)
            {
                m_key = "+";
            }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            /// <param name="v1"></param>
            /// <param name="v2"></param>
            public CPLAdd(CPLScript script, CPLExpression v1, CPLExpression v2) : base(script, v1, v2)
            {
                m_key = "+";
            }
            #endregion

            /// <summary>
            /// Integer addition. Either operand missing gives a missing result; a sum past the int
            /// range wraps around without an error.
            /// </summary>
            public static CPLValue AddSimple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    // NA has to be cleared explicitly because r is reused and may still be marked
                    // missing from an earlier evaluation.
                    r.NA = false;
                    r.CurrentValue[0] = (int)v1.CurrentValue[0] + (int)v2.CurrentValue[0];
                }
                return r;
            }

            /// <summary>
            /// Decimal addition, with the same missing-value rule as the integer form.
            /// </summary>
            public static CPLValue AddQuantity(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    r.NA = false;
                    r.CurrentValue[0] = (double)v1.CurrentValue[0] + (double)v2.CurrentValue[0];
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
                // The base build chooses SIMPLE or QUANTITY and wraps operands in converters, so
                // the casts in the delegates match the stored values.
                base.Build();

                // Only SIMPLE and QUANTITY are handled; any other type leaves the delegate unset.
                switch (m_returnValue.ValueType)
                {
                    case ECPLValueType.SIMPLE:
                        m_delegate = AddSimple;
                        break;
                    case ECPLValueType.QUANTITY:
                        m_delegate = AddQuantity;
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
                if (Dimension > 1)
                {
                    // The loop is bounded by the result's own dimension, which the build set to
                    // the largest operand dimension.
                    for (int i1 = 0; i1 < m_returnValue.Dimension; i1++)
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
