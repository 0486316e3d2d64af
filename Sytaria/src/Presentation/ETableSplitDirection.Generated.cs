/*
 * Declares two short constants, RightDown at 0 and DownRight at 1, so RightDown is the default.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
using Sytaria.Presentation;
/* USES END */

namespace Sytaria.Presentation
{
    public enum ETableSplitDirection : short
    {
        RightDown = 0,
        DownRight
    }
}
