using System;
using System.Diagnostics;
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
			Application.Run(new frmMain());
			AppContext.Configuration.Save();
			if (AppInfo.InstallUpdateOnExit)
			{
				Process.Start(AppInfo.UpdateInstallerPath);
			}
		}
	}
}
