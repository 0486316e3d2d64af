    /*
     * Implements the division operator of an expression tree as a decimal operation. Build forces
     * every operand to the QUANTITY type, wrapping mismatched operands in converters, sizes the
     * result to the largest operand dimension and binds DivideQuantity. Execute then evaluates
     * both operands, once or once per occurrence, and passes them with the matching slot of the
     * shared result value to the bound delegate. Build must run before Execute, because it creates
     * the result value and sets the delegate that Execute calls.
     */
    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLDivide
        /// </summary>
        public class CPLDivide : CPLNumericalOperator
        {
            /// <summary>
            /// Signature shared by the division helpers: two operand values go in, the result is
            /// written into r, and r is returned.
            /// </summary>
            private delegate CPLValue DivideDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private DivideDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLDivide(CPLScript script) : base(script)
            {
                m_key = "/";
            }
            #endregion

            /// <summary>
            /// Integer division truncating toward zero, e.g. 7 / 2 gives 3 and -7 / 2 gives -3; a
            /// missing operand or a zero divisor makes the result missing instead of throwing.
            /// </summary>
            public static CPLValue DivideSimple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else if ((int)v2.CurrentValue[0] != 0)
                {
                    r.NA = false;
                    r.CurrentValue[0] = (int)v1.CurrentValue[0] / (int)v2.CurrentValue[0];
                }
                else
                {
                    r.NA = true;
                }
                return r;
            }

            /// <summary>
            /// Decimal counterpart, e.g. 7.0 / 2.0 gives 3.5; the zero test turns a division by
            /// zero into a missing result rather than an infinity or NaN.
            /// </summary>
            public static CPLValue DivideQuantity(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else if ((double)v2.CurrentValue[0] != 0)
                {
                    r.NA = false;
                    r.CurrentValue[0] = (double)v1.CurrentValue[0] / (double)v2.CurrentValue[0];
                }
                else
                {
                    r.NA = true;
                }
                return r;
            }

            #region public method
            /// <summary>
            /// build method of the expression
            /// </summary>
            /// <returns></returns>
            public override CPLExpression Build()
            {
                // Division always works on decimals, so even two integer operands such as 7 and 2
                // yield 3.5 rather than 3.
                ECPLValueType wantedType = ECPLValueType.QUANTITY;
                uint dim = 1;
                m_returnValue = CPLValue.NewValue(m_script, wantedType);
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    // Operator operands are built here so that their value type is known; other
                    // operands are compared as they are.
                    if (op.type == ECPLExpressionType.OPERATOR)
                    {
                        op.Build();
                        if (op.ValueType != wantedType)
                        {
                            m_operands[i1] = new CPLConverter(m_script, wantedType, op);
                        }
                    }
                    else
                    {
                        if (op.ValueType != wantedType)
                        {
                            m_operands[i1] = new CPLConverter(m_script, wantedType, op);
                        }
                    }
                    // The dimension is read from the operand before any converter wrapped it; the
                    // result takes the largest one, and never less than 1.
                    if (op.Dimension > dim)
                    {
                        dim = op.Dimension;
                    }
                }
                m_returnValue.Dimension = dim;

                m_delegate = DivideQuantity;

                return this;
            }

            /// <summary>
            /// execute method
            /// </summary>
            /// <returns></returns>
            public override CPLValue Execute()
            {
                uint dim = this.Dimension;
                // With more than one occurrence, each position is evaluated and divided separately
                // into its own slot of the result.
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

                // The same result instance is returned on every call, so its contents change when
                // the expression is executed again.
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
                CPLValue v2 = Op2.Execute(occurence);

                // invokes the method associated to the value
                m_delegate(v1, v2, m_returnValue[occurence]);

                return m_returnValue[occurence];
            }
            #endregion
        }
    }
