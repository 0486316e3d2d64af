/*
 * Base for license sources: subclasses fill these public status fields and report success through
 * IsLicensed, AcquireLicense and ReleaseLicense.
 */
using System;

namespace Sytaria
{
    public abstract class SDBSytariaLicenseProvider
    {
        public string CustomerID;
        public string CustomerCode;
        public string ValidityDate;
        public bool Activated;
        public bool AllowLevels;

        public abstract Boolean IsLicensed();

        public abstract Boolean AcquireLicense(String customerID, String customerCode, String HD, String url);

        public abstract Boolean ReleaseLicense(String customerID, String customerCode, String HD, String url);
    }
}
