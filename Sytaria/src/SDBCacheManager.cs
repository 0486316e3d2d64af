using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Sytaria.Study;

namespace Sytaria
{
	/// <summary>
	/// Cache of a study's data files as read with levels (the records SDBDataReaderWithLevels
	/// writes, SDBDataCacheReader replays), kept on disk in the temporary folder or in memory.
	/// Each cache starts with a header naming the study variables and the data file's last write
	/// time; a cache whose header no longer matches is not used.
	/// </summary>
	public static class SDBCacheManager
	{
		private static readonly ConditionalWeakTable<SDBStudy, Dictionary<string, byte[]>> s_inMemory =
			new ConditionalWeakTable<SDBStudy, Dictionary<string, byte[]>>();

		/// <summary>
		/// Opens the disk cache of the data file, positioned after its header; null when there is
		/// none or it is out of date.
		/// </summary>
		public static BinaryReader GetCacheReader(SDBStudy study, string dataFile)
		{
			string path = CacheFile(study, dataFile);
			if (!File.Exists(path))
				return null;
			return OpenChecked(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read), study, dataFile);
		}

		/// <summary>
		/// Creates the disk cache of the data file. It is written under a temporary name and takes
		/// the cache's name when the writer is closed.
		/// </summary>
		public static BinaryWriter GetCacheWriter(SDBStudy study, string dataFile)
		{
			string path = CacheFile(study, dataFile);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			BinaryWriter writer = new CacheFileWriter(path);
			WriteHeader(writer, study, dataFile);
			return writer;
		}

		public static BinaryReader GetInMemoryCacheReader(SDBStudy study, string dataFile)
		{
			byte[] data;
			lock (s_inMemory)
			{
				if (!s_inMemory.GetOrCreateValue(study).TryGetValue(FullPath(dataFile), out data))
					return null;
			}
			return OpenChecked(new MemoryStream(data, false), study, dataFile);
		}

		public static BinaryWriter GetInMemoryCacheWriter(SDBStudy study, string dataFile)
		{
			BinaryWriter writer = new BinaryWriter(new MemoryStream(), Encoding.UTF8);
			WriteHeader(writer, study, dataFile);
			return writer;
		}

		/// <summary>
		/// Closes a writer from GetInMemoryCacheWriter and keeps what it holds as the in-memory
		/// cache of the data file.
		/// </summary>
		public static void CloseInMemoryCache(BinaryWriter writer, SDBStudy study, string dataFile)
		{
			writer.Flush();
			byte[] data = ((MemoryStream)writer.BaseStream).ToArray();
			writer.Close();
			lock (s_inMemory)
			{
				s_inMemory.GetOrCreateValue(study)[FullPath(dataFile)] = data;
			}
		}

		/// <summary>
		/// Drops every cache of the study, in memory and on disk.
		/// </summary>
		public static void ResetCache(SDBStudy study)
		{
			lock (s_inMemory)
			{
				s_inMemory.Remove(study);
			}
			string dir = StudyCacheDirectory(study);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		private static BinaryReader OpenChecked(Stream stream, SDBStudy study, string dataFile)
		{
			BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
			try
			{
				if (reader.ReadString() == Signature(study) && reader.ReadInt64() == DataFileTime(dataFile))
					return reader;
			}
			catch (EndOfStreamException)
			{
			}
			reader.Close();
			return null;
		}

		private static void WriteHeader(BinaryWriter writer, SDBStudy study, string dataFile)
		{
			writer.Write(Signature(study));
			writer.Write(DataFileTime(dataFile));
		}

		/// <summary>
		/// The cache holds values in the order and at the levels of the study variables, so any
		/// change to them makes it unreadable.
		/// </summary>
		private static string Signature(SDBStudy study)
		{
			StringBuilder sb = new StringBuilder();
			foreach (SDBVariable v in study.variables)
				sb.Append(v.name).Append('|').Append(v.type).Append('|').Append(v.level).Append('|').Append(v.dimension).Append(';');
			return sb.ToString();
		}

		private static long DataFileTime(string dataFile)
		{
			return File.GetLastWriteTimeUtc(dataFile).Ticks;
		}

		private static string FullPath(string dataFile)
		{
			return Path.GetFullPath(dataFile);
		}

		private static string StudyCacheDirectory(SDBStudy study)
		{
			return Path.Combine(Path.Combine(Path.GetTempPath(), "Sytaria.cache"), Hash(study.FileName() ?? ""));
		}

		private static string CacheFile(SDBStudy study, string dataFile)
		{
			return Path.Combine(StudyCacheDirectory(study), Hash(FullPath(dataFile)) + ".cache");
		}

		private static string Hash(string text)
		{
			using (MD5 md5 = MD5.Create())
				return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "");
		}

		/// <summary>
		/// Writes to a temporary file and moves it onto the cache name on close, so a reader never
		/// meets a cache still being written.
		/// </summary>
		private class CacheFileWriter : BinaryWriter
		{
			private readonly string m_path;
			private readonly string m_tempPath;
			private bool m_closed;

			public CacheFileWriter(string path)
				: this(path, path + "." + Guid.NewGuid().ToString("N") + ".tmp")
			{
			}

			private CacheFileWriter(string path, string tempPath)
				: base(new FileStream(tempPath, FileMode.Create, FileAccess.Write), Encoding.UTF8)
			{
				m_path = path;
				m_tempPath = tempPath;
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				if (m_closed)
					return;
				m_closed = true;
				if (File.Exists(m_path))
					File.Delete(m_path);
				File.Move(m_tempPath, m_path);
			}
		}
	}
}
