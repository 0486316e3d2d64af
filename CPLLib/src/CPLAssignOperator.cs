/*
 * Implements plain and compound assignment between two operand expressions. A key longer than one
 * character, such as "+=", is rebuilt as an assignment to Op1 of the operator named by the key
 * without its last character, so "a += b" assigns a + b to a. Build converts the source to the
 * target's type, logs errors for a read-only target or an unreadable source, and sizes the result
 * to the larger operand dimension. Execute copies the source into the target, element by element
 * when that dimension exceeds one.
 */
namespace CPLLib
{
    /// <summary>
    /// Handle assign expression
    /// </summary>
    public class CPLAssignOperator : CPLOperator
    {
        public CPLAssignOperator(CPLScript script, string key)
            : base(script)
        {
            m_key = key;
        }

        /// <summary>
        /// v2 is wrapped in a converter when its type differs, so the stored source has v1's type.
        /// </summary>
        public CPLAssignOperator(CPLScript script, string key, CPLExpression v1, CPLExpression v2)
            : base(script)
        {
            m_key = key;
            m_operands.Add(v1);
            if (v2.ValueType != v1.ValueType)
            {
                m_operands.Add(new CPLConverter(script, v1.ValueType, v2));
            }
            else
            {
                m_operands.Add(v2);
            }
        }

        public override bool Add(CPLExpression operand)
        {
            // The first operand is the target; a read-only one is refused here, before base.Add
            // stores it.
            if (m_operands.Count == 0 && operand.IsReadOnly) return false;
            return base.Add(operand);
        }

        public override CPLExpression Build()
        {
            Op1.Build();
            // The target type is read after Op1 builds and drives every conversion below.
            ECPLValueType valueType = Op1.ValueType;
            Op2.Build();
            if (Op2.ValueType != valueType)
            {
                m_operands[1] = new CPLConverter(script, valueType, Op2);
                Op2.Build();
            }
            // Example: key "-=" gives the operator "-", built from Op1 and the already converted
            // Op2.
            if (m_key.Length > 1)
            {
                CPLOperator b = CPLOperators.NewOperator(m_script, m_key.Substring(0, m_key.Length - 1));
                b.Add(Op1);
                b.Add(Op2);
                m_operands[1] = b.Build();
            }
            // These errors are logged without stopping Build, so a result is still returned.
            if (Op1.IsReadOnly) m_script.LogError(ECPLParserError.INVALIDOPERAND);
            if (!Op2.IsReadAllowed) m_script.LogError(ECPLParserError.OPERANDCANNOTBEREAD);
            m_returnValue = CPLValue.NewValue(m_script, valueType);
            // Operand dimensions 0 and 3 give 3, which takes the per-occurrence path in Execute.
            m_returnValue.Dimension = System.Math.Max(Op1.Dimension, Op2.Dimension);
            return this;
        }

        public override CPLValue Execute()
        {
            uint dimension = Dimension;
            if (dimension > 1)
            {
                for (int i = 0; i < dimension; i++)
                {
                    CPLValue value1 = Op1.Execute(i);
                    CPLValue value2 = Op2.Execute(i);
                    value1.Set(value2);
                    // The returned value keeps its own copy per occurrence, so later reads see
                    // what was assigned.
                    m_returnValue[i].Set(value1);
                }
            }
            else
            {
                CPLValue value1 = Op1.Execute();
                CPLValue value2 = Op2.Execute();
                value1.Set(value2);
                m_returnValue.Set(value1);
            }
            return m_returnValue;
        }

        public override CPLValue Execute(int occurence)
        {
            CPLValue value1 = Op1.Execute(occurence);
            CPLValue value2 = Op2.Execute(occurence);
            value1.Set(value2);
            // Returns the target's element itself, not the stored result.
            return value1;
        }

        public override uint GetDimension()
        {
            // Before Build no result exists, so one element is reported.
            if (m_returnValue == null) return 1;
            return m_returnValue.Dimension;
        }

        public override ECPLValueType GetValueType()
        {
            if (m_returnValue == null) return ECPLValueType.NONE;
            return m_returnValue.ValueType;
        }
    }
}
