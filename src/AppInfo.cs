using GdPicture14;
using pdfReducer;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The program's state that the licence flows, the dialogs and the batch helpers share.
/// </summary>
internal static class AppInfo
{
	/// <summary>
	/// The formats that the batch takes, by the short names of a format list such as "pdf|tif".
	/// </summary>
	internal static readonly Dictionary<string, DocumentFormat> DocumentFormatsByName = new Dictionary<string, DocumentFormat>
	{
		{ "pdf", DocumentFormat.DocumentFormatPDF },
		{ "tif", DocumentFormat.DocumentFormatTIFF },
		{ "jpg", DocumentFormat.DocumentFormatJPEG },
		{ "png", DocumentFormat.DocumentFormatPNG },
		{ "bmp", DocumentFormat.DocumentFormatBMP }
	};

	internal static readonly DocumentFormat[] AllDocumentFormats = AppInfo.DocumentFormatsByName.Values.ToArray();

	/// <summary>
	/// The update service's base address: the newest version's text and the download lie below it.
	/// </summary>
	internal static readonly string UpdateServerUrl = ConfigurationManager.AppSettings["UpdateServerUrl"] ?? "https://updates.example/";

	internal static AppInfo.StateChange Edition { get; private set; } = AppInfo.StateChange.Desktop;

	internal static LicenseManager.LicenseStatus CurrentLicenseStatus { get; set; }

	internal static int DaysLeft { get; set; }

	internal static DateTime ExpiryDate { get; set; }

	/// <summary>
	/// The free-version reminder's countdown; each dismissal adds a second.
	/// </summary>
	internal static int NagDelaySeconds { get; set; } = 5;

	internal static string UpdateInstallerPath { get; set; }

	/// <summary>
	/// Set when a downloaded installer is to be started once the program has closed.
	/// </summary>
	internal static bool InstallUpdateOnExit { get; set; }

	internal static string GetProductTitle()
	{
		return "PDF Reducer Pro";
	}

	/// <summary>
	/// The edition with the major version, as in the registry path, e.g. "PDF Reducer Pro Desktop 4".
	/// </summary>
	internal static string GetReducerProductTypeSubtitle()
	{
		return AppInfo.GetProductTitle() + (AppInfo.Edition == AppInfo.StateChange.Server ? " Server " : " Desktop ") + AppVersion.GetMajorVersion();
	}

	internal static void SetEdition(AppInfo.StateChange edition)
	{
		AppInfo.Edition = edition;
	}

	/// <summary>
	/// Shows the current licence status in the main window's title. With showNag, and no
	/// permanent or temporary licence, the free-version reminder follows.
	/// </summary>
	internal static void RefreshLicenseState(bool showNag)
	{
		frmMain mainWindow = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
		if (mainWindow != null)
		{
			mainWindow.Text = AppInfo.GetProductTitle() + " - " + AppInfo.CurrentLicenseStatus.ToString();
		}
		if (showNag && AppInfo.CurrentLicenseStatus != LicenseManager.LicenseStatus.PermanentLicense && AppInfo.CurrentLicenseStatus != LicenseManager.LicenseStatus.TemporaryLicense)
		{
			using (frmFreeNag freeNag = new frmFreeNag())
			{
				freeNag.ShowDialog(mainWindow);
			}
			frmMain.ReenableAfterDisposedDialog(mainWindow);
		}
	}

	internal enum StateChange
	{
		Desktop,
		Server,
		Unregistered
	}
}
