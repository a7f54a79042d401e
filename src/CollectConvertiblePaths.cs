/*
 * Builds the list of documents to convert, pairing each source file path with the relative .pdf
 * path its output should get. Collect either checks the given paths one by one or walks a single
 * folder through CollectFromDirectory. Both routes keep a file only when ContainsFormat finds the
 * format GdPicture reports for its file name in the allowed set, so an empty allowed set collects
 * nothing.
 */
using GdPicture14;
using System;
using System.Collections.Generic;
using System.IO;

internal static class CollectConvertiblePaths
{
    public static List<Tuple<string, string>> Collect(string[] paths, bool includeSubdirectories, bool sourceIsDirectory, DocumentFormat[] allowedFormats)
    {
        List<Tuple<string, string>> list = new List<Tuple<string, string>>();
        if (!sourceIsDirectory)
        {
            foreach (string path in paths)
            {
                if (File.Exists(path))
                {
                    DocumentFormat documentFormatFromFileName = GdPictureDocumentUtilities.GetDocumentFormatFromFileName(path);
                    if (ContainsFormat(allowedFormats, documentFormatFromFileName))
                    {
                        // A loose file's output is just its name with .pdf, e.g. C:\in\scan.tif
                        // gives scan.pdf.
                        list.Add(new Tuple<string, string>(path, Path.ChangeExtension(Path.GetFileName(path), ".pdf")));
                    }
                }
                else if (includeSubdirectories)
                {
                    // A folder is walked recursively and its own name prefixes every output, so
                    // C:\in\Scans\a.tif gives Scans\a.pdf; without includeSubdirectories a path
                    // that is not an existing file is dropped with no message.
                    CollectFromDirectory(list, path, Path.GetFileName(path), true, allowedFormats);
                }
            }
        }
        else
        {
            // Only paths[0] is used, with an empty prefix, so outputs mirror the layout below that
            // folder.
            CollectFromDirectory(list, paths[0], "", includeSubdirectories, allowedFormats);
        }
        return list;
    }

    private static void CollectFromDirectory(List<Tuple<string, string>> results, string directory, string relativeDirectory, bool recursive, DocumentFormat[] allowedFormats)
    {
        try
        {
            if (recursive)
            {
                // Subfolders are walked before this folder's files, so deeper entries come first
                // in the results.
                foreach (string subdirectory in Directory.GetDirectories(directory))
                {
                    CollectFromDirectory(results, subdirectory, Path.Combine(relativeDirectory, Path.GetFileName(subdirectory)), true, allowedFormats);
                }
            }
            foreach (string path in Directory.GetFiles(directory))
            {
                DocumentFormat documentFormatFromFileName = GdPictureDocumentUtilities.GetDocumentFormatFromFileName(path);
                if (ContainsFormat(allowedFormats, documentFormatFromFileName))
                {
                    results.Add(new Tuple<string, string>(path, Path.Combine(relativeDirectory, Path.ChangeExtension(Path.GetFileName(path), ".pdf"))));
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    private static bool ContainsFormat(DocumentFormat[] formats, DocumentFormat format)
    {
        foreach (DocumentFormat documentFormat in formats)
        {
            if (documentFormat == format)
            {
                return true;
            }
        }
        return false;
    }
}
