/*
 * Declares an assembly-internal contract for a pane that holds a settable requestPanel and offers
 * two DoRefreshDisplay overloads, one taking a visibility flag.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Requests;

/* USES END */

namespace Sytaria.Requests
{
    /// <summary>
    /// Summary description for PanelPane.
    /// </summary>
    interface IRequestPanelPane
    {
        SDBRequestPanel requestPanel { get; set; }
        void DoRefreshDisplay(bool visible);
        void DoRefreshDisplay();
    }
}
