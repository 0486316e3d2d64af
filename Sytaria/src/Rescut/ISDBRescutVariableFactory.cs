/*
 * Declares two New overloads that build an SDBRescutVariable from an SDBVariable, one of them also
 * taking an untyped ArrayList of codes.
 */
using Microsoft.Win32;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Rescut;
using Sytaria.Study;

/* USES END */

namespace Sytaria.Rescut
{
    public interface ISDBRescutVariableFactory
    {
        SDBRescutVariable New(SDBVariable variable);
        SDBRescutVariable New(SDBVariable variable, ArrayList codes);
    }
}
