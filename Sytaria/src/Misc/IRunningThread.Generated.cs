/*
 * Declares a contract for cancellable work: two counters, a cancel call, three state queries and
 * Execute to run it.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
/* USES END */

namespace Sytaria.Misc
{
    public interface IRunningThread
    {
        int Iteration();
        int Processed();
        void Canceled();
        bool IsCanceled();
        bool Started();
        bool Running();
        void Execute();
    }
}
