/*
 * Picks a MAC address for the machine and keeps it stable across runs by saving it to a small file
 * in the settings directory. ResolveMacAddress drives the flow: CollectMacAddresses chooses a
 * preferred address and lists every usable one, ReadSavedMacAddress loads the earlier choice, and
 * that choice wins while it is still present; otherwise the new preference is saved. Addresses
 * come back as twelve hex digits with no separators.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;

internal static class HardwareInfo
{
    /// <summary>
    /// Resolved once, on first use of the class; the file holds a single address string.
    /// </summary>
    private static readonly string macAddressFilePath = Path.Combine(SettingsFolders.SettingsDirectoryPath(), "mc");

    /// <summary>
    /// Returns the preferred address and fills macAddresses with every usable one; returns "" when
    /// none qualify.
    /// </summary>
    private static string CollectMacAddresses(out List<string> macAddresses)
    {
        macAddresses = new List<string>();
        string text = "";
        NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        if (allNetworkInterfaces != null && allNetworkInterfaces.Length >= 1)
        {
            NetworkInterface[] array = allNetworkInterfaces;
            foreach (NetworkInterface networkInterface in array)
            {
                if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                byte[] addressBytes = networkInterface.GetPhysicalAddress().GetAddressBytes();
                // Only 6-byte addresses are kept.
                if (addressBytes == null || addressBytes.Length != 6)
                {
                    continue;
                }
                bool flag = false;
                string text2 = "";
                for (int j = 0; j < addressBytes.Length; j++)
                {
                    if (j != 0)
                    {
                        text2 += ":";
                    }
                    if (addressBytes[j] != 0)
                    {
                        flag = true;
                    }
                    text2 += addressBytes[j].ToString("X2");
                }
                // An all-zero address is discarded.
                if (!flag)
                {
                    continue;
                }
                macAddresses.Add(text2);
                if (string.IsNullOrWhiteSpace(text))
                {
                    text = text2;
                }
                else if (text.EndsWith("00") && text.Replace("00", "").Length < text2.Replace("00", "").Length)
                {
                    text = text2;
                }
            }
        }
        if (!string.IsNullOrWhiteSpace(text))
        {
            // For example, "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E".
            text = text.Replace(":", "").Trim();
        }
        for (int k = 0; k < macAddresses.Count; k++)
        {
            macAddresses[k] = macAddresses[k].Replace(":", "").Trim();
        }
        return text;
    }

    /// <summary>
    /// Returns the saved address if it is still among the current ones, so a change in interface
    /// order does not change the result; any exception yields "".
    /// </summary>
    public static string ResolveMacAddress()
    {
        try
        {
            List<string> addresses;
            string text = CollectMacAddresses(out addresses);
            string text2 = ReadSavedMacAddress();
            if (!string.IsNullOrWhiteSpace(text2))
            {
                using List<string>.Enumerator enumerator = addresses.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    if (string.Equals(current, text2, StringComparison.OrdinalIgnoreCase))
                    {
                        return current;
                    }
                }
            }
            // Reached when nothing was saved or the saved address is gone; an empty choice is not
            // written.
            SaveMacAddress(text);
            return text;
        }
        catch
        {
            return "";
        }
    }

    private static void SaveMacAddress(string macAddress)
    {
        if (string.IsNullOrWhiteSpace(macAddress))
        {
            return;
        }
        try
        {
            SettingsFolders.EnsureSettingsFolders();
            // Up to five writes, 100 ms apart; the filter lets the fifth failure reach the outer
            // catch, which swallows it.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    File.WriteAllText(macAddressFilePath, macAddress);
                    break;
                }
                catch when (i != 4)
                {
                    Thread.Sleep(100);
                }
            }
        }
        catch
        {
        }
    }

    private static string ReadSavedMacAddress()
    {
        // A missing file reads as "", and read errors propagate to ResolveMacAddress.
        if (!File.Exists(macAddressFilePath))
        {
            return "";
        }
        return File.ReadAllText(macAddressFilePath).Trim();
    }
}
