/*
 * Creates and deletes directories with a bounded retry loop, and creates a parent/child folder
 * pair whose new folders give the built-in Users group modify access. CreateDirectoryWithRetry and
 * DeleteDirectoryWithRetry each wrap a single file-system call in RunWithRetry, which decides
 * whether to rethrow or return false.
 */
using pdfReducer;
using pdfReducer.Utilities;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

internal static class DirectoryHelper
{
	/// <summary>
	/// Returns true at once for an existing folder; otherwise creation is retried, so false can
	/// only come back when throwOnFailure is false and every attempt failed.
	/// </summary>
	public static bool CreateDirectoryWithRetry(string path, bool throwOnFailure = true)
	{
		bool result;
		if (Directory.Exists(path))
		{
			result = true;
		}
		else
		{
			result = DirectoryHelper.RunWithRetry(path, throwOnFailure, directory => Directory.CreateDirectory(directory));
		}
		return result;
	}

	public static bool DeleteDirectoryWithRetry(string path, bool throwOnFailure = true)
	{
		return DirectoryHelper.RunWithRetry(path, throwOnFailure, directory =>
		{
			if (Directory.Exists(directory))
			{
				Directory.Delete(directory, true);
			}
		});
	}

	/// <summary>
	/// Runs action up to five times and sleeps 100 ms after each failure; the exception from the
	/// fifth attempt is rethrown when throwOnFailure is true, otherwise the method returns false.
	/// </summary>
	private static bool RunWithRetry(string path, bool throwOnFailure, Action<string> action)
	{
		int i = 0;
		for (;;)
		{
			if (i >= 5)
			{
				break;
			}
			try
			{
				action(path);
				return true;
			}
			catch
			{
				if (i == 4 && throwOnFailure)
				{
					throw;
				}
				Thread.Sleep(100);
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Access rules are added only to folders this call creates; folders that already exist keep
	/// their permissions.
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
