/*
 * Stateless helpers that share no state with each other. ParseDocumentFormats resolves format
 * names through AppInfo's tables, and GetSizeUnit returns the same unit codes (BY, KB, MB, GB)
 * that ConvertSize divides by.
 */
using GdPicture14;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

internal static class GeneralUtilities
{
    /// <summary>
    /// pdfOnly overrides formatList. The list is made of '|'-separated keys of
    /// AppInfo.DocumentFormatsByName, and unknown keys are dropped. Matching is exact, with no
    /// trimming, so "pdf | tif" looks up keys that contain spaces. Null, blank, "all", or no known
    /// key all give AppInfo.AllDocumentFormats.
    /// </summary>
    public static DocumentFormat[] ParseDocumentFormats(string formatList, bool pdfOnly)
    {
        if (pdfOnly)
        {
            return new DocumentFormat[] { DocumentFormat.DocumentFormatPDF };
        }
        if (!string.IsNullOrWhiteSpace(formatList) && !(formatList == "all"))
        {
            DocumentFormat[] array = (from item in formatList.Split(new char[]
                                      {
                '|'
                                      })
                                      where AppInfo.DocumentFormatsByName.ContainsKey(item)
                                      select AppInfo.DocumentFormatsByName[item]).ToArray<DocumentFormat>();
            if (array.Length == 0)
            {
                return AppInfo.AllDocumentFormats;
            }
            return array;
        }
        return AppInfo.AllDocumentFormats;
    }

    public static bool AreByteArraysEqual(byte[] first, byte[] second)
    {
        // Lengths are compared first, so arrays of different size are unequal without scanning;
        // otherwise the loop returns at the first differing byte.
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsPathInDirectories(string[] paths, string directory)
    {
        // The trailing backslash makes GetDirectoryName return the folder itself, so C:\Docs and
        // C:\Docs\ both compare as c:\docs.
        if (!directory.EndsWith("\\"))
        {
            directory += "\\";
        }
        string[] array = new string[paths.Length];
        for (int i = 0; i < paths.Length; i++)
        {
            // Each path is reduced to its lowercased parent folder, so the match ignores case and
            // is true only for a path sitting directly in the folder: c:\docs\a.pdf matches
            // C:\Docs, c:\docs\sub\a.pdf does not.
            array[i] = Path.GetDirectoryName(paths[i].ToLower());
        }
        return Array.IndexOf<string>(array, Path.GetDirectoryName(directory.ToLower())) >= 0;
    }

    public static bool IsValidEmail(string address)
    {
        return Regex.IsMatch(address, "^([0-9a-zA-Z]([-\\.\\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,9})$");
    }

    public static string EncodeUrlComponent(string value)
    {
        // EscapeDataString encodes spaces as %20, which are then turned into '+', form style: "a
        // b&c" gives "a+b%26c".
        return Uri.EscapeDataString(value).Replace("%20", "+");
    }

    public static byte[] GetCp1252Bytes(string text)
    {
        return Encoding.GetEncoding(1252).GetBytes(text);
    }

    public static double ConvertSize(double size, string unit)
    {
        double result;
        try
        {
            // Units are exact codes: KB divides by 1024, MB by 1024², GB by 1024³, each rounded to
            // two decimals; 5,000,000 in MB gives 4.77.
            if (!(unit == "BY"))
            {
                if (!(unit == "KB"))
                {
                    if (!(unit == "MB"))
                    {
                        if (!(unit == "GB"))
                        {
                            // An unrecognised code returns the size unchanged, the same as BY.
                            result = size;
                        }
                        else
                        {
                            result = Math.Round(size / CubeOf(1024), 2);
                        }
                    }
                    else
                    {
                        result = Math.Round(size / SquareOf(1024), 2);
                    }
                }
                else
                {
                    result = Math.Round(size / 1024.0, 2);
                }
            }
            else
            {
                result = size;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            result = 0.0;
        }
        return result;
    }

    public static string GetSizeUnit(double size)
    {
        string result;
        try
        {
            // The floored base-1024 logarithm picks the unit: 5,000,000 gives about 2.22, floor 2,
            // so MB; 2048 gives 1.1, floor 1, so KB.
            double exponent = Math.Floor(Math.Log(size, 1024.0));
            if (exponent == 0.0)
            {
                result = "BY";
            }
            else if (exponent == 1.0)
            {
                result = "KB";
            }
            else if (exponent == 2.0)
            {
                result = "MB";
            }
            else if (exponent != 3.0)
            {
                result = "MB";
            }
            else
            {
                result = "GB";
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            result = "MB";
        }
        return result;
    }

    private static double SquareOf(int value)
    {
        return Math.Pow(value, 2.0);
    }

    private static double CubeOf(int value)
    {
        return Math.Pow(value, 3.0);
    }
}
