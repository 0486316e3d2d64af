// Stand-in for the Windows Script Host shell object (the COM library IWshRuntimeLibrary), which
// exists only on Windows. CreateShortcut reads the .lnk file itself (Shell Link binary format: the
// LinkInfo's local or network path) and, like the COM object, hands back an object that casts to the
// caller's IWshShortcut; of it, only TargetPath is answered, the one member its callers read.
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;

namespace IWshRuntimeLibrary
{
	public class WshShell
	{
		public object CreateShortcut(string PathLink)
		{
			return new WshShortcut(PathLink).GetTransparentProxy();
		}
	}

	// IWshShortcut is declared by its caller (Sytaria/src/IWshRuntimeLibrary), so the shortcut is
	// a proxy that casts to it, as a COM object does.
	internal class WshShortcut : RealProxy, IRemotingTypeInfo
	{
		private readonly string m_targetPath;

		public WshShortcut(string fullName) : base(typeof(MarshalByRefObject))
		{
			m_targetPath = File.Exists(fullName) ? ReadTargetPath(File.ReadAllBytes(fullName)) : "";
		}

		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o)
		{
			return fromType.FullName == "IWshRuntimeLibrary.IWshShortcut";
		}

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			if (call.MethodName == "get_TargetPath")
				return new ReturnMessage(m_targetPath, null, 0, call.LogicalCallContext, call);
			return new ReturnMessage(new NotSupportedException(call.MethodName), call);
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
