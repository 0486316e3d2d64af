    /*
     * Implements logical negation by flipping missingness: the result is missing exactly when the
     * operand is present, for the whole value or per occurrence. The result type and dimension
     * come from the inherited logical build step.
     */
    namespace CPLLib
    {
        /// <summary>
        /// class CPLNot
        /// </summary>
        public class CPLNot : CPLLogicalOperator
        {
            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLNot(CPLScript script) : base(script)
            {
                m_key = "!";
            }
            #endregion

            #region public method
            /// <summary>
            /// execute method
            /// </summary>
            /// <returns></returns>
            public override CPLValue Execute()
            {
                // Each occurrence is negated on its own, e.g. an operand present in slot 0 and
                // missing in slot 1 gives a missing slot 0 and a present slot 1.
                if (this.Dimension > 1)
                {
                    for (int i1 = 0; i1 < m_returnValue.Dimension; i1++)
                    {
                        CPLValue v1 = Op1.Execute(i1);
                        // The occurrence's value is used directly from the returned
                        // operand value.
                        m_returnValue[i1].NA = !v1.NA;
                    }
                }
                else
                {
                    CPLValue v1 = Op1.Execute();
                    m_returnValue.NA = !v1.NA;
                }

                return m_returnValue;
            }

            /// <summary>
            /// execute method
            /// </summary>
            /// <returns></returns>
            public override CPLValue Execute(int occurence)
            {
                CPLValue v1 = Op1.Execute(occurence);
                // Only NA is written; the stored value of the result is left as it was.
                m_returnValue[occurence].NA = !v1.NA;
                return m_returnValue[occurence];
            }
            #endregion
        }
    }
