/*
 * Manages seats in a licence file at a share or drive path. Request and release each lock the
 * file, load the licence, change Available and save it before unlocking. This keeps concurrent
 * clients consistent. Open and Close do nothing.
 */
using System;
using System.Threading;
using Sytaria.Utils;
using GalvaVik.Common;

namespace QuavoTix
{
	internal class ShareClientSession : ClientSession
	{
		private string _host;

		public ShareClientSession(string sessionID, string customerID, string customerCode, string licensingServer) :
			base(sessionID, customerID, customerCode, licensingServer)
		{
			_host = licensingServer;
		}

		public override bool Open()
		{
			return true;
		}

		public override LicenseData RequestLicense()
		{
			SDBFileLock fileLock = SDBFileLock.LockFile(_host);
			if (fileLock == null)
				return null;
			try
			{
				LicenseData license = LicensingHelper.LoadCurrentLicense(_host, _host);
				// The stored HD must equal the path with '-' replaced by '@'. With Available 3,
				// the licence is saved with 2 and returned.
				if (!license.HD.Equals(_host.Replace('-', '@')))
					return null;
				if (license.Available < 1)
					return null;

				license.Available--;
				LicensingHelper.SaveKey(license, _host);
				return license;
			}
			finally
			{
				fileLock.Unlock();
			}
		}

		public override void ReleaseLicense()
		{
			SDBFileLock fileLock = SDBFileLock.LockFile(_host);
			if (fileLock == null)
			{
				// Retries up to ten times, one second apart. If the lock never comes, the seat is
				// not given back.
				int tryCount = 0;
				while (tryCount++ < 10)
				{
					System.Threading.Thread.Sleep(1000);
					fileLock = SDBFileLock.LockFile(_host);
					if (fileLock != null)
						break;
				}
			}
			if (fileLock == null)
				return;
			try
			{
				LicenseData license = LicensingHelper.LoadCurrentLicense(_host, _host);
				license.Available = license.Available + 1;
				LicensingHelper.SaveKey(license, _host);
			}
			finally
			{
				fileLock.Unlock();
			}
		}

		public override void Close()
		{
		}
	}
}
