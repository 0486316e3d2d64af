/*
 * Declares fourteen short constants numbered 0 to 13. NONE is 12 rather than 0, so the default
 * value of this type is T.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Study;
using Sytaria.Utils;
/* USES END */

namespace Sytaria.Models
{
    public enum EModelItemOption : short
    {
        T = 0,
        N,
        D,
        A,
        C,
        M,
        Mi,
        Ma,
        NB,
        LO,
        W,
        NT,
        NONE,
        Md
    }
}
