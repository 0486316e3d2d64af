/*
 * Chooses how licences are obtained from the licensing server string. The factory returns either a
 * file-share session or a TCP service session. Callers then drive either one through Open,
 * RequestLicense, ReleaseLicense and Close.
 */
using System;
using GalvaVik.Common;

namespace QuavoTix
{
	public abstract class ClientSession
	{
		protected string _sessionID;
		protected string _customerID;
		protected string _customerCode;

		public ClientSession(string sessionID, string customerID, string customerCode, string licensingServer)
		{
			_sessionID = sessionID;
			_customerID = customerID;
			_customerCode = customerCode;
		}

		public string SessionID { get { return _sessionID; } }
		public abstract bool Open();
		public abstract LicenseData RequestLicense();
		public abstract void ReleaseLicense();
		public abstract void Close();
	}

	public static class ClientSessionFactory
	{
		/// <summary>
		/// Returns null for a null or empty server. "\\srv\lic" goes to the share session, and so
		/// does "C:\lic", because splitting on ':' gives ["C", "\lic"] with a one-character first
		/// part. "licsrv:8080" has a longer first part, so it gets a service session.
		/// </summary>
		public static ClientSession GetSession(string sessionID, string customerID, string customerCode, string licensingServer)
		{
			if (String.IsNullOrEmpty(licensingServer))
				return null;

			if (licensingServer.StartsWith(@"\\"))
				return new ShareClientSession(sessionID, customerID, customerCode, licensingServer);

			string[] splits = licensingServer.Split(':');
			if (splits.Length == 2 && splits[0].Length == 1)
				return new ShareClientSession(sessionID, customerID, customerCode, licensingServer);

			return new ServiceClientSession(sessionID, customerID, customerCode, licensingServer);
		}
	}
}
