/*
 * Holds one license as read back by LoadCurrentLicense, built from a server reply by the HTTP
 * helpers, or written to disk by SaveKey.
 */
namespace GalvaVik.Common
{
    public class LicenseData
    {
        public string CustomerID;

        public string CustomerCode;

        /// <summary>
        /// Eight digits: four for the year, two for the month, two for the day, as ToDateTime
        /// splits them.
        /// </summary>
        public string ValidityDate;

        public bool Activated;

        /// <summary>
        /// Raw server reply kept by the HTTP helpers; SaveKey does not write it to the key file.
        /// </summary>
        public string BufferedResponse;

        public string HD;

        /// <summary>
        /// Licence count from the key's slash segment; Parse gives 1 when that segment is absent,
        /// while two of these constructors leave it at 0.
        /// </summary>
        public int Available;

        /// <summary>
        /// Not stored in the key file; Parse sets it true whenever the customer ID is not exactly
        /// six characters long.
        /// </summary>
        public bool AllowLevels;

        public LicenseData()
        {
            CustomerID = "";
            CustomerCode = "";
            ValidityDate = "20010101";
            Activated = false;
            AllowLevels = false;
            HD = "";
            BufferedResponse = "";
        }

        public LicenseData(string customerID, string customerCode, string validityDate, bool activated, int available, bool allowLevels, string hd, string bufferedResponse)
        {
            CustomerID = customerID;
            CustomerCode = customerCode;
            ValidityDate = validityDate;
            Activated = activated;
            Available = available;
            AllowLevels = allowLevels;
            HD = hd;
            BufferedResponse = bufferedResponse;
        }

        public LicenseData(string validityDate, bool activated, bool allowLevels)
        {
            CustomerID = "";
            CustomerCode = "";
            ValidityDate = validityDate;
            Activated = activated;
            AllowLevels = allowLevels;
            HD = "";
            BufferedResponse = "";
        }
    }
}
