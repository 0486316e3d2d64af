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
    /// Item positions; NONE is 0, so the default value means no position.
    /// </summary>
    public enum EModelItemPosition : short
    {
        NONE = 0,
        P1,
        P2,
        P3
    }
}
