/*
 * Compares a version string offered from elsewhere with the running assembly's file version and
 * classifies the gap as none, minor or major. The current version is built as major.minor.private
 * from the file version info and then parsed by the same routine as the offered string, so both
 * sides reduce to three integers.
 */
using System;
using System.Diagnostics;
using System.Reflection;

internal static class AppVersion
{
	/// <summary>
	/// Checks major, then minor, then the third part: against current 5.2.9, offered 5.3.0 gives
	/// MinorUpdate, 6.0.0 gives MajorUpdate, and an equal or older version gives UpToDate.
	/// </summary>
	public static AppVersion.VersionComparison CompareWithAppVersion(string version)
	{
		AppVersion.VersionComparison result = AppVersion.VersionComparison.UpToDate;
		Tuple<int, int, int> offered = AppVersion.ParseVersion(version);
		Tuple<int, int, int> current = AppVersion.GetCurrentVersionParts();
		if (offered.Item1 > current.Item1)
		{
			result = AppVersion.VersionComparison.MajorUpdate;
		}
		else
		{
			if (offered.Item1 == current.Item1)
			{
				if (offered.Item2 > current.Item2)
				{
					result = AppVersion.VersionComparison.MinorUpdate;
				}
				else
				{
					if (offered.Item2 == current.Item2 && offered.Item3 > current.Item3)
					{
						result = AppVersion.VersionComparison.MinorUpdate;
					}
				}
			}
		}
		return result;
	}

	public static string GetFullVersion()
	{
		FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
		// The third part is the file version's private (fourth) field; the build field is left
		// out.
		return AppVersion.GetMajorVersion() + "." + versionInfo.FileMinorPart.ToString() + "." + versionInfo.FilePrivatePart.ToString();
	}

	public static string GetMajorVersion()
	{
		return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart.ToString();
	}

	private static Tuple<int, int, int> GetCurrentVersionParts()
	{
		return AppVersion.ParseVersion(AppVersion.GetFullVersion());
	}

	private static Tuple<int, int, int> ParseVersion(string version)
	{
		int major = -1;
		int minor = -1;
		int last = -1;
		string[] parts = version.Split(new char[]
		{
			'.'
		});
		// A four-part string skips its third field so it lines up with GetFullVersion; fewer than
		// three parts leave all values at -1, while a part that fails to parse becomes 0.
		if (parts.Length >= 4)
		{
			int.TryParse(parts[0], out major);
			int.TryParse(parts[1], out minor);
			int.TryParse(parts[3], out last);
		}
		else
		{
			if (parts.Length >= 3)
			{
				int.TryParse(parts[0], out major);
				int.TryParse(parts[1], out minor);
				int.TryParse(parts[2], out last);
			}
		}
		return new Tuple<int, int, int>(major, minor, last);
	}

	public enum VersionComparison
	{
		UpToDate,
		MinorUpdate,
		MajorUpdate
	}
}
