/*
 * Turns raw text into a variable's value list according to its type. Each method clears the list,
 * stores what it parsed, and returns true when the value counts as missing. InitFromString picks
 * the method from the type, and for any other type it returns true without touching the list.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Sytaria.Study
{
    public static class SDBValuesParser
    {
        public static bool SimpleFromString(string value, ArrayList currentValues)
        {
            currentValues.Clear();
            // NumberStyles.None accepts digits only, so -3 or a padded 3 fails and stores 0. A
            // parsed 0 is also reported as missing.
            if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var result))
            {
                currentValues.Add(result);
            }
            else
            {
                currentValues.Add(0);
            }
            return result == 0;
        }

        public static bool MultipleFromString(string value, ArrayList currentValues)
        {
            currentValues.Clear();
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
            var values = value.Split(new[] { ',' });
            foreach (var s in values)
            {
                // Keeps positive integer items only: "1,,3,x,0" stores 1 and 3. A list with no
                // such items is missing.
                if (int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out var result) && result > 0)
                {
                    currentValues.Add(result);
                }
            }

            return currentValues.Count == 0;
        }

        public static bool TextFromString(string value, ArrayList currentValues)
        {
            // Text is stored exactly as given, null included. Only null or empty counts as
            // missing.
            currentValues.Clear();
            currentValues.Add(value);
            return string.IsNullOrEmpty(value);
        }

        public static bool LogicalFromString(string value, ArrayList currentValues)
        {
            currentValues.Clear();
            // bool.TryParse accepts True or False in any case. A false value and unparsable text
            // both store 0 and report missing.
            if (bool.TryParse(value, out var result))
            {
                currentValues.Add(result ? 1 : 0);
            }
            else
            {
                currentValues.Add(0);
            }
            return !result;
        }

        public static bool NumericFromString(string value, ArrayList currentValues)
        {
            // Parsing uses the invariant culture with NumberStyles.Float, so 1.5 and 1e3 parse but
            // 1,5 does not.
            currentValues.Clear();
            // A failure stores NaN, the numeric missing value, and reports missing.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            {
                currentValues.Add(result);
            }
            else
            {
                currentValues.Add(double.NaN);
            }
            return double.IsNaN((double)currentValues[0]);
        }

        public static bool InitFromString(EVariableType type, string value, ArrayList values)
        {
            switch (type)
            {
                case EVariableType.SIMPLE:
                    return SimpleFromString(value, values);

                case EVariableType.TEXT:
                    return TextFromString(value, values);

                case EVariableType.MULTIPLE:
                    return MultipleFromString(value, values);

                case EVariableType.BASE:
                    return LogicalFromString(value, values);

                case EVariableType.NUMERIC:
                    return NumericFromString(value, values);
            }
            return true;
        }
    }
}
