/*
 * Declares a single method that shows a dialog for a rescut model request and returns the WinForms
 * DialogResult.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Rescut;

/* USES END */

namespace Sytaria.Rescut
{
    public interface ISDBNewUpdateRescutModelRequestDlg
    {
        System.Windows.Forms.DialogResult ShowDialog(Sytaria.Rescut.SDBRescutModelRequest request);
    }
}
