using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	/// <summary>
	/// The shell object the directory lists use to follow .lnk shortcuts. CreateShortcut reads the
	/// shortcut file itself (Shell Link binary format: the LinkInfo's local or network path), so
	/// shortcuts resolve without the Windows Script Host COM server, also under Mono.
	/// </summary>
	public class WshShell
	{
		public object CreateShortcut(string PathLink)
		{
			return new WshShortcut(PathLink);
		}
	}

	internal class WshShortcut : IWshShortcut
	{
		private readonly string m_fullName;
		private string m_targetPath;

		public WshShortcut(string fullName)
		{
			m_fullName = fullName;
			m_targetPath = File.Exists(fullName) ? ReadTargetPath(File.ReadAllBytes(fullName)) : "";
		}

		public string FullName
		{
			get { return m_fullName; }
		}

		public string TargetPath
		{
			get { return m_targetPath; }
			set { m_targetPath = value; }
		}

		/// <summary>
		/// Target of a shortcut from its LinkInfo; empty when the file is no shell link or its
		/// target has no path (a shell namespace item only).
		/// </summary>
		private static string ReadTargetPath(byte[] b)
		{
			const int headerSize = 0x4C;
			if (b.Length < headerSize || BitConverter.ToInt32(b, 0) != headerSize)
				return "";
			int linkFlags = BitConverter.ToInt32(b, 0x14);
			int info = headerSize;
			if ((linkFlags & 0x1) != 0)		// HasLinkTargetIDList
				info += 2 + BitConverter.ToUInt16(b, info);
			if ((linkFlags & 0x2) == 0)		// HasLinkInfo
				return "";

			bool unicode = BitConverter.ToInt32(b, info + 0x4) >= 0x24;
			int infoFlags = BitConverter.ToInt32(b, info + 0x8);
			string suffix = unicode ? ReadUnicode(b, info + BitConverter.ToInt32(b, info + 0x20))
									: ReadAnsi(b, info + BitConverter.ToInt32(b, info + 0x18));
			if ((infoFlags & 0x1) != 0)		// VolumeIDAndLocalBasePath
			{
				string basePath = unicode ? ReadUnicode(b, info + BitConverter.ToInt32(b, info + 0x1C))
										  : ReadAnsi(b, info + BitConverter.ToInt32(b, info + 0x10));
				return basePath + suffix;
			}
			if ((infoFlags & 0x2) != 0)		// CommonNetworkRelativeLinkAndPathSuffix
			{
				int link = info + BitConverter.ToInt32(b, info + 0x14);
				string netName = ReadAnsi(b, link + BitConverter.ToInt32(b, link + 0x8));
				return suffix.Length > 0 ? netName + "\\" + suffix : netName;
			}
			return "";
		}

		private static string ReadAnsi(byte[] b, int start)
		{
			int end = start;
			while (end < b.Length && b[end] != 0)
				end++;
			return Encoding.Default.GetString(b, start, end - start);
		}

		private static string ReadUnicode(byte[] b, int start)
		{
			int end = start;
			while (end + 1 < b.Length && (b[end] != 0 || b[end + 1] != 0))
				end += 2;
			return Encoding.Unicode.GetString(b, start, end - start);
		}
	}
}
