/*
 * Checks that the startup licence check refuses a key from license.txt without opening any dialog.
 * It also checks that every text key the source asks for, found by scanning the src folder, has a
 * non-empty text in English and in German.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace pdfReducer.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartupCheckRefusesAKeyInLicenseTxtWithoutOpeningADialog()
		{
			Gui.Run(() =>
			{
				using (new LicenceFiles("ABCD-EFGH-IJKL-MNOP\n"))
				using (DialogCloser closer = new DialogCloser())
				{
					Assert.Equal(LicenseManager.LicenseStatus.Invalid, LicenseManager.LoadLicenseStatus());
					// The file's trailing newline is trimmed from the pending key.
					Assert.Equal("ABCD-EFGH-IJKL-MNOP", LicenseManager.GetPendingLicenseKey());
					Assert.Empty(closer.Seen);
				}
			});
		}

		[Fact]
		public void EveryKeyTheCodeAsksForHasAText()
		{
			// The pattern matches keys passed to GetString and keys paired with a PDFReducer
			// status value in a table.
			Regex keyPattern = new Regex("GetString\\(\"(\\w+)\"|\\{ PDFReducer\\w+Status\\.\\w+, \"(\\w+)\" \\}");
			string[] keys = Directory.GetFiles(Path.Combine(Repository.Root(), "src"), "*.cs", SearchOption.AllDirectories)
				.SelectMany(file => keyPattern.Matches(File.ReadAllText(file)).Cast<Match>())
				.Select(match => match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value)
				.Distinct().ToArray();
			// Requiring more than 120 keys makes a pattern that matches almost nothing fail the
			// test.
			Assert.True(keys.Length > 120);
			foreach (string language in new[] { "en", "de-DE" })
			{
				Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(AppContext.Localizer.GetString(key, language)), key));
			}
		}
	}
}
