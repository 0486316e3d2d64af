/*
 * Declares a single short constant, ASCII at 0, which is therefore also the default value.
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
    public enum EDataFileType : short
    {
        ASCII = 0
    }
}
