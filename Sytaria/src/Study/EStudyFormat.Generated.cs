/*
 * Declares eight int-backed constants, with STANDARD at 0 as the default and the rest numbered 1
 * to 7.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
using Sytaria.Study;
/* USES END */

namespace Sytaria.Study
{
    public enum EStudyFormat : int
    {
        STANDARD = 0,
        COSI,
        CONVERSOFT,
        SPSS,
        QUANCEPT,
        TRIPLESXML,
        TRIPLESTEXT,
        EXCEL
    }
}
