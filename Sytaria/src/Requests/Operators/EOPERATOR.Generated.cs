/*
 * Declares short constants OR 0, XOR 1, AND 2, ID 3 and BRACKETS 4, so OR is the default.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Requests;
using Sytaria.Requests.Operators;
/* USES END */

namespace Sytaria.Requests.Operators
{
    public enum EOPERATOR : short
    {
        OR = 0,
        XOR,
        AND,
        ID,
        BRACKETS
    }
}
