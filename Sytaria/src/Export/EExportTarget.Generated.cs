/*
 * Declares four export targets as short constants, the first at 0 and the others numbered 1 to 3.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Export;
/* USES END */

namespace Sytaria.Export
{
    public enum EExportTarget : short
    {
        SYTARIA = 0,
        SPSS,
        COSI,
        SPAD
    }
}
