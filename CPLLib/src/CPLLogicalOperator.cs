    /*
     * Provides the shared build step for logical operators. The first operand's type chooses
     * between a LOGICAL and a MULTIPLE result, every operand of another type is wrapped in a
     * converter, and the result value is created with the largest operand dimension. Derived
     * operators either call this step or replace it, and then pick their own evaluation.
     */
    using System;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLLogicalOperator
        /// operators returning a boolean : ==, !=, =>, =<, &&, or, ...
        /// </summary>
        public class CPLLogicalOperator : CPLOperator
        {
            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLLogicalOperator(CPLScript script) : base(script)
            {
            }
            #endregion

            #region public method
            /// <summary>
            /// building of the expression
            /// </summary>
            /// <returns></returns>
            public override CPLExpression Build()
            {
                // retreives the operands
                uint dim = 1;
                ECPLValueType mostPrecise = ECPLValueType.NONE;
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    op.Build();
                    // Only the first operand's type counts; later operands are built but do not
                    // change the choice.
                    if (i1 == 0 && mostPrecise == ECPLValueType.NONE)
                    {
                        mostPrecise = op.ValueType;
                    }
                }
                // Any other type falls back to MULTIPLE, e.g. a SIMPLE first operand gives a
                // MULTIPLE result, and each operand is converted to it.
                if (mostPrecise != ECPLValueType.LOGICAL &&
                    mostPrecise != ECPLValueType.MULTIPLE)
                {
                    mostPrecise = ECPLValueType.MULTIPLE;
                }

                // insert converters when necessary
                for (int i1 = 0; i1 < Positions; i1++)
                {
                    CPLExpression op = (CPLExpression)m_operands[i1];
                    if (mostPrecise != op.ValueType)
                    {
                        // inserts a converter
                        m_operands[i1] = new CPLConverter(m_script, mostPrecise, op);
                    }
                    // The result dimension is the largest operand dimension, never below 1.
                    if (op.Dimension > dim)
                    {
                        dim = op.Dimension;
                    }
                }
                m_returnValue = CPLValue.NewValue(m_script, mostPrecise);
                m_returnValue.Dimension = dim;
                return this;
            }
            #endregion
        }
    }
