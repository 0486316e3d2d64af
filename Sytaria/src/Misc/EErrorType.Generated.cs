/*
 * Declares error categories as short constants from NONE at 0 to REQUESTITEM at 7, so a default
 * value means NONE.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
/* USES END */

namespace Sytaria.Misc
{
    public enum EErrorType : short
    {
        NONE = 0,
        VARIABLE,
        FORMAT,
        MODEL,
        MODELITEM,
        REQUESTWEIGHT,
        REQUESTUNIVERSE,
        REQUESTITEM
    };
}
