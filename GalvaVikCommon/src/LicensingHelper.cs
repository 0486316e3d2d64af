/*
 * Ties a license to one machine and moves license keys between disk, a licensing web server and
 * LicenseData. GetHD builds the machine identifier, and every key must begin with it. Parse is the
 * one reader of the key text: LoadCurrentLicense runs it on a file decoded by GetKey, and the HTTP
 * helpers run it on the server reply. SaveKey writes the text back in a layout Parse accepts,
 * encoded by Encrypt so that GetKey can undo it with Decrypt.
 */
using System;
using System.IO;
using System.Management;
using System.Net;
using System.Text;
using Sytaria.Utils;

namespace GalvaVik.Common
{
    public class LicensingHelper
    {
        private LicensingHelper()
        {
        }

        /// <summary>
        /// Treats null, empty, or one character repeated (for example "0000" or a run of spaces) as
        /// no usable identifier.
        /// </summary>
        private static bool isTrivial(string value)
        {
            if (value == null || value.Length == 0) return true;
            
            char c = value[0];
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != c) return false;
            }
            return true;
        }

        /// <summary>
        /// Tries three WMI sources in order: the baseboard serial number, then the MAC address of
        /// each IP-enabled adapter, then the volume serial of the system drive. It returns the
        /// first non-trivial value. A failing query is logged and the next source is tried. If none
        /// gives a value, it falls back to the machine name and OS version joined by '@'.
        /// </summary>
        public static string GetHD()
        {
            string cpu = "select MacAddress from Win32_NetworkAdapterConfiguration where IPEnabled=TRUE";
            string hdd = "select SerialNumber from Win32_BaseBoard";
            string extra = "select * from Win32_LogicalDisk where DeviceID=\"{0}\"";

            try
            {
                string volumeSerialNumber = "";

                ManagementObjectSearcher searcher3 = new ManagementObjectSearcher(hdd);
                foreach (ManagementObject mData3 in searcher3.Get())
                {
                    volumeSerialNumber = mData3["SerialNumber"].ToString();
                    if (!isTrivial(volumeSerialNumber))
                    {
                        return volumeSerialNumber;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }

            try
            {
                string address = "";

                ManagementObjectSearcher searcher2 = new ManagementObjectSearcher(cpu);
                foreach (ManagementObject mData2 in searcher2.Get())
                {
                    address = mData2["MacAddress"].ToString();
                    if (!isTrivial(address))
                    {
                        return address;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }

            try
            {
                string volumeSerialNumber = "";

                string systemDrive = Environment.GetEnvironmentVariable("SystemRoot");
                // The system root's drive root, such as "C:\", becomes "C:" once the separator is
                // replaced by a space and trimmed; this fills the DeviceID filter.
                extra = String.Format(extra, Directory.GetDirectoryRoot(systemDrive).Replace(Path.DirectorySeparatorChar, ' ').Trim());

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(extra);
                foreach (ManagementObject mData in searcher.Get())
                {
                    volumeSerialNumber = mData["VolumeSerialNumber"].ToString();
                    if (!isTrivial(volumeSerialNumber))
                    {
                        return volumeSerialNumber;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Error(exp);
            }

            return Environment.MachineName + "@" + Environment.OSVersion;
        }

        /// <summary>
        /// Produces the layout without a slash count, with the activated flag fixed at 1; Parse
        /// then leaves Available at 1.
        /// </summary>
        public static string EncodeToString(string hd, string date, string cid, string cn)
        {
            return String.Format("{0}-{1}-1-{2}-{3}", hd, date, cid, cn);
        }

        /// <summary>
        /// Key layout: hd-date[/count]-activated-cid[-cn]. With refHD null, the key is checked
        /// against this machine's GetHD. Trace for "H-YYYYMMDD/3-1-123456-XY": the "H-" prefix is
        /// dropped and date takes the next eight characters, leaving "/3-1-123456-XY". The first
        /// '-' is at index 2, so count is "3" and the rest is "-1-123456-XY". Activated reads "1",
        /// and the rest becomes "123456-XY", so cid "123456" gives allowLevels false and cn is
        /// "XY". The out values are set first, so they hold defaults when it returns false.
        /// </summary>
        public static bool Parse(string key, string refHD, out string hd, out string date, out bool activated, out int available, out string cid, out string cn, out bool allowLevels)
        {
            date = "";
            activated = false;
            cid = "";
            cn = "";
            hd = refHD == null ? GetHD() : refHD;
            available = 1;
            allowLevels = false;

            if (!key.StartsWith(hd))
            {
                return false;
            }
            else
            {
                key = key.Substring(hd.Length + 1);

                date = key.Substring(0, 8);
                key = key.Substring(8);

                int ind = key.IndexOf('-');
                // ind is 0 when no slash count is present, because the remaining text then starts
                // with '-'; available keeps its default of 1.
                if (ind>0)
                {
                    string availstr = key.Substring(1, ind-1);
                    available = int.Parse(availstr);
                    key = key.Substring(ind);
                }

                activated = key.Substring(1, 1) == "1" ? true : false;
                key = key.Substring(3);

                ind = key.IndexOf("-");
                cid = key.Substring(0, ind);
                if (cid.Length == 6)
                {
                    allowLevels = false;
                }
                else
                {
                    allowLevels = true;
                }

                // cn stays empty when nothing follows the dash after cid.
                if (ind + 1 < key.Length)
                {
                    cn = key.Substring(ind + 1);
                }
                return true;
            }
        }

        /// <summary>
        /// Expects at least eight digits; a non-numeric part or an out-of-range month or day
        /// throws.
        /// </summary>
        public static DateTime ToDateTime(string date)
        {
            return new DateTime(Int32.Parse(date.Substring(0, 4)), Int32.Parse(date.Substring(4, 2)), Int32.Parse(date.Substring(6, 2)));
        }

        /// <summary>
        /// Writes "HD-date/count-flag-cid-code", which Parse reads back. AllowLevels is not stored;
        /// it is rebuilt on load from the length of CustomerID.
        /// </summary>
        public static bool SaveKey(LicenseData key, string file)
        {
            return SaveKey(string.Format("{0}-{1}/{2}-{3}-{4}-{5}", key.HD, key.ValidityDate, key.Available, key.Activated ? 1 : 0, key.CustomerID, key.CustomerCode), file);
        }

        /// <summary>
        /// Returns false, after logging, when the file cannot be written.
        /// </summary>
        public static bool SaveKey(string key, string file)
        {
            bool saved = false;
            TextWriter fw = null;
            try
            {
                fw = new StreamWriter(file);
                fw.Write(Encrypt(key));
                saved = true;
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString());
            }
            finally
            {
                if (fw != null) fw.Close();
            }
            return saved;
        }

        /// <summary>
        /// Exceptions from opening or reading the file reach the caller; only closing is
        /// guaranteed.
        /// </summary>
        public static string GetKey(string file)
        {
            string key = "";
            StreamReader fw = null;
            try
            {
                fw = new StreamReader(file);
                key = Decrypt(fw.ReadToEnd());
            }
            finally
            {
                if (fw != null) fw.Close();
            }
            return key;
        }

        /// <summary>
        /// Adds 0, 1, 2, 0, … to successive character codes and writes each result as lowercase hex
        /// with no padding. For example, "AB" becomes "41" plus "43", giving "4143".
        /// </summary>
        public static string Encrypt(string key)
        {
            int cross = 0;

            string ret = "";

            foreach (char ch in key)
            {
                ret += String.Format("{0:x}", ch + cross);
                cross++;
                if (cross == 3) cross = 0;
            }

            return ret;
        }

        /// <summary>
        /// Reads two hex digits per character and subtracts the same 0, 1, 2 cycle. This matches
        /// Encrypt only for shifted codes from 0x10 to 0xFF. On malformed input it stops and
        /// returns the characters decoded so far.
        /// </summary>
        public static string Decrypt(string key)
        {
            int cross = 0;

            string ret = "";

            try
            {
                while (key.Length > 0)
                {
                    string ch = key.Substring(0, 2);
                    ret += (char)(System.Convert.ToInt32(ch, 16) - cross);
                    cross++;
                    if (cross == 3) cross = 0;
                    key = key.Substring(2);
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Strips a trailing '/', appends "/activate.php?" and the query, and parses the reply
        /// against this machine's GetHD, not against the HD argument. It returns null if the
        /// request cannot be built, the call or parse throws, or the reply does not start with the
        /// local identifier. Customer ID and code come from the arguments, and the reply is kept as
        /// BufferedResponse.
        /// </summary>
        public static LicenseData RequestLicenseFromHttpServer(string customerID, string customerCode, string HD, string url, string from)
        {
            LicenseData data = null;            

            if (url.Length>0 && url[url.Length - 1] == '/') url=url.Substring(0, url.Length - 1);
            url = url + "/activate.php?" + GetRequest(customerID, customerCode, HD, from);

            HttpWebRequest request;
            try
            {
                request = HttpWebRequest.Create(url) as HttpWebRequest;
            }
            catch (Exception)
            {
                return null;
            }

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string responseStr = sr.ReadToEnd();
                response.Close();
                sr.Close();

                bool activated;
                int available;
                bool allowLevels;

                string hd, date, cid, cn;
                
                if (Parse(responseStr, null, out hd, out date, out activated, out available, out cid, out cn, out allowLevels))
                {
                    data = new LicenseData(customerID, customerCode, date, activated, available, allowLevels, HD, responseStr);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Same flow and null cases as RequestLicenseFromHttpServer, but it calls
        /// "/deactivate.php".
        /// </summary>
        public static LicenseData ReleaseLicenseFromHttpServer(string customerID, string customerCode, string HD, string url, string from)
        {
            LicenseData data = null;            

            if (url.Length>0 && url[url.Length - 1] == '/') url=url.Substring(0, url.Length - 1);
            url = url + "/deactivate.php?" + GetRequest(customerID, customerCode, HD, from);

            HttpWebRequest request;
            try
            {
                request = HttpWebRequest.Create(url) as HttpWebRequest;
            }
            catch (Exception)
            {
                return null;
            }

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                string responseStr = sr.ReadToEnd();
                response.Close();
                sr.Close();

                bool activated;
                int available;
                bool allowLevels;

                string hd, date, cid, cn;
                
                if (Parse(responseStr, null, out hd, out date, out activated, out available, out cid, out cn, out allowLevels))
                {
                    data = new LicenseData(customerID, customerCode, date, activated, available, allowLevels, HD, responseStr);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Joins the values into the query string exactly as given, with no escaping.
        /// </summary>
        private static string GetRequest(string customerID, string customerCode, string HD, string from)
        {
            return "cid=" + customerID + "&cn=" + customerCode + "&hd=" + HD + "&from="+from;
        }

        /// <summary>
        /// Returns null when the decoded file does not start with the expected identifier (refHD,
        /// or GetHD when refHD is null). A missing or unreadable file throws from GetKey.
        /// </summary>
        public static LicenseData LoadCurrentLicense(string file, string refHD)
        {
            bool isActivated = false;
            bool allowLevels = false;
            LicenseData data = null;

            string hd;
            string date;

            string cid;
            string cn;

            int available;
            string readKey = GetKey(file);

            if (Parse(readKey, refHD, out hd, out date, out isActivated, out available, out cid, out cn, out allowLevels))
            {
                data = new LicenseData();
                data.ValidityDate = date;
                data.Activated = isActivated;
                data.CustomerID = cid;
                data.CustomerCode = cn;
                data.AllowLevels = allowLevels;
                data.HD = hd;
                data.Available = available;
            }

            return data;
        }
    }
}
