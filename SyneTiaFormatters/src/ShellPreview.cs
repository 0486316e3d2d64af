using System;
using System.Runtime.InteropServices;

namespace SyneTia.Formatters
{
	/// <summary>
	/// Opens a file with the action its file type is associated with in the Windows shell.
	/// </summary>
	public class ShellPreview
	{
		[DllImport("shell32.dll", CharSet = CharSet.Auto)] 
		public static extern IntPtr ShellExecute(
			IntPtr hwnd, 
			[MarshalAs(UnmanagedType.LPTStr)] string lpOperation,
			[MarshalAs(UnmanagedType.LPTStr)] string lpFile,
			[MarshalAs(UnmanagedType.LPTStr)] string lpParameters,
			[MarshalAs(UnmanagedType.LPTStr)] string lpDirectory,
			int nShowCmd
		);

		public static void Open( string fileName )
		{
			// The last argument is the window show command, passed here as 1 (show normal).
			ShellExecute(System.IntPtr.Zero, "open", fileName, "", "", 1);
		}
	}
}
