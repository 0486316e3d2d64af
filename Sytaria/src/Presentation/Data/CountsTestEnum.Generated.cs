/*
 * Declares int constants with explicit values 0 to 4. PROPORTIONS is 2 here but 1 in MeanTestEnum,
 * so values cannot be cast between the two.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
using Sytaria.Presentation;
using Sytaria.Presentation.Expressions;
/* USES END */

namespace Sytaria.Presentation.Data
{
    public enum CountsTestEnum
    {
        NONE = 0,
        CHI2 = 1,
        PROPORTIONS = 2,
        CIV = 3,
        CIH = 4
    }
}
