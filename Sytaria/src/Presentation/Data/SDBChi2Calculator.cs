/*
 * Provides fixed triples of threshold values looked up by degrees of freedom, and a record for one
 * result row that renders itself as a semicolon-separated CSV line. Get picks a row from the table
 * for df 1 to 30 and one shared triple for any larger df. The row type stores the values given to
 * its constructor and formats them only when ToCSV is called.
 */
using Sytaria.Utils;
using System.Globalization;
using Sytaria.Misc;

namespace Sytaria.Presentation.Data
{
    public static class SDBChi2Calculator
    {
        /// <summary>
        /// Returned for every df above 30 in place of a table row, with its three values in the
        /// same column order as each row of Values.
        /// </summary>
        static readonly double[] Df30 = new double[]
        {
             1.645, 1.96, 2.576
        };

        /// <summary>
        /// Thirty rows, one per df from 1 to 30, each holding three values that rise from left to
        /// right; the row for df k sits at index k - 1.
        /// </summary>
        static readonly double[][] Values = new double[][]
        { 
            new double[] {2.70554345409541, 3.84145882069412, 6.63489660102121},
            new double[] {4.60517018598809, 5.99146454710798, 9.21034037197618},
            new double[] {6.25138863117032, 7.81472790325118, 11.3448667301444},
            new double[] {7.77944033973486, 9.48772903678116, 13.2767041359876},
            new double[] {9.23635689978112, 11.0704976935164, 15.086272469389},
            new double[] {10.6446406756684, 12.591587243744, 16.811893829779},
            new double[] {12.0170366237805, 14.0671404493402, 18.4753069065824},
            new double[] {13.3615661365117, 15.5073130558655, 20.0902350296632},
            new double[] {14.6836565732598, 16.9189776046205, 21.6659943334619},
            new double[] {15.9871791721053, 18.3070380532751, 23.2092511589544},
            new double[] {17.2750085175001, 19.6751375726825, 24.7249703113183},
            new double[] {18.5493477867032, 21.0260698174831, 26.2169673055358},
            new double[] {19.8119293071276, 22.3620324948269, 27.688249610457},
            new double[] {21.0641442129971, 23.6847913048406, 29.1412377406728},
            new double[] {22.3071295815787, 24.9957901397286, 30.5779141668925},
            new double[] {23.5418289230961, 26.2962276048642, 31.9999269088152},
            new double[] {24.7690353439015, 27.5871116382753, 33.4086636050046},
            new double[] {25.9894230826372, 28.8692994303926, 34.8053057347051},
            new double[] {27.2035710293568, 30.1435272056462, 36.19086912927},
            new double[] {28.4119805843056, 31.4104328442309, 37.5662347866251},
            new double[] {29.6150894361827, 32.6705733409173, 38.9321726835161},
            new double[] {30.813282343953, 33.9244384714438, 40.2893604375939},
            new double[] {32.0068996817043, 35.1724616269081, 41.6383981188585},
            new double[] {33.1962442886282, 36.4150285018073, 42.9798201393516},
            new double[] {34.381587017553, 37.6524841334828, 44.3141048962192},
            new double[] {35.5631712719235, 38.88513865983, 45.6416826662832},
            new double[] {36.7412167477976, 40.1132720694136, 46.9629421247514},
            new double[] {37.9159225446971, 41.3371381514274, 48.2782357703155},
            new double[] {39.087469770694, 42.5569678042927, 49.5878844728988},
            new double[] {40.2560237387118, 43.7729718257422, 50.8921813115171}
        };

        /// <summary>
        /// The returned array is the stored row itself, not a copy, so every caller shares the same
        /// instance.
        /// </summary>
        public static double[] Get(double chi2, int df)
        {
            // Example: df 3 gives Values[2], which starts 6.2513...; df 31 or more gives Df30. A
            // df of 0 or less indexes below zero and throws IndexOutOfRangeException.
            if (df > 30)
                return Df30;
            else
                return Values[df - 1];
        }

    }

    public class SDBArrayChi2TestLine
    {
        public string Page { get; private set; }

        public string Column { get; private set; }

        public string Line { get; private set; }

        public double Value { get; private set;}

        public int Df { get; private set; }

        public double U { get; private set; }

        public string Fitting { get; private set; }

        /// <summary>
        /// Unlike the other properties, this one can change after construction, and ToCSV reports
        /// its state at the time of the call.
        /// </summary>
        public bool IsValid { get; set; }

        public SDBArrayChi2TestLine(string page, string column, string line, double value, int df, double u, string fitting, bool isValid)
        {
            Page = page;
            Column = column;
            Line = line;
            Value = value;
            Df = df;
            U = u;
            Fitting = fitting;
            IsValid = isValid;
        }

        public string ToCSV()
        {
            // Emits eight quoted fields joined by semicolons, with Line before Column, the reverse
            // of the constructor order. Value and U use four decimals in the current culture, Df
            // is formatted invariantly, and IsValid becomes a localized message looked up by key.
            return string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\";\"{5}\";\"{6}\";\"{7}\"", Page, Line, Column, Value.ToString("0.0000"), Df.ToString(CultureInfo.InvariantCulture), U.ToString("0.0000"), Fitting, (IsValid ? SDBMessages.GetMessage("Chi2Test.Valid") : SDBMessages.GetMessage("Chi2Test.Invalid")));
        }
    }
}
