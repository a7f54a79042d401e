/*
 * Checks where the licence is kept and how it is read back. Released keys go to a local list as
 * hashes, and adding a key twice still leaves one entry. A registered key is read from the
 * registry before license.txt, even after the current user's entry is gone. A start with only a
 * released key opens the registration dialog. A saved MAC address is kept only while the machine
 * still has it. Licence-service error codes map to localized messages, captions and icons, and
 * unknown codes map to none.
 */
using Microsoft.Win32;
using pdfReducer.LicenseApi;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Xunit;

namespace pdfReducer.Tests
{
	/// <summary>
	/// Where the licence is kept: the local list of released keys, the registry, license.txt and the
	/// saved MAC address; and the service's error codes.
	/// </summary>
	public class LicenceStoreTests
	{
		/// <summary>
		/// The registry path is built from the edition subtitle: the Desktop edition and major
		/// version 4.
		/// </summary>
		private const string RegistryPath = "Software\\Exampleware\\PDF Reducer Pro Desktop 4";

		[Fact]
		public void ReleasedKeysAreListedAsSaltedHashes()
		{
			using (new LicenceFiles())
			{
				// Removing a key that was never listed still reports true.
				Assert.True(LicenseManager.RemoveLocalLicense("KEY-A"));
				Assert.False(LicenseManager.IsLocallyRegistered("KEY-A"));
				Assert.True(LicenseManager.AddLocalLicense("KEY-A"));
				// A second add of the same key reports true but adds no entry, so three adds leave
				// two entries.
				Assert.True(LicenseManager.AddLocalLicense("KEY-A"));
				Assert.True(LicenseManager.AddLocalLicense("KEY-B"));
				string list = File.ReadAllText(LicenceFiles.LocalList);
				Assert.DoesNotContain("KEY-A", list);
				// HashLicense must give the same result for the same key, or the list could not
				// contain it.
				Assert.Contains(LicenseCrypto.HashLicense("KEY-A"), list);
				Assert.Equal(2, list.Split(':').Length - 1);
				Assert.True(LicenseManager.IsLocallyRegistered("KEY-A"));
				Assert.False(LicenseManager.IsLocallyRegistered("KEY-C"));
				Assert.True(LicenseManager.RemoveLocalLicense("KEY-A"));
				Assert.False(LicenseManager.IsLocallyRegistered("KEY-A"));
				Assert.True(LicenseManager.IsLocallyRegistered("KEY-B"));
			}
			// The hash is 32 bytes, written as 64 uppercase hexadecimal digits.
			Assert.Matches("^[0-9A-F]{64}$", LicenseCrypto.HashLicense("KEY-A"));
		}

		[Fact]
		public void RegisteredKeyIsReadBackFromTheRegistryBeforeLicenseTxt()
		{
			using (new LicenceFiles("TXT-KEY"))
			{
				// With no registry entry, the key comes from license.txt.
				Assert.Equal("TXT-KEY", LicenseManager.ReadStoredLicenseKey());
				try
				{
					// A return of 0 is success, and registering also makes the key pending.
					Assert.Equal(0, LicenseManager.RegisterLicenseKey("REG-KEY"));
					Assert.Equal("REG-KEY", LicenseManager.GetPendingLicenseKey());
					Assert.Equal("REG-KEY", LicenseManager.ReadStoredLicenseKey());
					// The key is still found after this deletion, so it was also stored under the
					// local machine path that the finally block clears.
					Registry.CurrentUser.DeleteSubKeyTree(RegistryPath);
					Assert.Equal("REG-KEY", LicenseManager.ReadStoredLicenseKey());
				}
				finally
				{
					// Passing false keeps an already deleted tree from throwing.
					Registry.CurrentUser.DeleteSubKeyTree(RegistryPath, false);
					Registry.LocalMachine.DeleteSubKeyTree(RegistryPath, false);
				}
				// With both registry entries gone, license.txt is read again.
				Assert.Equal("TXT-KEY", LicenseManager.ReadStoredLicenseKey());
			}
		}

		[Fact]
		public void StartWithOnlyAReleasedKeyOpensTheRegistration()
		{
			Gui.Run(() =>
			{
				using (new LicenceFiles())
				using (DialogCloser closer = new DialogCloser())
				{
					LicenseManager.AddLocalLicense("OLD-KEY");
					// The expected value is read before the call runs, so the returned status must
					// equal the one that was already current.
					Assert.Equal(AppInfo.CurrentLicenseStatus, LicenseManager.LoadLicenseStatus());
					Assert.Equal("DEREGISTERED", LicenseManager.GetPendingLicenseKey());
					Assert.Equal(new[] { "frmRegister" }, closer.Seen);
				}
			});
		}

		[Fact]
		public void SavedMacAddressWinsWhileTheMachineHasIt()
		{
			// The file "mc" in the settings folder holds the saved address. Deleting it makes the
			// resolve choose one afresh.
			string saved = Path.Combine(SettingsFolders.SettingsDirectoryPath(), "mc");
			File.Delete(saved);
			string chosen = HardwareInfo.ResolveMacAddress();
			string[] machine = NetworkInterface.GetAllNetworkInterfaces()
				.Where(nic => nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
				.Select(nic => nic.GetPhysicalAddress().GetAddressBytes())
				.Where(bytes => bytes.Length == 6 && bytes.Any(b => b != 0))
				.Select(bytes => string.Concat(bytes.Select(b => b.ToString("X2")))).ToArray();
			// A usable adapter is one that is not loopback and has six bytes, not all zero. The
			// resolve saves an address only when the machine has such an adapter.
			Assert.Equal(machine.Length > 0, File.Exists(saved));
			try
			{
				foreach (string address in machine)
				{
					// A saved address in lowercase with a newline still matches, and the machine's
					// uppercase form comes back.
					File.WriteAllText(saved, address.ToLower() + "\n");
					Assert.Equal(address, HardwareInfo.ResolveMacAddress());
				}
				// An address the machine lacks gives way to the first choice, which is written
				// back to the file. With no usable adapter, the written text stays.
				File.WriteAllText(saved, "001122334455");
				Assert.Equal(chosen, HardwareInfo.ResolveMacAddress());
				Assert.Equal(machine.Length > 0 ? chosen : "001122334455", File.ReadAllText(saved));
			}
			finally
			{
				File.Delete(saved);
			}
		}

		[Fact]
		public void ServiceErrorCodesBecomeLocalizedExceptions()
		{
			// Several codes append this support sentence, with the contact address filled in.
			string support = string.Format(Repository.Text("message_contactSupport"), "https://www.vendor.example/contact/");
			var trial = LicenseApiErrorHelper.GetLocalisedException(1006);
			Assert.Equal(Repository.Text("message_couldNotGetTrialKey") + " " + support, trial.Message);
			Assert.Equal("", trial.Caption);
			Assert.Equal(MessageBoxIcon.Error, trial.MessageBoxIcon);
			// Code 1000's message names the edition subtitle.
			Assert.Equal(string.Format(Repository.Text("message_invalidVersion"), "PDF Reducer Pro Desktop 4"), LicenseApiErrorHelper.GetLocalisedException(1000).Message);
			var activations = LicenseApiErrorHelper.GetLocalisedException(1011);
			Assert.Equal(Repository.Text("message_maxAllowedActivationsReached") + " " + support, activations.Message);
			Assert.Equal(Repository.Text("message_licenseCouldNotActivate"), activations.Caption);
			// Codes outside the known set, here 999 and 1025, give no exception object.
			Assert.Null(LicenseApiErrorHelper.GetLocalisedException(999));
			Assert.Null(LicenseApiErrorHelper.GetLocalisedException(1025));
		}
	}
}
