using Orpalis.Globals.Localization;

/// <summary>
/// The program's shared localizer and configuration. It lives in the global namespace so that it
/// wins over System.AppContext in every file. The configuration is read from the settings folder
/// when the class is first used and saved by Program.Main on exit.
/// </summary>
internal static class AppContext
{
	internal static readonly OrpalisLocalizer Localizer = new OrpalisLocalizer();

	internal static readonly ApplicationConfiguration Configuration = ApplicationConfiguration.Load();
}
