/*
 * Tests the update check at three levels: the version comparison alone, the full check started
 * from Program, and the download started from both update dialogs. The dialog tests run inside
 * Gui.Run with a DialogCloser recording what opens. The download test swaps the private static
 * server address by reflection. It restores that address and the install flag in finally, so later
 * tests see the original values even after a failed assertion.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace pdfReducer.Tests
{
	/// <summary>
	/// The update check against the update service's stand-in, which serves 4.1.0 to this 4.0.0
	/// program.
	/// </summary>
	public class UpdateTests
	{
		[Fact]
		public void VersionsCompareByMajorMinorAndLastField()
		{
			Assert.Equal(AppVersion.VersionComparison.MinorUpdate, AppVersion.CompareWithAppVersion("4.1.0"));
			Assert.Equal(AppVersion.VersionComparison.MinorUpdate, AppVersion.CompareWithAppVersion("4.0.1"));
			// Only a higher first field gives MajorUpdate. A higher second or last field gives
			// MinorUpdate, and equal or older versions count as up to date.
			Assert.Equal(AppVersion.VersionComparison.MajorUpdate, AppVersion.CompareWithAppVersion("5.0.0"));
			Assert.Equal(AppVersion.VersionComparison.UpToDate, AppVersion.CompareWithAppVersion("4.0.0"));
			Assert.Equal(AppVersion.VersionComparison.UpToDate, AppVersion.CompareWithAppVersion("3.9.9"));
			// In the four-part form the fourth field counts, not the third.
			Assert.Equal(AppVersion.VersionComparison.MinorUpdate, AppVersion.CompareWithAppVersion("4.0.0.1"));
			Assert.Equal(AppVersion.VersionComparison.UpToDate, AppVersion.CompareWithAppVersion("4.0.9.0"));
		}

		[Fact]
		public void CheckOffersTheServedMinorUpdate()
		{
			Gui.Run(() =>
			{
				using (DialogCloser closer = new DialogCloser())
				{
					// The check stores the served version in the configuration and opens the
					// minor-update dialog, recorded by its form name.
					Program.CheckForUpdates();
					Assert.Equal("4.1.0", AppContext.Configuration.LastVersion);
					Assert.Equal(new[] { "frmNewVersion" }, closer.Seen);
				}
			});
		}

		[Fact]
		public void DownloadEndsInUpdateReadyOrDownloadFailed()
		{
			Gui.Run(() =>
			{
				// UpdateServerUrl is private and static, so GetValue and SetValue take null as the
				// instance.
				FieldInfo updateServer = typeof(AppInfo).GetField("UpdateServerUrl", BindingFlags.Static | BindingFlags.NonPublic);
				string served = (string)updateServer.GetValue(null);
				try
				{
					// The first pass expects a completed download from the served address. The
					// second uses an address the test expects the download to fail on.
					foreach (string server in new[] { served, "http://127.0.0.1:9/" })
					{
						updateServer.SetValue(null, server);
						// Resetting both values before each pass lets the failing pass show that a
						// failure leaves them unset.
						AppInfo.InstallUpdateOnExit = false;
						AppInfo.UpdateInstallerPath = null;
						using (DialogCloser closer = new DialogCloser())
						using (frmNewVersion newVersion = new frmNewVersion())
						{
							newVersion.Show();
							((Button)newVersion.Controls["btnUpdateNow"]).PerformClick();
							// Keeps the message loop running until the download's outcome is
							// shown.
							DialogCloser.PumpUntil(() => closer.Seen.Count == 1);
							if (server == served)
							{
								Assert.Equal(new[] { Repository.Text("updateReady") }, closer.Seen);
								Assert.True(AppInfo.InstallUpdateOnExit);
								// The saved installer must match the executable in the
								// repository's bin folder byte for byte. It is deleted right after
								// the check.
								Assert.Equal(File.ReadAllBytes(Path.Combine(Repository.Root(), "bin", "pdfreducerpro4.exe")), File.ReadAllBytes(AppInfo.UpdateInstallerPath));
								File.Delete(AppInfo.UpdateInstallerPath);
							}
							else
							{
								Assert.Equal(new[] { Repository.Text("downloadFailed") }, closer.Seen);
								Assert.False(AppInfo.InstallUpdateOnExit);
								Assert.Null(AppInfo.UpdateInstallerPath);
								// The dialog is usable again: the user can retry, go to the page or ignore it.
								Assert.True(((Button)newVersion.Controls["btnUpdateNow"]).Enabled && ((Button)newVersion.Controls["btnNotNow"]).Enabled && ((Button)newVersion.Controls["btnGoToDownloadPage"]).Enabled);
								using (frmNewMajorVersion newMajorVersion = new frmNewMajorVersion())
								{
									newMajorVersion.Show();
									((Button)newMajorVersion.Controls["btnUpdateNow"]).PerformClick();
									// The major dialog's click adds two more entries, and the last
									// must be the same failure text.
									DialogCloser.PumpUntil(() => closer.Seen.Count == 3);
									Assert.Equal(Repository.Text("downloadFailed"), closer.Seen[2]);
									// After the failure the major dialog's Not now button is
									// enabled again.
									Assert.True(((Button)newMajorVersion.Controls["btnNotNow"]).Enabled);
								}
							}
						}
					}
				}
				finally
				{
					updateServer.SetValue(null, served);
					AppInfo.InstallUpdateOnExit = false;
				}
			});
		}
	}
}
