/*
 * Declares the native entry points of the SPSS I/O library so that .sav files can be written and
 * read through plain static calls. Each function returns an int status that callers compare with
 * SPSS_OK, and most take the int file handle that spssOpenRead or spssOpenWrite filled in. Writing
 * defines the dictionary first (names, labels, formats, value labels), then calls
 * spssCommitHeader, then for each case sets every value and calls spssCommitCaseRecord before
 * spssCloseWrite. Reading counts variables and cases and reads the dictionary, then seeks and
 * reads each case record before getting its values through the double variable handles from
 * spssGetVarHandle.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytaria.Export
{
	/// <summary>
	/// Calls into the SPSS I/O module (spssio32.dll, the library that reads and writes .sav
	/// files), as declared in its C header spssdio.h. The module must be installed beside the
	/// program for the SPSS import and export to run.
	/// </summary>
	public static class SPSSIO
	{
		/// <summary>
		/// Shared by every import. .NET binds the library on the first call, so a missing file
		/// shows up there as a DllNotFoundException rather than at startup.
		/// </summary>
		private const string DLL = "spssio32.dll";

		/// <summary>
		/// Any other return value is an error code from the library.
		/// </summary>
		public const int SPSS_OK = 0;
		public const int SPSS_MAX_VARNAME = 64;

		// Missing value kinds of spssGetVar(N|C)MissingValues; 1 to 3 give the number of
		// discrete values.
		public const int SPSS_NO_MISSVAL = 0;
		/// <summary>
		/// With a range, the first two missing values bound it; with range-and-value, the third is
		/// an extra discrete value.
		/// </summary>
		public const int SPSS_MISS_RANGE = -2;
		public const int SPSS_MISS_RANGEANDVAL = -3;

		/// <summary>
		/// CharSet.Ansi marshals the name as a char* in the current ANSI code page. StdCall must
		/// match the library's exports, or the stack is unbalanced after each call. The handle is
		/// written by the library and then passed to every later call on that file.
		/// </summary>
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssOpenRead(string fileName, ref int handle);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssOpenWrite(string fileName, ref int handle);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssCloseRead(int handle);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssCloseWrite(int handle);

		/// <summary>
		/// varLength 0 declares a numeric variable; a positive length declares a string variable of
		/// that width.
		/// </summary>
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarName(int handle, string varName, int varLength);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarLabel(int handle, string varName, string varLabel);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarPrintFormat(int handle, string varName, int printType, int printDec, int printWid);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarWriteFormat(int handle, string varName, int writeType, int writeDec, int writeWid);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarNValueLabel(int handle, string varName, double value, string label);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetVarCValueLabel(int handle, string varName, string value, string label);
		/// <summary>
		/// Dictionary calls must come before this call and value calls after it.
		/// </summary>
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssCommitHeader(int handle);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssCommitCaseRecord(int handle);

		/// <summary>
		/// The variable handle comes back as a double and is passed by value to the get and set
		/// value calls.
		/// </summary>
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarHandle(int handle, string varName, ref double varHandle);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetValueNumeric(int handle, double varHandle, double value);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSetValueChar(int handle, double varHandle, string value);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetValueNumeric(int handle, double varHandle, ref double value);
		/// <summary>
		/// The caller allocates valueSize bytes of unmanaged memory, reads the string back from it
		/// and frees it.
		/// </summary>
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetValueChar(int handle, double varHandle, IntPtr value, int valueSize);

		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetNumberofVariables(int handle, ref int numVars);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetNumberofCases(int handle, ref long numCases);
		/// <summary>
		/// iVar is a position in the file's dictionary. The caller allocates the name buffer, which
		/// must hold a name of up to SPSS_MAX_VARNAME bytes plus its terminator.
		/// </summary>
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarInfo(int handle, int iVar, IntPtr varName, ref int varType);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarLabelLong(int handle, string varName, IntPtr labelBuff, int lenBuff, ref int lenLabel);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarWriteFormat(int handle, string varName, ref int formatType, ref int formatDecimals, ref int formatWidth);
		/// <summary>
		/// The library allocates both arrays and returns them through the out pointers; they are
		/// released with spssFreeVarNValueLabels using the same count.
		/// </summary>
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarNValueLabels(int handle, string varName, out IntPtr values, out IntPtr labels, out int numLabels);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarCValueLabels(int handle, string varName, out IntPtr values, out IntPtr labels, out int numLabels);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssFreeVarNValueLabels(IntPtr values, IntPtr labels, int numLabels);
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarNMissingValues(int handle, string varName, out int missingFormat, out double missingVal1, out double missingVal2, out double missingVal3);
		/// <summary>
		/// The three value buffers are allocated by the caller, unlike the numeric variant, which
		/// returns doubles.
		/// </summary>
		[DllImport(DLL, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssGetVarCMissingValues(int handle, string varName, out int missingFormat, IntPtr missingVal1, IntPtr missingVal2, IntPtr missingVal3);
		/// <summary>
		/// Values become readable only after spssReadCaseRecord has loaded the case chosen here.
		/// </summary>
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssSeekNextCase(int handle, int caseNumber);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssReadCaseRecord(int handle);

		/// <summary>
		/// The date is an SPSS date value, a count of seconds, which the library splits into
		/// calendar parts.
		/// </summary>
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssConvertSPSSDate(out int day, out int month, out int year, double spssDate);
		[DllImport(DLL, CallingConvention = CallingConvention.StdCall)]
		public static extern int spssConvertSPSSTime(out long day, out int hour, out int minute, out double second, double spssDate);
	}
}
