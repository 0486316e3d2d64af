/*
 * Declares function codes as short constants running from NONE at 0 to TEXTDIM at 10, with each
 * kind directly followed by its DIM counterpart.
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

namespace Sytaria.Functions
{
    public enum EFunctionCode : short
    {
        NONE = 0,
        SIMPLE,
        SIMPLEDIM,
        BASE,
        BASEDIM,
        MULTIPLE,
        MULTIPLEDIM,
        NUMERIC,
        NUMERICDIM,
        TEXT,
        TEXTDIM
    }
}
