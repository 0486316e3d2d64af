/*
 * Gives the program static access to one license provider, chosen when the class is first used.
 * The constructor reads the "licensingSection" configuration section. It picks the network
 * provider when "type" is "Network" and the standalone one otherwise, and a non-empty
 * "licensingServer" entry replaces the default server. The static members forward to that
 * provider, either directly or through the single private instance in _manager. Unlicensed use is
 * capped at 50 lines, and a license stops counting once its validity date has passed.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using GalvaVik.Common;

namespace Dravara
{
	public class SDBSytariaLicense
	{
		/// <summary>
		/// Static initializers run in textual order, so this null assignment happens before
		/// _manager is built below and its constructor sets the provider; declaring _manager above
		/// this field would leave the provider null.
		/// </summary>
		private static Sytaria.SDBSytariaLicenseProvider _licenseProvider = null;
		private bool _isNetworkLicense;
		public bool _IsNetworkLicense { get { return _isNetworkLicense; } }
		private string _licensingServer = "http://203.0.113.10";

		private SDBSytariaLicense()
		{
			System.Collections.IDictionary licenseParams = System.Configuration.ConfigurationManager.GetSection("licensingSection") as System.Collections.IDictionary;
			if(licenseParams != null)
			{
				string type = licenseParams["type"] as string;
				if(type != null && type == "Network") 
				{
					_isNetworkLicense = true;
				}
				string server = licenseParams["licensingServer"] as string;
				if(server != null && server.Length > 0)
					_licensingServer = server;
			}
			if(_isNetworkLicense)
				_licenseProvider = new Sytaria.SDBSytariaNetworkLicenseProvider();
			else
				_licenseProvider = new Sytaria.SDBSytariaStandaloneLicenseProvider();
		}

		public static int maxLines() 
		{ 
			if(isLicensed()) return int.MaxValue;
			return 50;
		}

		public static bool isLicensed()
		{
			// Both checks must pass: for example, a provider that reports licensed but whose
			// validity date ToDateTime places yesterday still yields false.
			return _licenseProvider.IsLicensed() && DateTime.Now <= LicensingHelper.ToDateTime(_licenseProvider.ValidityDate);
		}

		/// <summary>
		/// Passes an empty customer ID and code with this machine's HD value and the configured
		/// licensing server.
		/// </summary>
		public static void AcquireLicense() {
			_licenseProvider.AcquireLicense("", "", HD, LicensingServer);
		}

		public static void AcquireLicense(string customerID, string customerCode, string url) {
			_licenseProvider.AcquireLicense(customerID, customerCode, LicensingHelper.GetHD(), url);
		}

		public static void ReleaseLicense() {
			_licenseProvider.ReleaseLicense("","", HD, LicensingServer);
		}

		public static void ReleaseLicense(string customerID, string customerCode, string url) {
			_licenseProvider.ReleaseLicense(customerID, customerCode, LicensingHelper.GetHD(), url);
		}

		public static string HD { get { return LicensingHelper.GetHD(); } }

		private static SDBSytariaLicense _manager = new SDBSytariaLicense();
		public string _CustomerID { get { return _licenseProvider.CustomerID; } }
		public static string CustomerID { get { return _manager._CustomerID; } }

		public string _CustomerCode { get { return _licenseProvider.CustomerCode; } }
		public static string CustomerCode { get { return _manager._CustomerCode; } }

		public string _LicensingServer { get { return _licensingServer; } }
		public static string LicensingServer { get { return _manager._LicensingServer; } }

		public string _ValidityDate { get { return _licenseProvider.ValidityDate; } }
		public static string ValidityDate { get { return _manager._ValidityDate; } }

		public static bool IsNetworkLicense { get { return _manager._IsNetworkLicense; } }

		public bool _AllowLevels { get { return _licenseProvider.AllowLevels; } }
		public static bool AllowLevels { get { return _manager._AllowLevels; } }
	}
}
