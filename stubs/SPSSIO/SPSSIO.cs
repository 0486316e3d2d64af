// Stand-in for the SPSS I/O module (spssio32.dll), which no registry serves: the class
// Sytaria.Export.SPSSIO with the calls that the SPSS import (Study/SDBSPSSParser) and the SPSS
// export (Export/SDBExportSPSSWriter, SDBExportSPSSWritersFactory) make, with the same signatures.
// The .sav work is done by ReadStat (Debian's libreadstat1), called by P/Invoke:
// - spssOpenRead parses the whole file once through ReadStat's handlers and keeps its dictionary
//   and cases; the other read calls are served from what it kept;
// - spssOpenWrite creates the file; the dictionary and the committed cases are kept, and
//   spssCloseWrite writes them through ReadStat's writer.
// A new case starts with every value missing (a system-missing number, an empty text); a
// system-missing number reads back as spssSysmisVal(). The callers test SPSS_OK alone; the other
// codes returned here are the stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Sytaria.Export
{
	public static class SPSSIO
	{
		public const int SPSS_OK = 0;
		public const int SPSS_MAX_VARNAME = 64;

		// Missing value kinds of spssGetVar(N|C)MissingValues; 1 to 3 give the number of
		// discrete values.
		public const int SPSS_NO_MISSVAL = 0;
		public const int SPSS_MISS_RANGE = -2;
		public const int SPSS_MISS_RANGEANDVAL = -3;

		const int OPEN_ERROR = 1, WRITE_ERROR = 2, INVALID_HANDLE = 5, INVALID_FILE = 6, VAR_NOT_FOUND = 12,
			DUPLICATE_VAR = 13, NUMERIC_EXPECTED = 14, STRING_EXPECTED = 15, FILE_END = -5;

		// SPSS format type codes are the indexes in this list (1 = A, 3 = COMMA, 5 = F, 20 = DATE...).
		static readonly string[] formats = { "", "A", "AHEX", "COMMA", "DOLLAR", "F", "IB", "PIBHEX", "P", "PIB",
			"PK", "RB", "RBHEX", "", "", "Z", "N", "E", "", "", "DATE", "TIME", "DATETIME", "ADATE", "JDATE", "DTIME",
			"WKDAY", "MONTH", "MOYR", "QYR", "WKYR", "PCT", "DOT", "CCA", "CCB", "CCC", "CCD", "CCE", "EDATE", "SDATE" };

		class Var
		{
			public string Name, Label = "", LabelSet;
			public int Type;	// 0 for a number, else the text's width
			public int FormatType, FormatDecimals, FormatWidth;
			public List<KeyValuePair<object, string>> Labels = new List<KeyValuePair<object, string>>();
			public List<object> MissingLo = new List<object>(), MissingHi = new List<object>();
		}

		class SavFile
		{
			public List<Var> Vars = new List<Var>();
			public List<object[]> Cases = new List<object[]>();
			public object[] Case;
			public int Next;
			public FileStream Out;	// written files only
		}

		static readonly Dictionary<int, SavFile> files = new Dictionary<int, SavFile>();
		static int lastHandle;
		// The file that ReadStat parses or writes, and the value label sets met while parsing.
		static SavFile current;
		static Dictionary<string, List<KeyValuePair<object, string>>> labelSets;
		// Arrays of text values handed out by spssGetVarCValueLabels, freed with their strings.
		static readonly HashSet<IntPtr> textValueArrays = new HashSet<IntPtr>();

		static SavFile Get(int handle)
		{
			SavFile f;
			files.TryGetValue(handle, out f);
			return f;
		}

		static Var Find(int handle, string name)
		{
			SavFile f = Get(handle);
			return f == null ? null : f.Vars.Find(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		static Var At(int handle, double varHandle)
		{
			SavFile f = Get(handle);
			return f == null || f.Case == null || varHandle < 0 || varHandle >= f.Vars.Count ? null : f.Vars[(int)varHandle];
		}

		static int Open(SavFile f, ref int handle)
		{
			files[++lastHandle] = f;
			handle = lastHandle;
			return SPSS_OK;
		}

		// Copies a text, cut to the buffer's size, with its terminator; gives the bytes copied.
		static int Copy(string s, IntPtr buffer, int size)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s ?? "");
			int n = Math.Max(0, Math.Min(bytes.Length, size - 1));
			Marshal.Copy(bytes, 0, buffer, n);
			Marshal.WriteByte(buffer, n, 0);
			return n;
		}

		static IntPtr Strings(List<string> strings)
		{
			IntPtr array = Marshal.AllocHGlobal(IntPtr.Size * strings.Count);
			for (int i = 0; i < strings.Count; i++)
				Marshal.WriteIntPtr(array, i * IntPtr.Size, Marshal.StringToHGlobalAnsi(strings[i]));
			return array;
		}

		static void FreeStrings(IntPtr array, int count)
		{
			for (int i = 0; i < count; i++)
				Marshal.FreeHGlobal(Marshal.ReadIntPtr(array, i * IntPtr.Size));
			Marshal.FreeHGlobal(array);
		}

		public static double spssSysmisVal()
		{
			return -double.MaxValue;
		}

		#region Opening and closing
		/// <summary>
		/// Parses the whole file at open, so a bad case anywhere makes the open itself fail with
		/// INVALID_FILE; the SPSS module reads each case from the file when spssReadCaseRecord asks
		/// for it.
		/// </summary>
		public static int spssOpenRead(string fileName, ref int handle)
		{
			if (!File.Exists(fileName))
				return OPEN_ERROR;
			SavFile f = current = new SavFile();
			labelSets = new Dictionary<string, List<KeyValuePair<object, string>>>();
			IntPtr parser = readstat_parser_init();
			readstat_set_variable_handler(parser, onVariable);
			readstat_set_value_handler(parser, onValue);
			readstat_set_value_label_handler(parser, onValueLabel);
			int error = readstat_parse_sav(parser, fileName, IntPtr.Zero);
			readstat_parser_free(parser);
			if (error != 0)
				return INVALID_FILE;
			foreach (Var v in f.Vars)
				if (v.LabelSet != null && labelSets.ContainsKey(v.LabelSet))
					v.Labels = labelSets[v.LabelSet];
			return Open(f, ref handle);
		}

		public static int spssOpenWrite(string fileName, ref int handle)
		{
			SavFile f = new SavFile();
			try
			{
				f.Out = new FileStream(fileName, FileMode.Create);
			}
			catch (Exception)
			{
				return OPEN_ERROR;
			}
			return Open(f, ref handle);
		}

		public static int spssCloseRead(int handle)
		{
			return files.Remove(handle) ? SPSS_OK : INVALID_HANDLE;
		}

		public static int spssCloseWrite(int handle)
		{
			SavFile f = current = Get(handle);
			if (f == null || f.Out == null)
				return INVALID_HANDLE;
			files.Remove(handle);
			IntPtr writer = readstat_writer_init();
			readstat_set_data_writer(writer, onWrite);
			IntPtr[] vars = new IntPtr[f.Vars.Count];
			for (int i = 0; i < vars.Length; i++)
			{
				Var v = f.Vars[i];
				int type = v.Type > 0 ? READSTAT_TYPE_STRING : READSTAT_TYPE_DOUBLE;
				vars[i] = readstat_add_variable(writer, v.Name, type, (IntPtr)v.Type);
				readstat_variable_set_label(vars[i], v.Label);
				readstat_variable_set_format(vars[i], formats[v.FormatType] + v.FormatWidth + (v.FormatDecimals > 0 ? "." + v.FormatDecimals : ""));
				if (v.Labels.Count == 0)
					continue;
				IntPtr set = readstat_add_label_set(writer, type, v.Name);
				foreach (KeyValuePair<object, string> label in v.Labels)
					if (v.Type > 0)
						readstat_label_string_value(set, (string)label.Key, label.Value);
					else
						readstat_label_double_value(set, (double)label.Key, label.Value);
				readstat_variable_set_label_set(vars[i], set);
			}
			int error = readstat_begin_writing_sav(writer, IntPtr.Zero, f.Cases.Count);
			foreach (object[] row in f.Cases)
			{
				if (error == 0)
					error = readstat_begin_row(writer);
				for (int i = 0; i < vars.Length && error == 0; i++)
					error = row[i] is double ? readstat_insert_double_value(writer, vars[i], (double)row[i])
						: row[i] is string ? readstat_insert_string_value(writer, vars[i], (string)row[i])
						: readstat_insert_missing_value(writer, vars[i]);
				if (error == 0)
					error = readstat_end_row(writer);
			}
			if (error == 0)
				error = readstat_end_writing(writer);
			readstat_writer_free(writer);
			f.Out.Close();
			return error == 0 ? SPSS_OK : WRITE_ERROR;
		}
		#endregion

		#region Dictionary read
		public static int spssGetNumberofVariables(int handle, ref int numVars)
		{
			SavFile f = Get(handle);
			if (f == null)
				return INVALID_HANDLE;
			numVars = f.Vars.Count;
			return SPSS_OK;
		}

		public static int spssGetNumberofCases(int handle, ref long numCases)
		{
			SavFile f = Get(handle);
			if (f == null)
				return INVALID_HANDLE;
			numCases = f.Cases.Count;
			return SPSS_OK;
		}

		public static int spssGetVarInfo(int handle, int iVar, IntPtr varName, ref int varType)
		{
			SavFile f = Get(handle);
			if (f == null || iVar < 0 || iVar >= f.Vars.Count)
				return f == null ? INVALID_HANDLE : VAR_NOT_FOUND;
			Copy(f.Vars[iVar].Name, varName, SPSS_MAX_VARNAME + 1);
			varType = f.Vars[iVar].Type;
			return SPSS_OK;
		}

		public static int spssGetVarLabelLong(int handle, string varName, IntPtr labelBuff, int lenBuff, ref int lenLabel)
		{
			Var v = Find(handle, varName);
			if (v == null)
				return VAR_NOT_FOUND;
			lenLabel = Copy(v.Label, labelBuff, lenBuff);
			return SPSS_OK;
		}

		/// <summary>
		/// Reads the single format kept per variable, so it also gives what spssSetVarPrintFormat
		/// set last; the SPSS module keeps the print and the write format apart.
		/// </summary>
		public static int spssGetVarWriteFormat(int handle, string varName, ref int formatType, ref int formatDecimals, ref int formatWidth)
		{
			Var v = Find(handle, varName);
			if (v == null)
				return VAR_NOT_FOUND;
			formatType = v.FormatType;
			formatDecimals = v.FormatDecimals;
			formatWidth = v.FormatWidth;
			return SPSS_OK;
		}

		public static int spssGetVarNValueLabels(int handle, string varName, out IntPtr values, out IntPtr labels, out int numLabels)
		{
			values = labels = IntPtr.Zero;
			numLabels = 0;
			Var v = Find(handle, varName);
			if (v == null || v.Type > 0)
				return v == null ? VAR_NOT_FOUND : NUMERIC_EXPECTED;
			numLabels = v.Labels.Count;
			if (numLabels == 0)
				return SPSS_OK;
			double[] keys = v.Labels.ConvertAll(l => (double)l.Key).ToArray();
			values = Marshal.AllocHGlobal(sizeof(double) * numLabels);
			Marshal.Copy(keys, 0, values, numLabels);
			labels = Strings(v.Labels.ConvertAll(l => l.Value));
			return SPSS_OK;
		}

		public static int spssGetVarCValueLabels(int handle, string varName, out IntPtr values, out IntPtr labels, out int numLabels)
		{
			values = labels = IntPtr.Zero;
			numLabels = 0;
			Var v = Find(handle, varName);
			if (v == null || v.Type == 0)
				return v == null ? VAR_NOT_FOUND : STRING_EXPECTED;
			numLabels = v.Labels.Count;
			if (numLabels == 0)
				return SPSS_OK;
			values = Strings(v.Labels.ConvertAll(l => (string)l.Key));
			textValueArrays.Add(values);
			labels = Strings(v.Labels.ConvertAll(l => l.Value));
			return SPSS_OK;
		}

		// Frees what spssGetVarNValueLabels or spssGetVarCValueLabels handed out.
		public static int spssFreeVarNValueLabels(IntPtr values, IntPtr labels, int numLabels)
		{
			// Text value arrays are recognised by the set that spssGetVarCValueLabels fills, so
			// this one call frees both kinds; the SPSS module frees text labels with
			// spssFreeVarCValueLabels, which this stub lacks.
			if (textValueArrays.Remove(values))
				FreeStrings(values, numLabels);
			else
				Marshal.FreeHGlobal(values);
			FreeStrings(labels, numLabels);
			return SPSS_OK;
		}

		public static int spssGetVarNMissingValues(int handle, string varName, out int missingFormat, out double missingVal1, out double missingVal2, out double missingVal3)
		{
			missingFormat = SPSS_NO_MISSVAL;
			missingVal1 = missingVal2 = missingVal3 = 0;
			Var v = Find(handle, varName);
			if (v == null || v.Type > 0)
				return v == null ? VAR_NOT_FOUND : NUMERIC_EXPECTED;
			int n = v.MissingLo.Count;
			double[] m = new double[3];
			for (int i = 0; i < n && i < 3; i++)
				m[i] = (double)v.MissingLo[i];
			// ReadStat gives a range first, then the discrete value that goes with it.
			if (n > 0 && !v.MissingLo[0].Equals(v.MissingHi[0]))
			{
				missingFormat = n == 1 ? SPSS_MISS_RANGE : SPSS_MISS_RANGEANDVAL;
				m[2] = m[1];
				m[1] = (double)v.MissingHi[0];
			}
			else
				missingFormat = n;
			missingVal1 = m[0];
			missingVal2 = m[1];
			missingVal3 = m[2];
			return SPSS_OK;
		}

		public static int spssGetVarCMissingValues(int handle, string varName, out int missingFormat, IntPtr missingVal1, IntPtr missingVal2, IntPtr missingVal3)
		{
			missingFormat = SPSS_NO_MISSVAL;
			Var v = Find(handle, varName);
			if (v == null || v.Type == 0)
				return v == null ? VAR_NOT_FOUND : STRING_EXPECTED;
			missingFormat = v.MissingLo.Count;
			IntPtr[] buffers = { missingVal1, missingVal2, missingVal3 };
			for (int i = 0; i < 3; i++)
				Copy(i < missingFormat ? (string)v.MissingLo[i] : "", buffers[i], 9);
			return SPSS_OK;
		}
		#endregion

		#region Cases
		public static int spssGetVarHandle(int handle, string varName, ref double varHandle)
		{
			SavFile f = Get(handle);
			Var v = Find(handle, varName);
			if (v == null)
				return f == null ? INVALID_HANDLE : VAR_NOT_FOUND;
			varHandle = f.Vars.IndexOf(v);
			return SPSS_OK;
		}

		public static int spssSeekNextCase(int handle, int caseNumber)
		{
			SavFile f = Get(handle);
			if (f == null || caseNumber < 0 || caseNumber >= f.Cases.Count)
				return f == null ? INVALID_HANDLE : FILE_END;
			f.Next = caseNumber;
			return SPSS_OK;
		}

		public static int spssReadCaseRecord(int handle)
		{
			SavFile f = Get(handle);
			if (f == null || f.Next >= f.Cases.Count)
				return f == null ? INVALID_HANDLE : FILE_END;
			f.Case = f.Cases[f.Next++];
			return SPSS_OK;
		}

		public static int spssGetValueNumeric(int handle, double varHandle, ref double value)
		{
			Var v = At(handle, varHandle);
			if (v == null || v.Type > 0)
				return v == null ? VAR_NOT_FOUND : NUMERIC_EXPECTED;
			value = Get(handle).Case[(int)varHandle] as double? ?? spssSysmisVal();
			return SPSS_OK;
		}

		public static int spssGetValueChar(int handle, double varHandle, IntPtr value, int valueSize)
		{
			Var v = At(handle, varHandle);
			if (v == null || v.Type == 0)
				return v == null ? VAR_NOT_FOUND : STRING_EXPECTED;
			Copy(Get(handle).Case[(int)varHandle] as string, value, valueSize);
			return SPSS_OK;
		}

		public static int spssSetValueNumeric(int handle, double varHandle, double value)
		{
			Var v = At(handle, varHandle);
			if (v == null || v.Type > 0)
				return v == null ? VAR_NOT_FOUND : NUMERIC_EXPECTED;
			Get(handle).Case[(int)varHandle] = value;
			return SPSS_OK;
		}

		public static int spssSetValueChar(int handle, double varHandle, string value)
		{
			Var v = At(handle, varHandle);
			if (v == null || v.Type == 0)
				return v == null ? VAR_NOT_FOUND : STRING_EXPECTED;
			Get(handle).Case[(int)varHandle] = value;
			return SPSS_OK;
		}

		/// <summary>
		/// The case is only kept in memory until spssCloseWrite; the SPSS module writes it to the
		/// file at this call.
		/// </summary>
		public static int spssCommitCaseRecord(int handle)
		{
			SavFile f = Get(handle);
			if (f == null || f.Case == null)
				return INVALID_HANDLE;
			f.Cases.Add(f.Case);
			f.Case = new object[f.Vars.Count];
			return SPSS_OK;
		}
		#endregion

		#region Dictionary write
		public static int spssSetVarName(int handle, string varName, int varLength)
		{
			SavFile f = Get(handle);
			if (f == null || Find(handle, varName) != null)
				return f == null ? INVALID_HANDLE : DUPLICATE_VAR;
			// The module's default formats: A of the width for a text, F8.2 for a number.
			f.Vars.Add(new Var { Name = varName, Type = varLength, FormatType = varLength > 0 ? 1 : 5,
				FormatWidth = varLength > 0 ? varLength : 8, FormatDecimals = varLength > 0 ? 0 : 2 });
			return SPSS_OK;
		}

		public static int spssSetVarLabel(int handle, string varName, string varLabel)
		{
			Var v = Find(handle, varName);
			if (v == null)
				return VAR_NOT_FOUND;
			v.Label = varLabel;
			return SPSS_OK;
		}

		// ReadStat keeps one format per variable: the print and the write format set the same one.
		public static int spssSetVarPrintFormat(int handle, string varName, int printType, int printDec, int printWid)
		{
			Var v = Find(handle, varName);
			if (v == null)
				return VAR_NOT_FOUND;
			v.FormatType = printType;
			v.FormatDecimals = printDec;
			v.FormatWidth = printWid;
			return SPSS_OK;
		}

		public static int spssSetVarWriteFormat(int handle, string varName, int writeType, int writeDec, int writeWid)
		{
			return spssSetVarPrintFormat(handle, varName, writeType, writeDec, writeWid);
		}

		public static int spssSetVarNValueLabel(int handle, string varName, double value, string label)
		{
			Var v = Find(handle, varName);
			if (v == null || v.Type > 0)
				return v == null ? VAR_NOT_FOUND : NUMERIC_EXPECTED;
			v.Labels.Add(new KeyValuePair<object, string>(value, label));
			return SPSS_OK;
		}

		public static int spssSetVarCValueLabel(int handle, string varName, string value, string label)
		{
			Var v = Find(handle, varName);
			if (v == null || v.Type == 0)
				return v == null ? VAR_NOT_FOUND : STRING_EXPECTED;
			v.Labels.Add(new KeyValuePair<object, string>(value, label));
			return SPSS_OK;
		}

		/// <summary>
		/// Writes nothing to the file and only makes the first case, which At needs before any
		/// value can be set; the SPSS module writes the dictionary to the file at this call.
		/// </summary>
		public static int spssCommitHeader(int handle)
		{
			SavFile f = Get(handle);
			if (f == null)
				return INVALID_HANDLE;
			f.Case = new object[f.Vars.Count];
			return SPSS_OK;
		}
		#endregion

		#region Dates: SPSS counts seconds from 14 October 1582
		public static int spssConvertSPSSDate(out int day, out int month, out int year, double spssDate)
		{
			DateTime date = new DateTime(1582, 10, 14).AddDays(Math.Floor(spssDate / 86400));
			day = date.Day;
			month = date.Month;
			year = date.Year;
			return SPSS_OK;
		}

		public static int spssConvertSPSSTime(out long day, out int hour, out int minute, out double second, double spssDate)
		{
			day = (long)Math.Floor(spssDate / 86400);
			double rest = spssDate - day * 86400.0;
			hour = (int)(rest / 3600);
			minute = (int)(rest % 3600 / 60);
			second = rest % 60;
			return SPSS_OK;
		}
		#endregion

		#region ReadStat handlers
		static int OnVariable(int index, IntPtr variable, IntPtr valLabels, IntPtr ctx)
		{
			Var v = new Var();
			v.Name = Marshal.PtrToStringAnsi(readstat_variable_get_name(variable));
			v.Label = Marshal.PtrToStringAnsi(readstat_variable_get_label(variable)) ?? "";
			v.LabelSet = Marshal.PtrToStringAnsi(valLabels);
			// A format is letters, a width and maybe ".decimals": F8.2, A20, DATETIME20.
			string format = Marshal.PtrToStringAnsi(readstat_variable_get_format(variable)) ?? "";
			int digits = format.IndexOfAny("0123456789".ToCharArray());
			string[] size = (digits < 0 ? "8" : format.Substring(digits)).Split('.');
			v.FormatType = Math.Max(0, Array.IndexOf(formats, digits < 0 ? format : format.Substring(0, digits)));
			v.FormatWidth = int.Parse(size[0]);
			v.FormatDecimals = size.Length > 1 ? int.Parse(size[1]) : 0;
			v.Type = readstat_variable_get_type_class(variable) == READSTAT_TYPE_CLASS_STRING ? v.FormatWidth : 0;
			for (int i = 0; i < readstat_variable_get_missing_ranges_count(variable); i++)
			{
				v.MissingLo.Add(ToObject(readstat_variable_get_missing_range_lo(variable, i)));
				v.MissingHi.Add(ToObject(readstat_variable_get_missing_range_hi(variable, i)));
			}
			current.Vars.Add(v);
			return 0;
		}

		static int OnValue(int obs, IntPtr variable, Value value, IntPtr ctx)
		{
			while (current.Cases.Count <= obs)
				current.Cases.Add(new object[current.Vars.Count]);
			object o = ToObject(value);
			// A system-missing number comes as NaN; it is kept as no value.
			current.Cases[obs][readstat_variable_get_index(variable)] = o is double && double.IsNaN((double)o) ? null : o;
			return 0;
		}

		static int OnValueLabel(IntPtr valLabels, Value value, IntPtr label, IntPtr ctx)
		{
			string set = Marshal.PtrToStringAnsi(valLabels);
			if (!labelSets.ContainsKey(set))
				labelSets[set] = new List<KeyValuePair<object, string>>();
			labelSets[set].Add(new KeyValuePair<object, string>(ToObject(value), Marshal.PtrToStringAnsi(label)));
			return 0;
		}

		static IntPtr OnWrite(IntPtr data, IntPtr length, IntPtr ctx)
		{
			byte[] bytes = new byte[(long)length];
			Marshal.Copy(data, bytes, 0, bytes.Length);
			current.Out.Write(bytes, 0, bytes.Length);
			return length;
		}

		static object ToObject(Value value)
		{
			if (readstat_value_type_class(value) == READSTAT_TYPE_CLASS_STRING)
				return Marshal.PtrToStringAnsi(readstat_string_value(value)) ?? "";
			return readstat_double_value(value);
		}
		#endregion

		#region libreadstat (readstat.h)
		const string ReadStat = "libreadstat.so.1";
		const int READSTAT_TYPE_STRING = 0, READSTAT_TYPE_DOUBLE = 5, READSTAT_TYPE_CLASS_STRING = 0;

		// readstat_value_t: a union of 8 bytes, the type, the tag and the missing flags.
		[StructLayout(LayoutKind.Sequential)]
		struct Value
		{
			long v;
			int type;
			int tagAndFlags;
		}

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int VariableHandler(int index, IntPtr variable, IntPtr valLabels, IntPtr ctx);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int ValueHandler(int obs, IntPtr variable, Value value, IntPtr ctx);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int ValueLabelHandler(IntPtr valLabels, Value value, IntPtr label, IntPtr ctx);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate IntPtr DataWriter(IntPtr data, IntPtr length, IntPtr ctx);

		// Kept in fields so that the collector leaves them while ReadStat calls them.
		static readonly VariableHandler onVariable = OnVariable;
		static readonly ValueHandler onValue = OnValue;
		static readonly ValueLabelHandler onValueLabel = OnValueLabel;
		static readonly DataWriter onWrite = OnWrite;

		[DllImport(ReadStat)] static extern IntPtr readstat_parser_init();
		[DllImport(ReadStat)] static extern void readstat_parser_free(IntPtr parser);
		[DllImport(ReadStat)] static extern int readstat_set_variable_handler(IntPtr parser, VariableHandler handler);
		[DllImport(ReadStat)] static extern int readstat_set_value_handler(IntPtr parser, ValueHandler handler);
		[DllImport(ReadStat)] static extern int readstat_set_value_label_handler(IntPtr parser, ValueLabelHandler handler);
		[DllImport(ReadStat)] static extern int readstat_parse_sav(IntPtr parser, string path, IntPtr ctx);
		[DllImport(ReadStat)] static extern IntPtr readstat_variable_get_name(IntPtr variable);
		[DllImport(ReadStat)] static extern IntPtr readstat_variable_get_label(IntPtr variable);
		[DllImport(ReadStat)] static extern IntPtr readstat_variable_get_format(IntPtr variable);
		[DllImport(ReadStat)] static extern int readstat_variable_get_index(IntPtr variable);
		[DllImport(ReadStat)] static extern int readstat_variable_get_type_class(IntPtr variable);
		[DllImport(ReadStat)] static extern int readstat_variable_get_missing_ranges_count(IntPtr variable);
		[DllImport(ReadStat)] static extern Value readstat_variable_get_missing_range_lo(IntPtr variable, int i);
		[DllImport(ReadStat)] static extern Value readstat_variable_get_missing_range_hi(IntPtr variable, int i);
		[DllImport(ReadStat)] static extern int readstat_value_type_class(Value value);
		[DllImport(ReadStat)] static extern double readstat_double_value(Value value);
		[DllImport(ReadStat)] static extern IntPtr readstat_string_value(Value value);

		[DllImport(ReadStat)] static extern IntPtr readstat_writer_init();
		[DllImport(ReadStat)] static extern int readstat_set_data_writer(IntPtr writer, DataWriter dataWriter);
		[DllImport(ReadStat)] static extern IntPtr readstat_add_label_set(IntPtr writer, int type, string name);
		[DllImport(ReadStat)] static extern void readstat_label_double_value(IntPtr labelSet, double value, string label);
		[DllImport(ReadStat)] static extern void readstat_label_string_value(IntPtr labelSet, string value, string label);
		[DllImport(ReadStat)] static extern IntPtr readstat_add_variable(IntPtr writer, string name, int type, IntPtr storageWidth);
		[DllImport(ReadStat)] static extern void readstat_variable_set_label(IntPtr variable, string label);
		[DllImport(ReadStat)] static extern void readstat_variable_set_format(IntPtr variable, string format);
		[DllImport(ReadStat)] static extern void readstat_variable_set_label_set(IntPtr variable, IntPtr labelSet);
		[DllImport(ReadStat)] static extern int readstat_begin_writing_sav(IntPtr writer, IntPtr ctx, long rowCount);
		[DllImport(ReadStat)] static extern int readstat_begin_row(IntPtr writer);
		[DllImport(ReadStat)] static extern int readstat_insert_double_value(IntPtr writer, IntPtr variable, double value);
		[DllImport(ReadStat)] static extern int readstat_insert_string_value(IntPtr writer, IntPtr variable, string value);
		[DllImport(ReadStat)] static extern int readstat_insert_missing_value(IntPtr writer, IntPtr variable);
		[DllImport(ReadStat)] static extern int readstat_end_row(IntPtr writer);
		[DllImport(ReadStat)] static extern int readstat_end_writing(IntPtr writer);
		[DllImport(ReadStat)] static extern void readstat_writer_free(IntPtr writer);
		#endregion
	}
}
