using System.Globalization;
using System.Resources;

namespace Orpalis.Globals.Localization
{
	/// <summary>
	/// Looks texts up in the Strings resources embedded beside this class, for the culture that the
	/// language names. A culture without resources of its own falls back to the neutral English
	/// texts.
	/// </summary>
	internal sealed class OrpalisLocalizer
	{
		private static readonly ResourceManager strings = new ResourceManager("Orpalis.Globals.Localization.Strings", typeof(OrpalisLocalizer).Assembly);

		public string GetString(string key, string language)
		{
			return OrpalisLocalizer.strings.GetString(key, CultureInfo.GetCultureInfo(language));
		}
	}
}
