using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Models;
using Sytaria.Rescut.Scenarios;
using Sytaria.Study;
using Sytaria.Study.Coding;
using Sytaria.Tasks;
using Sytaria.Tasks.Persistance;
using Sytaria.Utils;
/* USES END */

namespace Sytaria.Models
{
    /// <summary>
    /// Model item options; NONE is not 0 here, so default(EModelItemOption) is T.
    /// </summary>
    public enum EModelItemOption : short
    {
        T = 0,
        N,
        D,
        A,
        C,
        M,
        Mi,
        Ma,
        NB,
        LO,
        W,
        NT,
        NONE,
        Md
    }
}
