/*
 * Declares int constants NONE 0, PROPORTIONS 1 and CI 2, each with an explicit value.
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
    public enum MeanTestEnum
    {
        NONE = 0,
        PROPORTIONS = 1,
        CI = 2
    }
}
