using Microsoft.Win32;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// COM interop view of a shell shortcut, exposing only the members used here; the DispIds must
    /// match the COM type.
    /// </summary>
    [ComImport, DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Holds the vtable slots of the nine accessors between FullName and TargetPath
        /// (Arguments, Description, Hotkey, IconLocation, RelativePath), which are not declared here.
        /// </summary>
        void _VtblGap1_9();
        /// <summary>
        /// Read-write path the shortcut points to, marshalled as a BSTR.
        /// </summary>
        [DispId(1005)]
        string TargetPath { [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1005), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
