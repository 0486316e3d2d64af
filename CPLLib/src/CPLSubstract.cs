    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLSubstract
        /// </summary>
        public class CPLSubstract : CPLNumericalOperator
        {
            private delegate CPLValue SubstractDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private SubstractDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLSubstract(CPLScript script) : base(script)
            {
                m_key = "-";
            }
            #endregion

            /// <summary>
            /// Integer difference v1 - v2. Either operand missing gives a missing result; an
            /// underflow wraps around.
            /// </summary>
            public static CPLValue SubstractSimple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    r.NA = false;
                    r.CurrentValue[0] = (int)v1.CurrentValue[0] - (int)v2.CurrentValue[0];
                }
                return r;
            }

            /// <summary>
            /// Decimal difference, with the same missing-value rule as the integer form.
            /// </summary>
            public static CPLValue SubstractQuantity(CPLValue v1, CPLValue v2, CPLValue r)
            {
                if (v1.NA || v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    r.NA = false;
                    r.CurrentValue[0] = (double)v1.CurrentValue[0] - (double)v2.CurrentValue[0];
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
                // The base build sets the common type and wraps operands in converters before the
                // delegate is chosen.
                base.Build();

                // Only SIMPLE and QUANTITY are handled; any other type leaves the delegate unset.
                switch (m_returnValue.ValueType)
                {
                    case ECPLValueType.SIMPLE:
                        m_delegate = SubstractSimple;
                        break;
                    case ECPLValueType.QUANTITY:
                        m_delegate = SubstractQuantity;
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
