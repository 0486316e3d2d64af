/*
 * Declares the Win32 GetDriveType call and its return code for fixed disks.
 */
using System;
using System.Runtime.InteropServices;

namespace SDBListView
{
	public class SDBPlatformInvokeKernel32
	{
        [DllImport("KERNEL32", CharSet=CharSet.Auto)]
		public static extern int GetDriveType(String lpRootPathName);

		public const int DRIVE_FIXED = 3;
	}
}
