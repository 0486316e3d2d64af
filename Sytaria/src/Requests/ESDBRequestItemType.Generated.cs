using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Requests;
using Sytaria.Requests.Operators;

/* USES END */

namespace Sytaria.Requests
{
    /// <summary>
    /// Where a request item is placed; PAGE is the default.
    /// </summary>
    public enum ESDBRequestItemType : short
    {
        PAGE = 0,
        LINE,
        COLUMN,
        UNIVERSE
    }
}
