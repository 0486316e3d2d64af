/*
 * Declares int constants TEXT 0, IMAGE 1 and DATALEGEND 2, so TEXT is the default value.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
using Sytaria.Presentation;
/* USES END */

namespace Sytaria.Presentation.Expressions
{
    public enum ESDBFieldType
    {
        TEXT = 0,
        IMAGE = 1,
        DATALEGEND = 2
    }
}
