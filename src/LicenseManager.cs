/*
 * Looks for a license key in the current-user and local-machine registry and then in a license.txt
 * beside the executable, validates it with the QlmLicense class and maps the library's status bits
 * to a LicenseStatus. A JSON file in the settings folder holds salted hashes of keys, written and
 * matched through LicenseCrypto; a key found there counts as Registered without validation.
 * pendingLicenseKey is shared state written by RegisterLicenseKey and LoadLicenseStatus and read
 * by GetPendingLicenseKey. CheckLicense is the single validation path and, when asked, also writes
 * days left, expiry and edition into AppInfo.
 */
using Newtonsoft.Json;
using QlmLicenseLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

internal static class LicenseManager
{
	/// <summary>
	/// Last key registered or loaded; starts empty and becomes "DEREGISTERED" when no key is found
	/// but local hash entries exist.
	/// </summary>
	private static string pendingLicenseKey;

	/// <summary>
	/// Non-Wow6432Node path for the OS edition, fixed when the class is first used; registry writes
	/// go here.
	/// </summary>
	private static string registryKeyPath;

	/// <summary>
	/// JSON array of one-entry objects, each mapping a generated GUID to a license hash.
	/// </summary>
	private static readonly string localLicensesPath;

	private const string LicenseValueName = "LicenseKey";

	internal static string GetPendingLicenseKey()
	{
		return LicenseManager.pendingLicenseKey;
	}

	static LicenseManager()
	{
		LicenseManager.pendingLicenseKey = "";
		LicenseManager.registryKeyPath = LicenseManager.GetRegistryKeyPath(false);
		LicenseManager.localLicensesPath = Path.Combine(SettingsFolders.SettingsDirectoryPath(), "profile.settings.json");
	}

	/// <summary>
	/// Builds the per-edition, per-major-version key path under Software or its Wow6432Node view;
	/// the edition comes from the operating system, not from the license.
	/// </summary>
	private static string GetRegistryKeyPath(bool wow6432Node)
	{
		string text = wow6432Node ? "Software\\Wow6432Node" : "Software";
		AppInfo.StateChange edition;
		if (!LicenseManager.OsEdition.IsServerEdition())
		{
			edition = AppInfo.StateChange.Desktop;
		}
		else
		{
			edition = AppInfo.StateChange.Server;
		}
		string text2 = string.Empty;
		switch (edition)
		{
		case AppInfo.StateChange.Desktop:
			text2 = text + "\\Exampleware\\PDF Reducer Pro Desktop " + AppVersion.GetMajorVersion();
			break;
		case AppInfo.StateChange.Server:
			text2 = text + "\\Exampleware\\PDF Reducer Pro Server " + AppVersion.GetMajorVersion();
			break;
		}
		bool flag = text2 == "";
		if (flag)
		{
			throw new Exception("Can't determine edition.");
		}
		return text2;
	}

	/// <summary>
	/// Probes current user, current user Wow6432Node, local machine, then local machine
	/// Wow6432Node; the first key that opens supplies the LicenseKey value untrimmed. Only when
	/// none opens is license.txt read and trimmed, and an empty string means no key anywhere.
	/// </summary>
	public static string ReadStoredLicenseKey()
	{
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LicenseManager.GetRegistryKeyPath(false));
		}
		catch
		{
		}
		bool flag = registryKey == null;
		if (flag)
		{
			try
			{
				registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LicenseManager.GetRegistryKeyPath(true));
			}
			catch
			{
			}
		}
		bool flag2 = registryKey == null;
		if (flag2)
		{
			try
			{
				registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LicenseManager.GetRegistryKeyPath(false));
			}
			catch
			{
			}
		}
		bool flag3 = registryKey == null;
		if (flag3)
		{
			try
			{
				registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LicenseManager.GetRegistryKeyPath(true));
			}
			catch
			{
			}
		}
		bool flag4 = registryKey != null;
		string result;
		if (flag4)
		{
			result = registryKey.GetValue(LicenseManager.LicenseValueName).ToString();
		}
		else
		{
			string text = AppDomain.CurrentDomain.BaseDirectory + "license.txt";
			if (File.Exists(text))
			{
				result = File.ReadAllText(text).Trim();
			}
			else
			{
				result = "";
			}
		}
		return result;
	}

	/// <summary>
	/// If the build's edition already matches the OS edition, evaluation mode is switched off;
	/// otherwise it is switched on only when the stored key validates, and false is returned when
	/// it does not.
	/// </summary>
	public static bool UpdateProEvaluation()
	{
		bool flag = AppInfo.Edition == (LicenseManager.OsEdition.IsServerEdition() ? AppInfo.StateChange.Server : AppInfo.StateChange.Desktop);
		bool result;
		if (flag)
		{
			AppContext.Configuration.ProEvaluation = false;
			result = true;
		}
		else
		{
			bool flag2 = LicenseManager.HasValidStoredLicense();
			if (flag2)
			{
				AppContext.Configuration.ProEvaluation = true;
				result = true;
			}
			else
			{
				result = flag2;
			}
		}
		return result;
	}

	public static bool HasValidStoredLicense()
	{
		return LicenseManager.IsValidLicenseKey(LicenseManager.ReadStoredLicenseKey());
	}

	/// <summary>
	/// Runs CheckLicense without messages or AppInfo updates; activated is set only in its
	/// temporary-license branch, so only a key reaching that branch without an evaluation lock
	/// passes.
	/// </summary>
	public static bool IsValidLicenseKey(string licenseKey)
	{
		LicenseManager.LicenseResult licenseResult = LicenseManager.CheckLicense(licenseKey, false, false);
		bool flag = licenseResult == null;
		return !flag && licenseResult.GetValid() && licenseResult.GetActivated();
	}

	public static int RegisterLicenseKey(string licenseKey)
	{
		// The key is kept in memory before any write, so GetPendingLicenseKey returns it even if
		// both registry writes fail.
		LicenseManager.pendingLicenseKey = licenseKey;
		int result = 0;
		try
		{
			// Deleting and recreating the subkey replaces the stored value wholesale; a missing
			// subkey is not an error because throwOnMissingSubKey is false.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKey(LicenseManager.registryKeyPath, false);
			Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(LicenseManager.registryKeyPath);
			registryKey.SetValue(LicenseManager.LicenseValueName, licenseKey, Microsoft.Win32.RegistryValueKind.String);
			registryKey.Close();
		}
		catch
		{
			result = 1;
		}
		try
		{
			Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(LicenseManager.registryKeyPath, false);
			Microsoft.Win32.RegistryKey registryKey2 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(LicenseManager.registryKeyPath);
			registryKey2.SetValue(LicenseManager.LicenseValueName, licenseKey, Microsoft.Win32.RegistryValueKind.String);
			registryKey2.Close();
			// A successful machine-wide write clears an earlier current-user failure, so 1 comes
			// back only when both writes fail; a current-user failure followed by a local-machine
			// success returns 0.
			result = 0;
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Fills pendingLicenseKey from the current user key, then the local machine key, then
	/// license.txt, each tried only while the key is still blank; read errors are ignored at every
	/// step.
	/// </summary>
	public static LicenseManager.LicenseStatus LoadLicenseStatus()
	{
		LicenseManager.LicenseStatus result = LicenseManager.LicenseStatus.Unlicensed;
		try
		{
			Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(LicenseManager.registryKeyPath);
			LicenseManager.pendingLicenseKey = registryKey.GetValue(LicenseManager.LicenseValueName).ToString().Trim();
			registryKey.Close();
		}
		catch
		{
		}
		bool flag = string.IsNullOrWhiteSpace(LicenseManager.pendingLicenseKey);
		if (flag)
		{
			try
			{
				Microsoft.Win32.RegistryKey registryKey2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(LicenseManager.registryKeyPath);
				LicenseManager.pendingLicenseKey = registryKey2.GetValue(LicenseManager.LicenseValueName).ToString().Trim();
				registryKey2.Close();
			}
			catch
			{
			}
		}
		bool flag2 = string.IsNullOrWhiteSpace(LicenseManager.pendingLicenseKey);
		if (flag2)
		{
			string path = AppDomain.CurrentDomain.BaseDirectory + "license.txt";
			try
			{
				bool flag3 = File.Exists(path);
				if (flag3)
				{
					LicenseManager.pendingLicenseKey = Convert.ToString(File.ReadAllText(path).Trim());
				}
			}
			catch (Exception)
			{
			}
		}
		bool flag4 = !string.IsNullOrWhiteSpace(LicenseManager.pendingLicenseKey);
		if (flag4)
		{
			// A key whose salted hash is in the local JSON file is reported as Registered without
			// asking the licensing library; otherwise CheckLicense runs with messages and AppInfo
			// updates.
			bool flag5 = LicenseManager.IsLocallyRegistered(LicenseManager.pendingLicenseKey);
			if (flag5)
			{
				result = LicenseManager.LicenseStatus.Registered;
			}
			else
			{
				result = LicenseManager.CheckLicense(LicenseManager.pendingLicenseKey, true, true).GetStatus();
			}
		}
		else
		{
			// With no key found, any entry in the local JSON file still yields Registered; the
			// file is loaded twice, once for the null check and once for Count.
			bool flag6 = ((LicenseManager.LoadLocalLicenses() != null) ? LicenseManager.LoadLocalLicenses().Count : 0) > 0;
			if (flag6)
			{
				LicenseManager.pendingLicenseKey = "DEREGISTERED";
				result = LicenseManager.LicenseStatus.Registered;
			}
		}
		// Of the enum values this leaves only Unlicensed, which opens the evaluation request
		// dialog, while Registered opens the registration dialog. Both are modal, and the returned
		// status is then read from AppInfo.CurrentLicenseStatus instead of the local result.
		bool flag7 = result != LicenseManager.LicenseStatus.TemporaryLicense && result != LicenseManager.LicenseStatus.PermanentLicense && result != LicenseManager.LicenseStatus.Invalid && result != LicenseManager.LicenseStatus.Evaluation && result != LicenseManager.LicenseStatus.Registered && result != LicenseManager.LicenseStatus.Expired;
		if (flag7)
		{
			using (pdfReducer.frmEvalRequest frmEvalRequest = new pdfReducer.frmEvalRequest())
			{
				frmEvalRequest.ShowDialog();
			}
			result = AppInfo.CurrentLicenseStatus;
		}
		else
		{
			bool flag8 = result == LicenseManager.LicenseStatus.Registered;
			if (flag8)
			{
				using (pdfReducer.frmRegister frmRegister = new pdfReducer.frmRegister())
				{
					frmRegister.ShowDialog();
				}
				result = AppInfo.CurrentLicenseStatus;
			}
		}
		return result;
	}

	public static LicenseManager.LicenseResult ValidateLicenseFull(string licenseKey)
	{
		// Both public validators trim the key and request error messages; only this one also
		// writes days left, expiry and edition into AppInfo.
		return LicenseManager.CheckLicense(licenseKey.Trim(), true, true);
	}

	public static LicenseManager.LicenseResult ValidateLicenseBasic(string licenseKey)
	{
		return LicenseManager.CheckLicense(licenseKey.Trim(), true, false);
	}

	/// <summary>
	/// Creates the settings folder if needed, adds the key's hash under a new GUID unless an equal
	/// hash is already listed, and rewrites the whole file. Any failure is rethrown as a generic
	/// exception with a fixed message, so callers see either true or an exception.
	/// </summary>
	internal static bool AddLocalLicense(string licenseKey)
	{
		try
		{
			SettingsFolders.EnsureSettingsFolders();
			bool flag = false;
			List<Dictionary<string, string>> list;
			bool flag2 = File.Exists(LicenseManager.localLicensesPath);
			if (flag2)
			{
				list = LicenseManager.LoadLocalLicenses();
				flag = LicenseManager.ContainsLicense(licenseKey, list);
			}
			else
			{
				list = new List<Dictionary<string, string>>();
			}
			bool flag3 = !flag;
			if (flag3)
			{
				list.Add(new Dictionary<string, string>
				{
					{
						Guid.NewGuid().ToString(),
						LicenseCrypto.HashLicense(licenseKey)
					}
				});
				JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
				File.WriteAllText(LicenseManager.localLicensesPath, javaScriptSerializer.Serialize(list));
			}
		}
		catch
		{
			throw new Exception("Failed to deregister license locally.");
		}
		return true;
	}

	internal static bool RemoveLocalLicense(string licenseKey)
	{
		bool result;
		try
		{
			List<Dictionary<string, string>> list = LicenseManager.LoadLocalLicenses();
			bool flag = list == null;
			if (flag)
			{
				// A missing file counts as success.
				result = true;
			}
			else
			{
				Dictionary<string, string> dictionary = null;
				// The break leaves only the inner loop, so when several entries match, the last
				// match is the single entry removed before the list is rewritten.
				foreach (Dictionary<string, string> entry in list)
				{
					foreach (string storedHash in entry.Values)
					{
						bool flag2 = LicenseCrypto.MatchesLicense(storedHash, licenseKey);
						if (flag2)
						{
							dictionary = entry;
							break;
						}
					}
				}
				bool flag3 = dictionary != null;
				if (flag3)
				{
					list.Remove(dictionary);
					JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
					File.WriteAllText(LicenseManager.localLicensesPath, javaScriptSerializer.Serialize(list));
				}
				result = true;
			}
		}
		catch (Exception)
		{
			// The caught exception is not passed on as an inner exception.
			throw new Exception("Failed to deregister license locally.");
		}
		return result;
	}

	/// <summary>
	/// A missing file gives false; a read or JSON error is caught and also gives false.
	/// </summary>
	internal static bool IsLocallyRegistered(string licenseKey)
	{
		bool result;
		try
		{
			List<Dictionary<string, string>> list = LicenseManager.LoadLocalLicenses();
			result = LicenseManager.ContainsLicense(licenseKey, list);
		}
		catch
		{
			result = false;
		}
		return result;
	}

	private static bool ContainsLicense(string licenseKey, List<Dictionary<string, string>> licenses)
	{
		bool flag = licenses == null;
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			foreach (Dictionary<string, string> dictionary in licenses)
			{
				// Every value in every entry is compared, and each comparison rehashes the key, so
				// cost grows with the number of stored hashes.
				foreach (string storedHash in dictionary.Values)
				{
					bool flag2 = LicenseCrypto.MatchesLicense(storedHash, licenseKey);
					if (flag2)
					{
						return true;
					}
				}
			}
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Returns null only when the file is absent; read here with Json.NET while the writers use
	/// JavaScriptSerializer, both over a plain JSON array of string maps.
	/// </summary>
	private static List<Dictionary<string, string>> LoadLocalLicenses()
	{
		bool flag = !File.Exists(LicenseManager.localLicensesPath);
		List<Dictionary<string, string>> result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(File.ReadAllText(LicenseManager.localLicensesPath));
		}
		return result;
	}

	/// <summary>
	/// An empty key is Unlicensed; a key neither computer-name bound nor activation type is Invalid
	/// with a localized message; otherwise the library's integer status chooses Invalid,
	/// Evaluation, TemporaryLicense or PermanentLicense, and a key matching none keeps the default
	/// Unlicensed with valid false.
	/// </summary>
	private static LicenseManager.LicenseResult CheckLicense(string licenseKey, bool withErrorMessage = false, bool updateAppInfo = false)
	{
		LicenseManager.LicenseResult licenseResult = new LicenseManager.LicenseResult();
		licenseResult.SetLicenseKey(licenseKey);
		LicenseManager.LicenseResult result;
		using (QlmLicense qlmLicense = new QlmLicense())
		{
			qlmLicense.DefineProduct(25, "pdfReducer", 4, 0, "", "<QLM_PRODUCT_GUID>");
			qlmLicense.PublicKey = "<QLM_PUBLIC_KEY>";
			bool flag = string.IsNullOrEmpty(licenseKey);
			if (flag)
			{
				licenseResult.SetStatus(LicenseManager.LicenseStatus.Unlicensed);
				result = licenseResult;
			}
			else
			{
				// The key is validated against this machine's name; the license type read
				// afterwards sets computer binding and the trial flag.
				licenseResult.SetValidationResult(qlmLicense.ValidateLicenseEx(licenseKey, Environment.MachineName));
				bool flag2 = qlmLicense.LicenseType == ELicenseType.ltComputerName;
				licenseResult.SetComputerBound(flag2);
				bool flag3 = qlmLicense.LicenseType == ELicenseType.ltActivation;
				licenseResult.SetTrial(flag3);
				bool flag4 = licenseResult.GetComputerBound();
				if (flag4)
				{
					licenseResult.SetComputerId(qlmLicense.GetComputerID(default(ELicenseBinding)));
				}
				else
				{
					bool flag5 = qlmLicense.LicenseType != ELicenseType.ltActivation;
					if (flag5)
					{
						licenseResult.SetStatus(LicenseManager.LicenseStatus.Invalid);
						licenseResult.SetErrorMessage(AppContext.Localizer.GetString("message_licenseKeyNotComputerBound", AppContext.Configuration.LanguageForLocalization));
						return licenseResult;
					}
				}
				int status = (int)qlmLicense.GetStatus();
				bool flag6 = withErrorMessage;
				if (flag6)
				{
					licenseResult.SetErrorMessage(qlmLicense.GetErrorMessage(licenseKey, status));
					bool flag7 = !string.IsNullOrEmpty(licenseResult.GetErrorMessage());
					if (flag7)
					{
						licenseResult.SetErrorMessage(licenseResult.GetErrorMessage().Replace("Your license key has expired on", "Your license key expired on"));
					}
				}
				// Any of status bits 8, 16, 32, 128 or 256, as judged by HasStatusFlag, sends the
				// key to Invalid.
				bool flag8 = !LicenseManager.HasStatusFlag(status, 8) && !LicenseManager.HasStatusFlag(status, 16) && !LicenseManager.HasStatusFlag(status, 32) && !LicenseManager.HasStatusFlag(status, 256) && !LicenseManager.HasStatusFlag(status, 128);
				if (flag8)
				{
					bool flag9 = LicenseManager.HasStatusFlag(status, 4);
					if (flag9)
					{
						licenseResult.SetActivated(true);
						licenseResult.SetTemporary(true);
						licenseResult.SetDaysLeft(qlmLicense.DaysLeft);
						licenseResult.SetExpiryDate(qlmLicense.ExpiryDate);
						// Bit 64 gives Evaluation with valid false, returned before feature flags
						// or AppInfo are touched.
						bool flag10 = LicenseManager.HasStatusFlag(status, 64);
						if (flag10)
						{
							licenseResult.SetValid(false);
							licenseResult.SetEvaluationLock(new bool?(true));
							licenseResult.SetStatus(LicenseManager.LicenseStatus.Evaluation);
							return licenseResult;
						}
						// A past expiry date is replaced by the end of the day DaysLeft days from
						// today; with DaysLeft 3 it becomes 23:59:59 three days after today.
						bool flag11 = licenseResult.GetExpiryDate() < DateTime.Now;
						if (flag11)
						{
							licenseResult.SetExpiryDate(DateTime.Today.AddDays(licenseResult.GetDaysLeft()).AddHours(23.0).AddMinutes(59.0).AddSeconds(59.0));
						}
						bool flag12 = updateAppInfo;
						if (flag12)
						{
							AppInfo.DaysLeft = licenseResult.GetDaysLeft();
							AppInfo.ExpiryDate = licenseResult.GetExpiryDate();
						}
						licenseResult.SetValid(true);
						// GetMessages returns the result's own StringBuilder, so this appends to
						// the result in place.
						licenseResult.GetMessages().Append("Temporary License");
						licenseResult.SetStatus(LicenseManager.LicenseStatus.TemporaryLicense);
					}
					else
					{
						// Without bit 4, bit 2 gives PermanentLicense; with neither, status stays
						// Unlicensed and valid stays false.
						bool flag13 = LicenseManager.HasStatusFlag(status, 2);
						if (flag13)
						{
							licenseResult.SetValid(true);
							licenseResult.SetNotPermanent(false);
							licenseResult.GetMessages().Append("Permanent License");
							licenseResult.SetStatus(LicenseManager.LicenseStatus.PermanentLicense);
						}
					}
					licenseResult.SetFeatureFlags(qlmLicense.GetFeatures(1));
					licenseResult.SetHasFeature(qlmLicense.IsFeatureEnabledEx(2, 1));
					bool flag14 = updateAppInfo;
					if (flag14)
					{
						// The edition changes only when one of the two features is enabled, server
						// taking precedence; otherwise AppInfo keeps its edition.
						bool flag15 = qlmLicense.IsFeatureEnabledEx(0, 1);
						if (flag15)
						{
							AppInfo.SetEdition(AppInfo.StateChange.Server);
						}
						else
						{
							bool flag16 = qlmLicense.IsFeatureEnabledEx(0, 2);
							if (flag16)
							{
								AppInfo.SetEdition(AppInfo.StateChange.Desktop);
							}
						}
					}
					result = licenseResult;
				}
				else
				{
					licenseResult.SetValid(false);
					licenseResult.SetStatus(LicenseManager.LicenseStatus.Invalid);
					result = licenseResult;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True when every bit of flag is set in status, or when status has no bits outside flag:
	/// status 6 with flag 4 gives true, status 6 with flag 8 gives false, and status 0 gives true
	/// for any flag.
	/// </summary>
	private static bool HasStatusFlag(int status, int flag)
	{
		return (status & flag) == status || (status & flag) == flag;
	}

	internal static class OsEdition
	{
		/// <summary>
		/// Value passed to the shell's IsOS to ask whether the system is any server edition.
		/// </summary>
		private const int OsAnyServer = 29;

		/// <summary>
		/// Imported by ordinal 437 rather than by name.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("shlwapi.dll", EntryPoint = "#437", SetLastError = true)]
		private static extern bool IsOS(int osFeature);

		public static bool IsServerEdition()
		{
			return LicenseManager.OsEdition.IsOS(LicenseManager.OsEdition.OsAnyServer);
		}
	}

	/// <summary>
	/// Mutable record filled by CheckLicense and read by callers through its getters.
	/// </summary>
	internal class LicenseResult
	{
		public string GetLicenseKey()
		{
			return this.licenseKey;
		}

		internal void SetLicenseKey(string value)
		{
			this.licenseKey = value;
		}

		public bool GetComputerBound()
		{
			return this.computerBound;
		}

		internal void SetComputerBound(bool value)
		{
			this.computerBound = value;
		}

		public string GetComputerId()
		{
			return this.computerId;
		}

		internal void SetComputerId(string value)
		{
			this.computerId = value;
		}

		public int GetFeatureFlags()
		{
			return this.featureFlags;
		}

		internal void SetFeatureFlags(int value)
		{
			this.featureFlags = value;
		}

		public bool GetValid()
		{
			return this.valid;
		}

		internal void SetValid(bool value)
		{
			this.valid = value;
		}

		public bool GetActivated()
		{
			return this.activated;
		}

		internal void SetActivated(bool value)
		{
			this.activated = value;
		}

		public bool GetNotPermanent()
		{
			return this.notPermanent;
		}

		internal void SetNotPermanent(bool value)
		{
			this.notPermanent = value;
		}

		public bool GetHasFeature()
		{
			return this.hasFeature;
		}

		public void SetHasFeature(bool value)
		{
			this.hasFeature = value;
		}

		public bool GetTrial()
		{
			return this.trial;
		}

		public void SetTrial(bool value)
		{
			this.trial = value;
		}

		public System.Text.StringBuilder GetMessages()
		{
			return this.messages;
		}

		internal void SetMessages(System.Text.StringBuilder value)
		{
			this.messages = value;
		}

		public string GetValidationResult()
		{
			return this.validationResult;
		}

		internal void SetValidationResult(string value)
		{
			this.validationResult = value;
		}

		public string GetErrorMessage()
		{
			return this.errorMessage;
		}

		internal void SetErrorMessage(string value)
		{
			this.errorMessage = value;
		}

		public bool GetTemporary()
		{
			return this.temporary;
		}

		internal void SetTemporary(bool value)
		{
			this.temporary = value;
		}

		public DateTime GetExpiryDate()
		{
			return this.expiryDate;
		}

		internal void SetExpiryDate(DateTime value)
		{
			this.expiryDate = value;
		}

		public int GetDaysLeft()
		{
			return this.daysLeft;
		}

		internal void SetDaysLeft(int value)
		{
			this.daysLeft = value;
		}

		public bool? GetEvaluationLock()
		{
			return this.evaluationLock;
		}

		internal void SetEvaluationLock(bool? value)
		{
			this.evaluationLock = value;
		}

		public bool GetDeregistered()
		{
			return this.deregistered;
		}

		public void SetDeregistered(bool value)
		{
			this.deregistered = value;
		}

		public LicenseManager.LicenseStatus GetStatus()
		{
			return this.status;
		}

		public void SetStatus(LicenseManager.LicenseStatus value)
		{
			this.status = value;
		}

		private string licenseKey;

		private bool computerBound;

		private string computerId;

		private bool valid;

		private bool activated;

		/// <summary>
		/// Defaults kept when CheckLicense returns before setting them: feature flags 1, not
		/// permanent and, below, Unlicensed status.
		/// </summary>
		private int featureFlags = 1;

		private bool notPermanent = true;

		private bool hasFeature;

		private bool trial;

		private System.Text.StringBuilder messages = new System.Text.StringBuilder();

		private string validationResult;

		private string errorMessage;

		private bool temporary;

		private DateTime expiryDate;

		private int daysLeft;

		/// <summary>
		/// Null means no lock was decided; only the bit-64 branch sets it, to true.
		/// </summary>
		private bool? evaluationLock = null;

		private bool deregistered;

		private LicenseManager.LicenseStatus status = LicenseManager.LicenseStatus.Unlicensed;
	}

	/// <summary>
	/// Invalid is -4 and the rest count up from it: Registered -3, Evaluation -2, Expired -1,
	/// Unlicensed 0, TemporaryLicense 1, PermanentLicense 2.
	/// </summary>
	public enum LicenseStatus
	{
		Invalid = -4,
		Registered,
		Evaluation,
		Expired,
		Unlicensed,
		TemporaryLicense,
		PermanentLicense
	}
}
