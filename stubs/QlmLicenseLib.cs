// Stand-in for the licence-key library QlmLicenseLib, which is not served. It holds only the
// members that LicenseManager.CheckLicense calls. The licence check stays in force: this
// stand-in validates no key. Every key comes back as no licence type that it knows, with an
// invalid status and an error text.
using System;

namespace QlmLicenseLib
{
	public enum ELicenseType
	{
		ltUnrecognized,
		ltComputerName,
		ltActivation
	}

	public enum ELicenseBinding
	{
		ComputerName
	}

	[Flags]
	public enum ELicenseStatus
	{
		KeyInvalid = 8
	}

	public class QlmLicense : IDisposable
	{
		private string productName;

		public string PublicKey { get; set; }

		public ELicenseType LicenseType { get; private set; }

		public int DaysLeft { get; private set; }

		public DateTime ExpiryDate { get; private set; }

		public void DefineProduct(int productId, string productName, int majorVersion, int minorVersion, string encryptionKey, string productGuid)
		{
			this.productName = productName;
		}

		public string ValidateLicenseEx(string licenseKey, string computerId)
		{
			this.LicenseType = ELicenseType.ltUnrecognized;
			return this.GetErrorMessage(licenseKey, (int)this.GetStatus());
		}

		public string GetComputerID(ELicenseBinding binding)
		{
			return Environment.MachineName;
		}

		public ELicenseStatus GetStatus()
		{
			return ELicenseStatus.KeyInvalid;
		}

		public string GetErrorMessage(string licenseKey, int status)
		{
			return "The license key is not valid for " + this.productName + ".";
		}

		public int GetFeatures(int featureSet)
		{
			return 0;
		}

		public bool IsFeatureEnabledEx(int featureSet, int feature)
		{
			return false;
		}

		public void Dispose()
		{
		}
	}
}
