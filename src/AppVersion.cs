using System;
using System.Diagnostics;
using System.Reflection;

internal static class AppVersion
{
	/// <summary>
	/// Compares major, then minor, then the last parsed part. Example: with the app at 4.1.3,
	/// "4.2.0" gives MinorUpdate, "5.0.0" gives MajorUpdate, and "3.9.9" or an equal version gives
	/// UpToDate.
	/// </summary>
	public static AppVersion.VersionComparison CompareWithAppVersion(string version)
	{
		AppVersion.VersionComparison result = AppVersion.VersionComparison.UpToDate;
		Tuple<int, int, int> tuple = AppVersion.ParseVersion(version);
		Tuple<int, int, int> tuple2 = AppVersion.GetCurrentVersionParts();
		bool flag = tuple.Item1 > tuple2.Item1;
		if (flag)
		{
			result = AppVersion.VersionComparison.MajorUpdate;
		}
		else
		{
			bool flag2 = tuple.Item1 == tuple2.Item1;
			if (flag2)
			{
				bool flag3 = tuple.Item2 > tuple2.Item2;
				if (flag3)
				{
					result = AppVersion.VersionComparison.MinorUpdate;
				}
				else
				{
					bool flag4 = tuple.Item2 == tuple2.Item2 && tuple.Item3 > tuple2.Item3;
					if (flag4)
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
		// The third part is FilePrivatePart, not the build part, to line up with ParseVersion
		// taking the fourth field.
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
		int item = -1;
		int item2 = -1;
		int item3 = -1;
		string[] array = version.Split(new char[]
		{
			'.'
		});
		bool flag = array.Length >= 4;
		if (flag)
		{
			int.TryParse(array[0], out item);
			int.TryParse(array[1], out item2);
			int.TryParse(array[3], out item3);
		}
		else
		{
			bool flag2 = array.Length >= 3;
			if (flag2)
			{
				int.TryParse(array[0], out item);
				int.TryParse(array[1], out item2);
				int.TryParse(array[2], out item3);
			}
		}
		return new Tuple<int, int, int>(item, item2, item3);
	}

	public enum VersionComparison
	{
		UpToDate,
		MinorUpdate,
		MajorUpdate
	}
}
