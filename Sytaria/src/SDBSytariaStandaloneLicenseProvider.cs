/*
 * Keeps license state across runs. The constructor reads the saved key, while acquire and release
 * ask the HTTP license server as "client" and overwrite the key file with the server's buffered
 * response. IsLicensed reports only the cached Activated flag, so it reflects the last load or
 * server reply without checking again.
 */
using System;
using System.IO;
using GalvaVik.Common;
using Sytaria.Misc;

namespace Sytaria
{
    /// <summary>
    /// The licence is kept in sytaria.license.lic under SDBPreferences.currentDirectory and read
    /// back when the provider is constructed.
    /// </summary>
    public class SDBSytariaStandaloneLicenseProvider : SDBSytariaLicenseProvider
    {
        public SDBSytariaStandaloneLicenseProvider()
            : base()
        {
            // load current license status
            loadCurrentLicense();
        }

        public override Boolean IsLicensed()
        {
            return Activated;
        }

        public override Boolean AcquireLicense(String customerID, String customerCode, String HD, String url)
        {
            // The credentials are stored before the request, so they stay set even when the server
            // gives no license and false is returned.
            CustomerID = customerID;
            CustomerCode = customerCode;

            LicenseData license = LicensingHelper.RequestLicenseFromHttpServer(customerID, customerCode, HD, url, "client");
            // On a null reply, both the fields and the saved file keep their previous values.
            if (license == null)
                return (false);

            ValidityDate = license.ValidityDate;
            Activated = license.Activated;
            AllowLevels = license.AllowLevels;

            // save status to disk
            LicensingHelper.SaveKey(license.BufferedResponse, Path.Combine(SDBPreferences.currentDirectory, "sytaria.license.lic"));

            return (true);
        }

        public override Boolean ReleaseLicense(String customerID, String customerCode, String HD, String url)
        {
            // Unlike acquire, this does not update the customer fields; the status comes from the
            // server's reply, which may still report Activated.
            LicenseData license = LicensingHelper.ReleaseLicenseFromHttpServer(customerID, customerCode, HD, url, "client");
            if (license == null)
                return (false);

            ValidityDate = license.ValidityDate;
            Activated = license.Activated;
            AllowLevels = license.AllowLevels;

            // save status to disk
            LicensingHelper.SaveKey(license.BufferedResponse, Path.Combine(SDBPreferences.currentDirectory, "sytaria.license.lic"));

            return (true);
        }

        // read current license from saved disk license file
        void loadCurrentLicense()
        {
            // An exception while loading or comparing leaves the fields at their defaults, false
            // and null, so a missing or unreadable file does not stop construction.
            try
            {
                LicenseData license = LicensingHelper.LoadCurrentLicense(Path.Combine(SDBPreferences.currentDirectory, "sytaria.license.lic"), null);
                if (license != null)
                {
                    // A saved license is accepted only when its HD matches the value
                    // LicensingHelper.GetHD returns on this machine; a key file taken from
                    // elsewhere falls through to the reset below.
                    if (license.HD == LicensingHelper.GetHD())
                    {
                        ValidityDate = license.ValidityDate;
                        Activated = license.Activated;
                        AllowLevels = license.AllowLevels;
                        CustomerID = license.CustomerID;
                        CustomerCode = license.CustomerCode;
                        return;
                    }
                }

                // not licensed, override saved info
                ValidityDate = "20010101"; // Jan-1-2001
                Activated = false;
                CustomerID = "";
                CustomerCode = "";
            }
            catch (Exception)
            {
            }
        }
    }
}
