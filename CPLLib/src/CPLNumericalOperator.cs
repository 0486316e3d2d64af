    /*
     * Supplies the common build step for arithmetic operators. A first pass builds operator
     * operands, checks that they are readable, picks the result type and takes the largest
     * dimension. A second pass wraps operands of another type in converters and builds every
     * operand. Derived operators call this step and then bind a delegate for the chosen type.
     */
    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLNumericalOperator
        /// </summary>
        public class CPLNumericalOperator : CPLOperator
        {
            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            public CPLNumericalOperator(CPLScript script, CPLExpression v1, CPLExpression v2) : base(script, v1, v2)
            {
            }

            /// <summary>
            /// constructor
            /// </summary>
            public CPLNumericalOperator(CPLScript script) : base(script)
            {
            }
            #endregion

            #region public method
            /// <summary>
            /// build method of the expression
            /// </summary>
            /// <returns></returns>
            public override CPLExpression Build()
            {
                // The result is integer unless any operand is QUANTITY, e.g. SIMPLE plus QUANTITY
                // gives QUANTITY and the integer operand is converted.
                ECPLValueType mostPrecise = ECPLValueType.SIMPLE;
                uint dim = 1;
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    if (op.type == ECPLExpressionType.OPERATOR)
                    {
                        ((CPLOperator)op).Build();
                        // An unreadable operator operand only logs an error; the build still
                        // completes.
                        if (!op.IsReadAllowed)
                        {
                            m_script.LogError(ECPLParserError.OPERANDCANNOTBEREAD);
                        }
                        if (op.ValueType == ECPLValueType.QUANTITY)
                        {
                            mostPrecise = ECPLValueType.QUANTITY;
                        }
                    }
                    else
                    {
                        if (op.ValueType == ECPLValueType.QUANTITY)
                        {
                            mostPrecise = ECPLValueType.QUANTITY;
                        }
                    }
                    // The result dimension is the largest operand dimension, and at least 1.
                    if (op.Dimension > dim)
                    {
                        dim = op.Dimension;
                    }
                }
                m_returnValue = CPLValue.NewValue(m_script, mostPrecise);
                m_returnValue.Dimension = dim;

                // The second pass is needed because the result type is final only after every
                // operand has been seen; each slot, converted or original, is then built.
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    if (op.type == ECPLExpressionType.OPERATOR)
                    {
                        if (op.ValueType != mostPrecise)
                        {
                            m_operands[i1] = new CPLConverter(m_script, mostPrecise, op);
                        }
                    }
                    else
                    {
                        if (op.ValueType != mostPrecise)
                        {
                            m_operands[i1] = new CPLConverter(m_script, mostPrecise, op);
                        }
                    }
                    ((CPLExpression)m_operands[i1]).Build();
                }

                // Returns this instance even when errors were logged.
                return this;
            }
            #endregion
        }
    }
