    /*
     * Implements the or operator. On LOGICAL values the result is present when either operand is
     * present, and on MULTIPLE values it is the sorted union of both lists. Build reuses the
     * logical base step to fix the result type and dimension, then binds the matching helper,
     * which Execute calls once or per occurrence with the corresponding result slot.
     */
    using System;
    using Sytaria.Utils;

    namespace CPLLib
    {
        /// <summary>
        /// class CPLOr
        /// </summary>
        public class CPLOr : CPLLogicalOperator
        {
            private delegate CPLValue OrDelegate(CPLValue v1, CPLValue v2, CPLValue r);

            private OrDelegate m_delegate;

            #region constructor/destructor
            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="script"></param>
            public CPLOr(CPLScript script) : base(script)
            {
                m_key = "|";
            }
            #endregion

            /// <summary>
            /// Presence acts as truth: the result is true and present unless both operands are
            /// missing, in which case it is false and missing.
            /// </summary>
            public static CPLValue OrLogical(CPLValue v1, CPLValue v2, CPLValue r)
            {
                bool A = (!v1.NA || !v2.NA);
                r.NA = !A;
                r.CurrentValue[0] = A;
                return r;
            }

            /// <summary>
            /// Merges two ascending lists into their union without repeating shared items, e.g. [1,
            /// 3] and [2, 3, 5] give [1, 2, 3, 5].
            /// </summary>
            public static CPLValue OrMultiple(CPLValue v1, CPLValue v2, CPLValue r)
            {
                // or rule : NA only true if two operands are NA
                if (v1.NA && v2.NA)
                {
                    r.NA = true;
                }
                else
                {
                    // The reused result list is emptied before it is refilled.
                    r.CurrentValue.Clear();
                    int i1 = 0, i2 = 0;
                    // The merge runs only when both sides are present. If one side is missing, its
                    // index stays at 0 and the loops below copy the other side whole, e.g. [4, 6]
                    // or NA gives [4, 6].
                    if (!v1.NA && !v2.NA)
                    {
                        // compare each item the two multiple values
                        while (i1 < v1.CurrentValue.Count && i2 < v2.CurrentValue.Count)
                        {
                            int val1 = (int)v1.CurrentValue[i1];
                            int val2 = (int)v2.CurrentValue[i2];
                            // The smaller head is emitted and advanced; equal heads are emitted
                            // once and both advanced, which keeps the output sorted.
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
                                i1++;
                                i2++;
                                r.CurrentValue.Add(val1);
                            }
                        }
                    }
                    // The remaining tail of whichever list was not exhausted is appended as it is.
                    if (!v1.NA)
                    {
                        while (i1 < v1.CurrentValue.Count)
                        {
                            r.CurrentValue.Add(v1.CurrentValue[i1++]);
                        }
                    }
                    if (!v2.NA)
                    {
                        while (i2 < v2.CurrentValue.Count)
                        {
                            r.CurrentValue.Add(v2.CurrentValue[i2++]);
                        }
                    }
                    // An empty union is reported as missing.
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
                base.Build();

                // The type set by the base step selects the helper; any other type is only
                // reported through the logger.
                switch (m_returnValue.ValueType)
                {
                    case ECPLValueType.MULTIPLE:
                        m_delegate = OrMultiple;
                        break;
                    case ECPLValueType.LOGICAL:
                        m_delegate = OrLogical;
                        break;
                    default:
                        Logger.Error("invalid type");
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
                // Several occurrences are combined one by one into their own result slots.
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

                // The same result instance is returned and overwritten on each call.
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

                // Only the requested occurrence's slot is updated.
                return m_returnValue[occurence];
            }
            #endregion
        }
    }
