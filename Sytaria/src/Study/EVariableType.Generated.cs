/*
 * Declares short constants from NONE at 0 to BASE at 5. BASE is 3 in EFunctionCode, so values
 * cannot be cast between the two.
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

namespace Sytaria.Study
{
    public enum EVariableType : short
    {
        NONE = 0,
        SIMPLE,
        MULTIPLE,
        NUMERIC,
        TEXT,
        BASE
    }
}
