/*
 * Declares short constants with NONE at 0 and P1, P2 and P3 at 1, 2 and 3.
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
    public enum EModelItemPosition : short
    {
        NONE = 0,
        P1,
        P2,
        P3
    }
}
