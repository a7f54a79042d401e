/*
 * Fixes the machine-wide settings location once and creates it on demand with write access for the
 * built-in Users group. The static constructor builds both paths under the common application data
 * folder, and EnsureSettingsFolders passes them to EnsureDirectories.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

internal static class SettingsFolders
{
	private static readonly string rootDirectoryPath;

	private static readonly string settingsDirectoryPath;

	public static string SettingsDirectoryPath()
	{
		return SettingsFolders.settingsDirectoryPath;
	}

	static SettingsFolders()
	{
		SettingsFolders.rootDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Brightfield");
		// The relative part has two levels, so creating this path also creates the intermediate
		// folder, which gets no explicit rule.
		SettingsFolders.settingsDirectoryPath = Path.Combine(SettingsFolders.rootDirectoryPath, "PDF Reducer\\Settings");
	}

	internal static void EnsureSettingsFolders()
	{
		SettingsFolders.EnsureDirectories(SettingsFolders.rootDirectoryPath, SettingsFolders.SettingsDirectoryPath(), true);
	}

	/// <summary>
	/// The parent rule has no inheritance flags, so it covers only that folder. The child rule is
	/// inherit-only, so it covers files and subfolders created inside the child but not the child
	/// itself. Folders that already exist are left untouched.
	/// </summary>
	internal static void EnsureDirectories(string parentPath, string childPath, bool inheritToChildren = true)
	{
		SecurityIdentifier identity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
		if (!Directory.Exists(parentPath))
		{
			DirectoryInfo directoryInfo = Directory.CreateDirectory(parentPath);
			DirectorySecurity accessControl = directoryInfo.GetAccessControl();
			AccessRule rule = new FileSystemAccessRule(identity, FileSystemRights.Modify, AccessControlType.Allow);
			bool modified;
			accessControl.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
			directoryInfo.SetAccessControl(accessControl);
		}
		if (!Directory.Exists(childPath))
		{
			DirectoryInfo directoryInfo = Directory.CreateDirectory(childPath);
			if (inheritToChildren)
			{
				DirectorySecurity accessControl = directoryInfo.GetAccessControl();
				AccessRule rule = new FileSystemAccessRule(identity, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
				bool modified;
				accessControl.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
				directoryInfo.SetAccessControl(accessControl);
			}
		}
	}
}
