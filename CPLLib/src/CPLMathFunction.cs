/*
 * Evaluates built-in math and text functions chosen by a key string. The constructor stores the
 * key and sets the argument limit, and Build then picks a builder by key. Each builder builds the
 * arguments, wraps those of the wrong type in a converter, creates the result value with its type
 * and dimension, and points m_delegate at one static worker. Execute collects the argument values,
 * per occurrence when the dimension exceeds one, and lets the worker fill the shared result.
 * Workers answer NA inputs with NA or skip them, and the one-argument numeric workers and random
 * turn exceptions into NA.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Class handling math utility functions
    /// </summary>
    public class CPLMathFunction : CPLFunction
    {
        /// <summary>
        /// Worker signature: it reads the evaluated arguments, writes into returnValue and returns
        /// it.
        /// </summary>
        public delegate CPLValue MathFunctionDelegate(ArrayList values, CPLValue returnValue);
        /// <summary>
        /// Utility functions are implemented as static instance to get a cleaner implementation
        /// </summary>
        protected static System.Random m_randomGenerator = new System.Random();
        /// <summary>
        /// Function Key as defined in CPLTokens
        /// </summary>
        protected string m_key;
        /// <summary>
        /// Returned value
        /// </summary>
        protected CPLValue m_returnValue;

        /// <summary>
        /// Static function execution
        /// </summary>
        protected MathFunctionDelegate m_delegate;

        public CPLMathFunction(CPLScript script, string key) : base(script)
        {
            m_key = key;
            // Called after m_key is set, because the limit depends on the key; the base
            // constructor runs before the key exists.
            InitMaxArgs();
        }

        public override void InitMaxArgs()
        {
            switch (m_key)

            {
                case "nbrep":
                case "length":
                case "sqrt":
                case "abs":
                case "round":
                case "trunc":
                case "exp":
                case "log":
                case "isp":
                case "isz":
                case "issp":
                    // These keys accept one argument; a second one logs UNEXPECTED while parsing.
                    m_maxArgs = 1;
                    break;
                case "random":
                    // random takes no argument, so Parse reads no argument items.
                    m_maxArgs = 0;
                    break;
                default:
                    // Every other key, including min, max and the text functions, takes any number
                    // of arguments.
                    m_maxArgs = int.MaxValue;
                    break;
            }
        }

        protected CPLExpression BuildNbVals()
        {
            return null;
        }

        protected CPLExpression BuildSumVals()
        {
            return null;
        }

        protected CPLExpression BuildText()
        {
            // Starts at 1 so scalar arguments still give one result element.
            m_dimension = 1;
            for (int i = 0; i < m_args.Count; i++)
            {
                CPLExpression arg = (CPLExpression)m_args[i];
                arg.Build();
                if (arg.ValueType != ECPLValueType.TEXT)
                {
                    // Non-text arguments are wrapped, so every worker input is a string value.
                    m_args[i] = new CPLConverter(m_script, ECPLValueType.TEXT, arg);
                }
                // The dimension is read from the original argument, which the converter wraps.
                if (arg.Dimension > m_dimension) m_dimension = arg.Dimension;
            }
            m_returnValue = CPLValue.NewValue(m_script, ECPLValueType.TEXT);
            m_returnValue.Dimension = m_dimension;
            // For replace and replaceall the argument order is: text to find, replacement, source
            // text.
            switch (m_key)
            {
                case "replace":
                    m_delegate = Replace;
                    break;
                case "replaceall":
                    m_delegate = ReplaceAll;
                    break;
                case "chain":
                    m_delegate = Chain;
                    break;
            }
            return this;
        }

        protected CPLExpression BuildNumeric(ECPLValueType initialType)
        {
            ECPLValueType valueType = initialType;
            // quickly check expecting function
            m_dimension = 1;
            foreach (CPLExpression arg in m_args)
            {
                arg.Build();
                // One QUANTITY argument promotes the whole call: min of a SIMPLE and a QUANTITY
                // argument yields QUANTITY, and the SIMPLE one is wrapped below.
                if (arg.ValueType == ECPLValueType.QUANTITY && valueType != ECPLValueType.QUANTITY) valueType = ECPLValueType.QUANTITY;
                if (arg.Dimension > m_dimension) m_dimension = arg.Dimension;
            }

            m_returnValue = CPLValue.NewValue(m_script, valueType);
            m_returnValue.Dimension = m_dimension;
            // Conversion comes after the scan, so every argument ends up in the final type.
            for (int i = 0; i < m_args.Count; i++)
            {
                CPLExpression arg = (CPLExpression)m_args[i];
                if (arg.ValueType != valueType)
                {
                    m_args[i] = new CPLConverter(m_script, valueType, arg);
                }
            }

            switch (m_key)

            {
                case "min":
                    // The SIMPLE workers read values as int and the QUANTITY workers read them as
                    // double.
                    if (valueType == ECPLValueType.SIMPLE)
                        m_delegate = MinSimple;
                    else
                        m_delegate = MinQuantity;
                    break;
                case "max":
                    if (valueType == ECPLValueType.SIMPLE)
                        m_delegate = MaxSimple;
                    else
                        m_delegate = MaxQuantity;
                    break;
                case "sqrt":
                    m_delegate = SqrtQuantity;
                    break;
                case "abs":
                    m_delegate = AbsQuantity;
                    break;
                case "round":
                    m_delegate = RoundQuantity;
                    break;
                case "trunc":
                    m_delegate = TruncQuantity;
                    break;
                case "random":
                    m_delegate = RandomQuantity;
                    break;
                case "exp":
                    m_delegate = ExpQuantity;
                    break;
                case "log":
                    m_delegate = LogQuantity;
                    break;
                case "isp":
                    m_delegate = IspQuantity;
                    break;
                case "isz":
                    m_delegate = IszQuantity;
                    break;
                case "issp":
                    m_delegate = IsspQuantity;
                    break;
            }

            return this;
        }

        protected CPLExpression BuildNbReps()
        {
            // The result is one SIMPLE count; m_dimension is not raised here.
            m_returnValue = CPLValue.NewValue(m_script, ECPLValueType.SIMPLE);
            int i = 0;
            // ToArray gives a snapshot, so items of m_args can be replaced by index during the
            // loop; i tracks that index.
            foreach (CPLExpression arg in m_args.ToArray())
            {
                arg.Build();
                if (arg.ValueType != ECPLValueType.MULTIPLE)
                {
                    // Each argument is seen as MULTIPLE so NbReps can count its entries.
                    m_args[i] = new CPLConverter(m_script, ECPLValueType.MULTIPLE, arg);
                }
                i++;
            }
            m_delegate = NbReps;
            return this;
        }

        protected CPLExpression BuildLength()
        {
            m_returnValue = CPLValue.NewValue(m_script, ECPLValueType.SIMPLE);
            int i = 0;
            foreach (CPLExpression arg in m_args.ToArray())
            {
                arg.Build();
                if (arg.ValueType != ECPLValueType.TEXT)
                {
                    // The text form lets TextLength read a string.
                    m_args[i] = new CPLConverter(m_script, ECPLValueType.TEXT, arg);
                }
                i++;
            }
            m_delegate = TextLength;
            return this;
        }

        public override CPLExpression Build()
        {
            switch (m_key)

            {
                case "nbval":
                    return BuildNbVals();
                case "sumval":
                    return BuildSumVals();
                case "min":
                case "max":
                    // min and max start from SIMPLE and move to QUANTITY only if an argument is
                    // one.
                    return BuildNumeric(ECPLValueType.SIMPLE);
                case "sqrt":
                case "abs":
                case "round":
                case "trunc":
                case "random":
                case "exp":
                case "log":
                case "isp":
                case "isz":
                case "issp":
                    // These compute in QUANTITY, converting any SIMPLE argument.
                    return BuildNumeric(ECPLValueType.QUANTITY);
                case "nbrep":
                    return BuildNbReps();
                case "length":
                    return BuildLength();
                case "replace":
                    return BuildText();
                case "replaceall":
                    return BuildText();
                case "chain":
                    return BuildText();
            }
            return this;
        }

        public override uint GetDimension()
        {
            // Before Build, or for keys that create no result, one element and type NONE are
            // reported.
            if (m_returnValue == null) return 1;
            return m_returnValue.Dimension;
        }

        public override ECPLValueType GetValueType()
        {
            if (m_returnValue == null) return ECPLValueType.NONE;
            return m_returnValue.ValueType;
        }

        public static CPLValue AbsQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // Only the first argument is read; an NA argument gives NA.
                    returnValue.CurrentValue[0] = System.Math.Abs((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue TruncQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // Cuts toward zero, so trunc of -2.5 gives -2.
                    returnValue.CurrentValue[0] = System.Math.Truncate((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue RoundQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // Math.Round sends halves to the even neighbour: 2.5 gives 2 and 3.5 gives 4.
                    returnValue.CurrentValue[0] = System.Math.Round((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue RandomQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                returnValue.NA = false;
                // Draws a value in [0, 1); the argument list is ignored.
                returnValue.CurrentValue[0] = m_randomGenerator.NextDouble();
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue ExpQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // A double overflow in Math.Exp gives infinity rather than an exception, so
                    // the result stays non-NA.
                    returnValue.CurrentValue[0] = System.Math.Exp((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue LogQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                // Zero and negative inputs give NA instead of the library's negative infinity or
                // NaN.
                if (!arg1.NA && (double)arg1.CurrentValue[0] > 0)
                {
                    returnValue.NA = false;
                    returnValue.CurrentValue[0] = System.Math.Log((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue IspQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // 1.0 for zero or above and 0.0 for negatives: -0.5 gives 0 and 0 gives 1.
                    returnValue.CurrentValue[0] = ((double)arg1.CurrentValue[0] >= 0) ? 1.0 : 0.0;
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue IszQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // 1.0 only for an exact zero.
                    returnValue.CurrentValue[0] = ((double)arg1.CurrentValue[0] == 0) ? 1.0 : 0.0;
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue IsspQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                if (!arg1.NA)
                {
                    returnValue.NA = false;
                    // Strictly positive: 0 gives 0, unlike isp.
                    returnValue.CurrentValue[0] = ((double)arg1.CurrentValue[0] > 0) ? 1.0 : 0.0;
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue SqrtQuantity(ArrayList values, CPLValue returnValue)
        {
            try
            {
                CPLValue arg1 = (CPLValue)values[0];
                // Only values above zero give a root; 0 and negatives give NA.
                if (!arg1.NA && (double)arg1.CurrentValue[0] > 0)
                {
                    returnValue.NA = false;
                    returnValue.CurrentValue[0] = System.Math.Sqrt((double)arg1.CurrentValue[0]);
                }
                else
                {
                    returnValue.NA = true;
                }
                return returnValue;
            }
            catch
            {
                returnValue.NA = true;
                return returnValue;
            }
        }

        public static CPLValue MinSimple(ArrayList values, CPLValue returnValue)
        {
            // Starts at int.MaxValue and skips NA arguments; the result is NA when the minimum
            // still equals that start value, as with no arguments or all NA. Example: 4, NA, 2
            // gives 2.
            int value = int.MaxValue;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    if ((int)arg.CurrentValue[0] < value) value = (int)arg.CurrentValue[0];
                }
            }
            if (value == int.MaxValue)
            {
                returnValue.NA = true;
            }
            else
            {
                returnValue.NA = false;
                returnValue.CurrentValue[0] = value;
            }
            return returnValue;
        }

        public static CPLValue MinQuantity(ArrayList values, CPLValue returnValue)
        {
            // Same scheme, with double.MaxValue as the start value.
            double value = double.MaxValue;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    if ((double)arg.CurrentValue[0] < value) value = (double)arg.CurrentValue[0];
                }
            }
            if (value == double.MaxValue)
            {
                returnValue.NA = true;
            }
            else
            {
                returnValue.NA = false;
                returnValue.CurrentValue[0] = value;
            }
            return returnValue;
        }

        public static CPLValue MaxSimple(ArrayList values, CPLValue returnValue)
        {
            // Mirror of MinSimple, starting at int.MinValue: 4, NA, 7 gives 7.
            int value = int.MinValue;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    if ((int)arg.CurrentValue[0] > value) value = (int)arg.CurrentValue[0];
                }
            }
            if (value == int.MinValue)
            {
                returnValue.NA = true;
            }
            else
            {
                returnValue.NA = false;
                returnValue.CurrentValue[0] = value;
            }
            return returnValue;
        }

        public static CPLValue MaxQuantity(ArrayList values, CPLValue returnValue)
        {
            // Same scheme, with double.MinValue, the most negative double, as the start value.
            double value = double.MinValue;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    if ((double)arg.CurrentValue[0] > value) value = (double)arg.CurrentValue[0];
                }
            }
            if (value == double.MinValue)
            {
                returnValue.NA = true;
            }
            else
            {
                returnValue.NA = false;
                returnValue.CurrentValue[0] = value;
            }
            return returnValue;
        }

        public static CPLValue TextLength(ArrayList values, CPLValue returnValue)
        {
            // Sums the string lengths of the non-NA arguments, so "ab" and "cde" give 5; the
            // result is never NA and is 0 when all are NA.
            int length = 0;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    length += ((string)arg.CurrentValue[0]).Length;
                }
            }
            returnValue.NA = false;
            returnValue.CurrentValue[0] = length;
            return returnValue;
        }

        public static CPLValue NbReps(ArrayList values, CPLValue returnValue)
        {
            // Adds the entry counts of the CurrentValue of each non-NA argument; the result is
            // never NA.
            int length = 0;
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    length += arg.CurrentValue.Count;
                }
            }
            returnValue.NA = false;
            returnValue.CurrentValue[0] = length;
            return returnValue;
        }

        public static CPLValue Replace(ArrayList values, CPLValue returnValue)
        {
            // The arguments arrive already converted to TEXT by BuildText.
            CPLValue oldVal = (CPLValue)values[0];
            CPLValue newVal = (CPLValue)values[1];
            CPLValue srcText = (CPLValue)values[2];
            if (!oldVal.NA && !newVal.NA && !srcText.NA)
            {
                // Only the first match is replaced: source "abab", find "b" and replacement "X"
                // give index 1 and "aXab". Any NA input leaves the source as it was.
                int index = ((string)srcText.CurrentValue[0]).IndexOf((string)oldVal.CurrentValue[0]);
                if (index >= 0)
                {
                    // The new text is stored in the source argument's value, which is then copied
                    // into the result.
                    srcText.CurrentValue[0] = ((string)srcText.CurrentValue[0]).Substring(0, index) + (string)newVal.CurrentValue[0] + ((string)srcText.CurrentValue[0]).Substring(index + ((string)oldVal.CurrentValue[0]).Length);
                }
            }
            returnValue.Set(srcText);
            return returnValue;
        }

        public static CPLValue ReplaceAll(ArrayList values, CPLValue returnValue)
        {
            CPLValue oldVal = (CPLValue)values[0];
            CPLValue newVal = (CPLValue)values[1];
            CPLValue srcText = (CPLValue)values[2];
            if (!oldVal.NA && !newVal.NA && !srcText.NA)
            {
                // String.Replace changes every match: "abab" with "b" replaced by "X" gives
                // "aXaX".
                srcText.CurrentValue[0] = ((string)srcText.CurrentValue[0]).Replace((string)oldVal.CurrentValue[0], (string)newVal.CurrentValue[0]);
            }
            returnValue.Set(srcText);
            return returnValue;
        }

        public static CPLValue Chain(ArrayList values, CPLValue returnValue)
        {
            returnValue.NA = false;
            // The result starts empty and is never NA; NA arguments add nothing, so "a", NA, "c"
            // gives "ac".
            returnValue.CurrentValue[0] = "";
            foreach (CPLValue arg in values)
            {
                if (!arg.NA)
                {
                    // The ?. and ?? operators turn a null text into an empty string before
                    // concatenation.
                    returnValue.CurrentValue[0] = (returnValue.CurrentValue[0]?.ToString() ?? "") + (string)arg.CurrentValue[0];
                }
            }
            return returnValue;
        }

        public override CPLValue Execute()
        {
            // The dimension comes from the result value sized in Build.
            uint dimension = Dimension;
            ArrayList arguments = new ArrayList();
            if (dimension > 1)
            {
                for (int i = 0; i < dimension; i++)
                {
                    // The list is refilled per occurrence, so the worker sees element i of every
                    // argument.
                    arguments.Clear();
                    foreach (CPLExpression arg in m_args)
                    {
                        arguments.Add(arg.Execute(i));
                    }
                    // The worker fills element i of the shared result; its return value is not
                    // needed here.
                    m_delegate(arguments, m_returnValue[i]);
                }
            }
            else
            {
                foreach (CPLExpression arg in m_args)
                {
                    arguments.Add(arg.Execute());
                }
                // Scalar path: each argument is evaluated once with Execute().
                m_delegate(arguments, m_returnValue);
            }
            return m_returnValue;
        }

        public override CPLValue Execute(int occurence)
        {
            ArrayList arguments = new ArrayList();
            foreach (CPLExpression arg in m_args)
            {
                arguments.Add(arg.Execute(occurence));
            }
            // Writes into and returns only the given element of the shared result; other elements
            // keep their values.
            m_delegate(arguments, m_returnValue[occurence]);
            return m_returnValue[occurence];
        }
    }
}
