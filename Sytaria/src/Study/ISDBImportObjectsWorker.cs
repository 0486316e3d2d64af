/*
 * Declares a single method, ImportItem, which receives each item to import as an untyped object.
 */
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Cryptography;
using Sytaria.Misc;
using Sytaria.Study;

/* USES END */

namespace Sytaria.Study
{
    public interface ISDBImportObjectsWorker
    {
        void ImportItem(object item);
    };
}
