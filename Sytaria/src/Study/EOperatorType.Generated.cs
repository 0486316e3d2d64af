/*
 * Declares six short constants from EQ at 0 to GOE at 5, so EQ is the default value.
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
    public enum EOperatorType : short
    {
        EQ = 0,
        NEQ,
        LT,
        GT,
        LOE,
        GOE
    }
}
