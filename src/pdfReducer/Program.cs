using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace pdfReducer
{
	internal static class Program
	{
		/// <summary>
		/// The startup licence check opens the evaluation request or the registration dialog
		/// itself. On exit the configuration is saved and a downloaded installer is started.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			AppInfo.CurrentLicenseStatus = LicenseManager.LoadLicenseStatus();
			if (AppContext.Configuration.CheckForUpdates)
			{
				Program.CheckForUpdates();
			}
			Application.Run(new frmMain());
			AppContext.Configuration.Save();
			if (AppInfo.InstallUpdateOnExit)
			{
				Process.Start(AppInfo.UpdateInstallerPath);
			}
		}

		/// <summary>
		/// Reads the newest version's text from the update service and offers a newer one: a minor
		/// update in frmNewVersion, a major one in frmNewMajorVersion. When the service can't be
		/// reached, the start goes on without a word.
		/// </summary>
		internal static void CheckForUpdates()
		{
			try
			{
				WebRequest request = WebRequestFactory.CreateWebRequest(AppInfo.UpdateServerUrl + "version.txt");
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					AppContext.Configuration.LastVersion = reader.ReadToEnd().Trim();
				}
			}
			catch (Exception)
			{
				return;
			}
			switch (AppVersion.CompareWithAppVersion(AppContext.Configuration.LastVersion))
			{
			case AppVersion.VersionComparison.MinorUpdate:
				using (frmNewVersion newVersion = new frmNewVersion())
				{
					newVersion.ShowDialog();
				}
				break;
			case AppVersion.VersionComparison.MajorUpdate:
				using (frmNewMajorVersion newMajorVersion = new frmNewMajorVersion())
				{
					newMajorVersion.ShowDialog();
				}
				break;
			}
		}
	}
}
