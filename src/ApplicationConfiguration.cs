using Newtonsoft.Json;
using System.IO;

/// <summary>
/// The user's settings, kept as JSON in the settings folder, so that choices such as the automatic
/// update check last from one start to the next.
/// </summary>
internal sealed class ApplicationConfiguration
{
	private static readonly string configurationPath = Path.Combine(SettingsFolders.SettingsDirectoryPath(), "application.settings.json");

	public string LanguageForLocalization { get; set; } = "en";

	public string LastVersion { get; set; } = "";

	public bool CheckForUpdates { get; set; } = true;

	public bool ProEvaluation { get; set; }

	/// <summary>
	/// A missing file gives the defaults.
	/// </summary>
	internal static ApplicationConfiguration Load()
	{
		if (!File.Exists(ApplicationConfiguration.configurationPath))
		{
			return new ApplicationConfiguration();
		}
		return JsonConvert.DeserializeObject<ApplicationConfiguration>(File.ReadAllText(ApplicationConfiguration.configurationPath));
	}

	internal void Save()
	{
		SettingsFolders.EnsureSettingsFolders();
		File.WriteAllText(ApplicationConfiguration.configurationPath, JsonConvert.SerializeObject(this, Formatting.Indented));
	}
}
