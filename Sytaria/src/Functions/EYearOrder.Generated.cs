/*
 * Declares a short-backed choice between POSITION, with the value 0, and VALUE, with the value 1,
 * for YEAR ordering.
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
    public enum EYearOrder : short
    {
        POSITION = 0,
        VALUE
    }
}
