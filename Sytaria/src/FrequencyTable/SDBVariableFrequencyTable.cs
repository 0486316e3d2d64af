/*
 * Counts the values of one study variable separately for each occurrence, then derives summary
 * statistics for numeric variables. A caller constructs the table and calls Process repeatedly,
 * each time reading the variable's current values. It then calls PostProcess once before it reads
 * sums, means, deviations or quartiles through the string getters. Each occurrence index
 * (dimension) has its own hashtable of value to count and its own NA tally. For numeric variables
 * Process fills m_sum, m_mean and m_deviation with a running count, total and sum of squares, and
 * PostProcess overwrites them in place with sum, mean and standard deviation.
 */
using System;
using System.Collections;
using Sytaria.SDBGraphics;
using Sytaria.Study;

namespace Sytaria.FrequencyTable
{
    public class SDBVariableFrequencyTable
    {
        private SDBVariable m_variable;
        private Hashtable[] m_values;
        /// <summary>
        /// Number of NA observations seen per dimension.
        /// </summary>
        private int[] m_NA;
        /// <summary>
        /// Before PostProcess this holds the count of non-NA numeric observations; afterwards it
        /// holds their total.
        /// </summary>
        private double[] m_sum;
        /// <summary>
        /// Before PostProcess this is the running total; afterwards it is the mean, or NaN when
        /// nothing was counted.
        /// </summary>
        private double[] m_mean;
        /// <summary>
        /// Before PostProcess this is the running sum of squares; afterwards it is the population
        /// standard deviation.
        /// </summary>
        private double[] m_deviation;
        /// <summary>
        /// Quartile arrays, like the other statistics arrays, exist only for NUMERIC variables.
        /// </summary>
        private double[] m_Q1;
        private double[] m_Q2;
        private double[] m_Q3;
        /// <summary>
        /// Number of occurrences tracked, at least 1.
        /// </summary>
        private int m_dimension;
        public int Level;

        public int Dimension
        {
            get { return m_dimension; }
        }

        public EVariableType Type
        {
            get
            {
                return m_variable.type;
            }
        }

        public SDBVariableFrequencyTable(SDBVariable variable)
        {
            m_variable = variable;
            m_dimension = variable.dimension;
            // A variable with dimension 0 is treated as a single occurrence, so every array has at
            // least one slot.
            if (m_dimension == 0)
            {
                m_dimension = 1;
            }
            m_values = new Hashtable[m_dimension];
            m_NA = new int[m_dimension];
            // For non-numeric types these arrays stay null, so GetSum, GetMean, GetDeviation and
            // GetQ1–Q3 throw NullReferenceException.
            if (m_variable.type == EVariableType.NUMERIC)
            {
                m_sum = new double[m_dimension];
                m_mean = new double[m_dimension];
                m_deviation = new double[m_dimension];
                m_Q1 = new double[m_dimension];
                m_Q2 = new double[m_dimension];
                m_Q3 = new double[m_dimension];
            }
            for (int i = 0; i < m_dimension; i++)
            {
                m_values[i] = new Hashtable();
                m_NA[i] = 0;
                if (m_variable.type == EVariableType.NUMERIC)
                {
                    m_sum[i] = 0;
                    m_mean[i] = 0;
                    m_deviation[i] = 0;
                }
            }
            Level = m_variable.level;
        }

        public void Process()
        {
            for (int i = 0; i < m_dimension; i++)
            {
                SDBVariable v = m_variable.GetOccurence(i);
                if (v.NA)
                {
                    m_NA[i]++;
                    // For BASE variables the table records presence only: NA observations count
                    // under key false and the others under key true.
                    if (m_variable.type == EVariableType.BASE)
                    {
                        Hashtable h = m_values[i];
                        if (h.ContainsKey(false))
                        {
                            h[false] = (int)h[false] + 1;
                        }
                        else
                        {
                            h.Add(false, 1);
                        }
                    }
                }
                else
                {
                    Hashtable h = m_values[i];
                    if (m_variable.type == EVariableType.BASE)
                    {
                        if (h.ContainsKey(true))
                        {
                            h[true] = (int)h[true] + 1;
                        }
                        else
                        {
                            h.Add(true, 1);
                        }
                    }
                    else
                    {
                        // Other types count each non-null element of currentValue, so one
                        // observation can add to several keys.
                        foreach (object o in v.currentValue)
                        {
                            if (o != null)
                            {
                                if (h.ContainsKey(o))
                                {
                                    h[o] = (int)h[o] + 1;
                                }
                                else
                                {
                                    h.Add(o, 1);
                                }
                            }
                        }
                    }
                }
            }
            // The second pass accumulates moments from the first element of currentValue only,
            // cast to double.
            if (m_variable.type == EVariableType.NUMERIC)
            {
                for (int i = 0; i < m_dimension; i++)
                {
                    SDBVariable v = m_variable.GetOccurence(i);
                    if (!v.NA)
                    {
                        double value = (double)v.currentValue[0];
                        // Counts observations for now; PostProcess reads this as the count before
                        // replacing it with the total.
                        m_sum[i]++;
                        m_mean[i] += value;
                        m_deviation[i] += value * value;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the sorted distinct values starting at from, adds their counts into a cumulative
        /// proportion, and returns the first value whose proportion reaches threshold, interpolated
        /// linearly from the previous value and proportion. The ref state carries over, so the
        /// three calls with rising thresholds resume instead of rescanning. With 1, 2, 3, 4 each
        /// counted once (totalN 4), Q1 reaches 0.25 at index 0 and returns 1, Q2 gives 1 +
        /// 1*(0.5-0.25)/(0.5-0.25) = 2, and Q3 gives 3. It returns NaN when no value reaches the
        /// threshold, as with an empty table.
        /// </summary>
        private double computeQ(ArrayList values, Hashtable map, int totalN, ref int from, ref int cumulatedN, ref double previousV, ref double previousCP, double threshold)
        {
            for (int j = from; j < values.Count; j++)
            {
                double v = (double)values[j];
                cumulatedN += (int)map[v];
                double cp = ((double)cumulatedN) / totalN;
                if (cp >= threshold)
                {
                    // When the first value already reaches the threshold there is nothing to
                    // interpolate from, so it is returned unchanged and the state resets so the
                    // next call scans from the start.
                    if (j == 0)
                    {
                        from = 0;
                        cumulatedN = 0;
                        return (double)values[0];
                    }
                    else
                    {
                        double q = previousV + (v - previousV) * (threshold - previousCP) / (cp - previousCP);
                        // The next search starts again at j with previousV and previousCP before
                        // this value, and cumulatedN excludes it, since it may reach the next threshold too.
                        from = j;
                        cumulatedN -= (int)map[v];
                        return q;
                    }
                }
                else
                {
                    previousV = v;
                    previousCP = cp;
                }
            }
            return double.NaN;
        }

        public void PostProcess()
        {
            if (m_variable.type == EVariableType.NUMERIC)
            {
                // The counts must be copied before m_sum is overwritten, because the quartile pass
                // needs them as totalN.
                double[] counts = (double[])m_sum.Clone();
                for (int i = 0; i < m_dimension; i++)
                {
                    double count = m_sum[i];
                    double total = m_mean[i];
                    double sumOfSquares = m_deviation[i];
                    if (count > 0)
                    {
                        m_sum[i] = total;
                        m_mean[i] = total / count;
                        // sqrt(E[x²] − mean²). For observations 2 and 4: count 2, total 6, sum of
                        // squares 20, giving sqrt(20/2 − 36/4) = 1.
                        m_deviation[i] = Math.Sqrt(sumOfSquares / count - total * total / (count * count));
                    }
                    else
                    {
                        // With no non-NA observations the sum is 0 and the mean and deviation are
                        // NaN.
                        m_sum[i] = 0;
                        m_mean[i] = double.NaN;
                        m_deviation[i] = double.NaN;
                    }
                }
                for (int i = 0; i < m_dimension; i++)
                {
                    Hashtable h = m_values[i];
                    // The keys are sorted ascending, and computeQ casts each one to double, so
                    // numeric keys must be boxed doubles.
                    ArrayList l = new ArrayList(h.Keys);
                    l.Sort();
                    // This state is shared by the three computeQ calls, fresh for each dimension,
                    // and the thresholds must be passed in ascending order.
                    int from = 0;
                    int cumulated = 0;
                    double previousV = 0;
                    double previousCP = 0;

                    int totalN = (int)counts[i];
                    m_Q1[i] = computeQ(l, h, totalN, ref from, ref cumulated, ref previousV, ref previousCP, 0.25);
                    m_Q2[i] = computeQ(l, h, totalN, ref from, ref cumulated, ref previousV, ref previousCP, 0.50);
                    m_Q3[i] = computeQ(l, h, totalN, ref from, ref cumulated, ref previousV, ref previousCP, 0.75);
                }
            }
        }

        /// <summary>
        /// Returns every value seen in any dimension, once each and sorted, as the row keys of the
        /// table; Sort needs the keys to be mutually comparable, and for BASE false sorts before
        /// true.
        /// </summary>
        public ArrayList GetValues()
        {
            ArrayList values = new ArrayList();
            Hashtable unionEnsemble = new Hashtable();
            for (int i = 0; i < m_dimension; i++)
            {
                foreach (object v in m_values[i].Keys)
                {
                    if (!unionEnsemble.ContainsKey(v))
                    {
                        unionEnsemble.Add(v, v);
                    }
                }
            }
            foreach (object v in unionEnsemble.Values)
            {
                values.Add(v);
            }
            values.Sort();
            return values;
        }

        public override string ToString()
        {
            return m_variable.ToString();
        }

        /// <summary>
        /// Name of the occurrence at the given index rather than of the whole variable.
        /// </summary>
        public string GetVariableName(int dimension)
        {
            return m_variable.GetOccurence(dimension).ToString();
        }

        public string GetVariableName()
        {
            return m_variable.ToString();
        }

        public string GetNACount(int dimension)
        {
            return m_NA[dimension].ToString();
        }

        public string GetSum(int dimension)
        {
            return m_sum[dimension].ToString();
        }

        public string GetMean(int dimension)
        {
            return m_mean[dimension].ToString();
        }

        public string GetDeviation(int dimension)
        {
            return m_deviation[dimension].ToString();
        }

        public string GetQ1(int dimension)
        {
            return m_Q1[dimension].ToString();
        }

        public string GetQ2(int dimension)
        {
            return m_Q2[dimension].ToString();
        }

        public string GetQ3(int dimension)
        {
            return m_Q3[dimension].ToString();
        }

        /// <summary>
        /// Returns an empty string for a value from the GetValues union that never occurred in this
        /// dimension.
        /// </summary>
        public string GetValue(int dimension, object key)
        {
            Hashtable values = m_values[dimension];
            if (values.ContainsKey(key))
            {
                return values[key].ToString();
            }
            else
            {
                return "";
            }
        }
    }
}
