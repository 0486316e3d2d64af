/*
 * Acquires and releases licenses through a QuavoTix client session and keeps the result only in
 * this object's fields, writing nothing to disk. Each call opens a session and closes it in
 * finally, even when Open or the request throws. A session that fails to open counts the same as a
 * refused license.
 */
using System;
using QuavoTix;

namespace Sytaria
{
    public class SDBSytariaNetworkLicenseProvider : SDBSytariaLicenseProvider
    {
        /// <summary>
        /// Created once per process in braced GUID format, so acquire and release calls from the
        /// same run present the same session identity.
        /// </summary>
        private static String _sessionID = Guid.NewGuid().ToString("B");

        public SDBSytariaNetworkLicenseProvider()
            : base()
        {
        }

        public override Boolean IsLicensed()
        {
            return Activated;
        }

        public override Boolean AcquireLicense(String customerID, String customerCode, String HD, String url)
        {
            ClientSession session = ClientSessionFactory.GetSession(_sessionID, customerID, customerCode, url);

            GalvaVik.Common.LicenseData license = null;

            try
            {
                // If Open returns false, license stays null and the else branch below marks the
                // provider unlicensed.
                if (session.Open())
                {
                    license = session.RequestLicense();
                }
            }
            finally
            {
                session.Close();
            }

            if (license != null)
            {
                Activated = license.Activated;
                ValidityDate = license.ValidityDate;
                AllowLevels = license.AllowLevels;
            }
            else
            {
                Activated = false;
                ValidityDate = "20010101";
                AllowLevels = false;
            }

            return (Activated);
        }

        public override Boolean ReleaseLicense(String customerID, String customerCode, String HD, String url)
        {
            ClientSession session = ClientSessionFactory.GetSession(_sessionID, customerID, customerCode, url);

            bool success = false;

            try
            {
                if (session.Open())
                {
                    session.ReleaseLicense();
                    success = true;
                }
            }
            finally
            {
                session.Close();
            }

            // Status is cleared whether or not the server was reached; only the return value tells
            // whether the release request was actually sent.
            Activated = false;
            ValidityDate = DateTime.Now.ToShortDateString();

            return (success);
        }
    }
}
