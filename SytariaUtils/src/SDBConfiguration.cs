/*
 * Holds two process-wide number cultures, both copied from the culture of the thread that first
 * touches the class. Init clones them and adjusts their separators.
 */
using System.Threading;
using System.Globalization;

namespace Sytaria.Utils
{
    public class SDBConfiguration
    {
        public static CultureInfo m_ci = Thread.CurrentThread.CurrentCulture;
        public static CultureInfo m_csvci = Thread.CurrentThread.CurrentCulture;

        public static void Init()
        {
            // Cloning gives a writable private copy. The copy uses '.' for decimals and no
            // grouping, so 1234.5.ToString("N1", ci) gives "1234.5".
            m_ci = (CultureInfo)m_ci.Clone();
            m_ci.NumberFormat.NumberDecimalSeparator = ".";
            m_ci.NumberFormat.NumberGroupSeparator = "";

            // Keeps the thread culture's decimal separator and drops only grouping.
            m_csvci = (CultureInfo)m_csvci.Clone();
            m_csvci.NumberFormat.NumberGroupSeparator = "";
        }

        public static CultureInfo ci
        {
            get
            {
                return m_ci;
            }
        }

        public static CultureInfo csvci
        {
            get
            {
                return m_csvci;
            }
        }
    }
}
