/*
 * Runs the batch helpers against fixed inputs and checks the results against literal expectations.
 * Each test gets its own scratch folder under the temp directory, and Dispose removes it. MakeTree
 * lays out a small tree of empty files with mixed extensions. The collection tests compare the
 * output names of the returned pairs through Outputs, in the order they came back. The other tests
 * cover format parsing, size conversion, byte and text helpers, status texts and folder creation
 * and deletion.
 */
using GdPicture14;
using GdPicture14.Internal.PDF.Reducer;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace pdfReducer.Tests
{
	/// <summary>
	/// The helpers of the reduction batch: paths, formats, sizes, status texts and folders.
	/// </summary>
	public class BatchHelperTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID in N form (32 hex digits, no dashes) gives each test its own root. xUnit
		/// builds a new instance for every test, so tests never share files.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "pdfReducerTests-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// xUnit calls this after each test. The recursive delete removes everything the test left
		/// behind, and the existence check covers tests that never created the root.
		/// </summary>
		public void Dispose()
		{
			if (Directory.Exists(this.root))
			{
				Directory.Delete(this.root, true);
			}
		}

		/// <summary>
		/// Writes six empty files: pdf, tif and txt in the root, jpg and doc one level down, png
		/// two levels down. CreateDirectory also makes missing parents and does nothing when the
		/// folder exists, so sub can be passed twice.
		/// </summary>
		private string MakeTree()
		{
			foreach (string file in new[] { "a.pdf", "b.tif", "notes.txt", "sub/c.jpg", "sub/d.doc", "sub/deeper/e.png" })
			{
				string path = Path.Combine(this.root, file);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, "");
			}
			return this.root;
		}

		/// <summary>
		/// Keeps only the second item of each pair, the output name, in the order the collector
		/// returned them.
		/// </summary>
		private static string[] Outputs(System.Collections.Generic.List<Tuple<string, string>> pairs)
		{
			return pairs.Select(pair => pair.Item2).ToArray();
		}

		[Fact]
		public void FolderSourceTakesTheAllowedFilesDeeperFirst()
		{
			string tree = this.MakeTree();
			var all = CollectConvertiblePaths.Collect(new[] { tree }, true, true, AppInfo.AllDocumentFormats);
			// The first two outputs must be the deepest file and then the one in sub. The root
			// files come after them in no fixed order, so only that tail is sorted before
			// comparing. The txt and doc files never appear.
			Assert.Equal(new[] { "sub/deeper/e.pdf", "sub/c.pdf", "a.pdf", "b.pdf" }, Outputs(all).Take(2).Concat(Outputs(all).Skip(2).OrderBy(name => name)));
			// The source of a pair keeps its full path and original extension, while the output
			// becomes a relative name ending in pdf.
			Assert.Equal(Path.Combine(tree, "sub", "deeper", "e.png"), all[0].Item1);
			// With the second flag off only the root is read, and the format list leaves out tif.
			// So the result is just the pdf.
			var topOnly = CollectConvertiblePaths.Collect(new[] { tree }, false, true, new[] { DocumentFormat.DocumentFormatPDF, DocumentFormat.DocumentFormatJPEG });
			Assert.Equal(new[] { "a.pdf" }, Outputs(topOnly));
		}

		[Fact]
		public void LooseFilesKeepTheirNameAndFoldersAreWalkedOnlyWithSubdirectories()
		{
			string tree = this.MakeTree();
			string[] paths = { Path.Combine(tree, "sub", "c.jpg"), Path.Combine(tree, "notes.txt"), Path.Combine(tree, "sub") };
			// With the second flag off, the folder in the input adds nothing. The loose jpg comes
			// back without any folder part, and the loose txt is dropped.
			Assert.Equal(new[] { "c.pdf" }, Outputs(CollectConvertiblePaths.Collect(paths, false, false, AppInfo.AllDocumentFormats)));
			// With the flag on, the folder's files follow the loose file, deepest first. Their
			// output names begin with the folder's own name.
			Assert.Equal(new[] { "c.pdf", "sub/deeper/e.pdf", "sub/c.pdf" }, Outputs(CollectConvertiblePaths.Collect(paths, true, false, AppInfo.AllDocumentFormats)));
		}

		[Fact]
		public void FormatListsParseToKnownFormats()
		{
			Assert.Equal(new[] { DocumentFormat.DocumentFormatPDF, DocumentFormat.DocumentFormatTIFF }, GeneralUtilities.ParseDocumentFormats("pdf|tif", false));
			// An unknown name such as docx is skipped when another name in the list is known.
			Assert.Equal(new[] { DocumentFormat.DocumentFormatPNG }, GeneralUtilities.ParseDocumentFormats("docx|png", false));
			Assert.Equal(new[] { DocumentFormat.DocumentFormatPDF }, GeneralUtilities.ParseDocumentFormats("tif|png", true));
			// All of these fall back to the shared array itself, which Assert.Same checks by
			// reference: the word all, a blank, null, only unknown names, and names with spaces
			// around the bar, which are not trimmed.
			foreach (string everything in new[] { "all", " ", null, "docx", "pdf | tif" })
			{
				Assert.Same(AppInfo.AllDocumentFormats, GeneralUtilities.ParseDocumentFormats(everything, false));
			}
			// Five distinct entries mean no format is listed twice.
			Assert.Equal(5, AppInfo.AllDocumentFormats.Distinct().Count());
		}

		[Fact]
		public void SizesConvertAtTheirUnitBorders()
		{
			// 1572864 / 1024 / 1024 = 1.5, 1536 / 1024 = 1.5 and 2147483648 / 1024³ = 2.
			Assert.Equal(1.5, GeneralUtilities.ConvertSize(1572864, "MB"));
			Assert.Equal(1.5, GeneralUtilities.ConvertSize(1536, "KB"));
			Assert.Equal(2.0, GeneralUtilities.ConvertSize(2147483648, "GB"));
			// 341 / 1024 = 0.333…, which comes back rounded to two decimals.
			Assert.Equal(0.33, GeneralUtilities.ConvertSize(341, "KB"));
			Assert.Equal(1500.0, GeneralUtilities.ConvertSize(1500, "BY"));
			// BY and an unhandled unit such as TB both return the byte count unchanged.
			Assert.Equal(1500.0, GeneralUtilities.ConvertSize(1500, "TB"));
			double[] sizes = { 1, 1023, 1024, 1048575, 1048576, 1073741823, 1073741824, 1099511627776, 0 };
			// The unit changes at 1024, 1048576 and 1073741824 bytes. Both 1099511627776 (1024⁴)
			// and 0 come back as MB.
			Assert.Equal(new[] { "BY", "BY", "KB", "KB", "MB", "MB", "GB", "MB", "MB" }, sizes.Select(GeneralUtilities.GetSizeUnit));
		}

		[Fact]
		public void TextAndByteHelpers()
		{
			Assert.True(GeneralUtilities.AreByteArraysEqual(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
			Assert.False(GeneralUtilities.AreByteArraysEqual(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
			// Arrays match only when they have the same length and the same byte at every index.
			Assert.False(GeneralUtilities.AreByteArraysEqual(new byte[] { 1, 2 }, new byte[] { 1, 2, 3 }));
			Assert.True(GeneralUtilities.IsValidEmail("jane.doe@mail.example.com"));
			// These are rejected: no domain, a one-letter last label, a leading dot, a trailing
			// dot, and a space in the local part.
			foreach (string address in new[] { "jane@", "jane@example.c", ".jane@example.com", "jane@example.com.", "jane doe@example.com" })
			{
				Assert.False(GeneralUtilities.IsValidEmail(address), address);
			}
			// A space becomes a plus sign, and reserved characters become percent escapes in
			// upper-case hex.
			Assert.Equal("a+b%26c%2Fd", GeneralUtilities.EncodeUrlComponent("a b&c/d"));
			// Windows-1252 maps the euro sign to 0x80 and é to 0xE9, one byte per character.
			Assert.Equal(new byte[] { 0x80, 0xE9, 0x41 }, GeneralUtilities.GetCp1252Bytes("€éA"));
		}

		[Fact]
		public void StatusTextsFillTheirTokens()
		{
			// One state carries every token the texts use. The later steps change only the status
			// fields and the error text, so name, pages, image and ratio stay the same.
			PDFReducerWorkerState state = new PDFReducerWorkerState { ProcessedDocumentName = "report.pdf", ProcessedDocumentPageNumber = 3, ProcessedDocumentPagesCount = 10, ProcessedPageImageNumber = 2, ProcessedDocumentReductionRatio = 42 };
			state.ProgressStatus = PDFReducerProgressStatus.PageProcessingStart;
			Assert.Equal("Processing page 3 of 10 of report.pdf.", ReducerStatusFormatter.GetProgressMessage(state));
			state.ProgressStatus = PDFReducerProgressStatus.FileReductionComplete;
			Assert.Equal("report.pdf reduced by 42%.", ReducerStatusFormatter.GetProgressMessage(state));
			state.WarningStatus = PDFReducerWarningStatus.ImageExtractionFailure;
			state.ErrorText = "out of memory";
			// A warning names the image and page, then appends the error text after Status.
			Assert.Equal("Image 2 of page 3 of report.pdf could not be extracted. Status: out of memory", ReducerStatusFormatter.GetWarningMessage(state));
			state.ErrorStatus = PDFReducerErrorStatus.FileSaveFailure;
			Assert.Equal("report.pdf could not be saved. Status: out of memory", ReducerStatusFormatter.GetErrorMessage(state));
			// Without an error text the status part goes.
			state.ErrorText = null;
			Assert.Equal("report.pdf could not be saved.", ReducerStatusFormatter.GetErrorMessage(state));
		}

		[Fact]
		public void EveryWarningHasItsOwnText()
		{
			PDFReducerWorkerState state = new PDFReducerWorkerState { ProcessedDocumentName = "a.pdf", ProcessedDocumentPageNumber = 1, ProcessedPageImageNumber = 1 };
			// Takes every warning value except OK, so a newly added member is covered without
			// editing the test.
			PDFReducerWarningStatus[] warnings = Enum.GetValues(typeof(PDFReducerWarningStatus)).Cast<PDFReducerWarningStatus>().Where(status => status != PDFReducerWarningStatus.OK).ToArray();
			string[] texts = warnings.Select(status =>
			{
				state.WarningStatus = status;
				return ReducerStatusFormatter.GetWarningMessage(state);
			}).ToArray();
			// An equal count after Distinct means no two warnings share a text.
			Assert.Equal(warnings.Length, texts.Distinct().Count());
			Assert.Equal("The colors of image 1 of page 1 of a.pdf could not be detected.", texts[Array.IndexOf(warnings, PDFReducerWarningStatus.ColorDetectionFailure)]);
			Assert.Equal("Image 1 of page 1 of a.pdf could not be resized.", texts[Array.IndexOf(warnings, PDFReducerWarningStatus.ImageResizeFailure)]);
		}

		[Fact]
		public void FoldersAreCreatedAndDeletedWithRetry()
		{
			// Neither level exists yet, so the helper must create the parent too.
			string folder = Path.Combine(this.root, "out", "deep");
			Assert.True(DirectoryHelper.CreateDirectoryWithRetry(folder));
			Assert.True(Directory.Exists(folder));
			// Creating a folder that already exists still returns true.
			Assert.True(DirectoryHelper.CreateDirectoryWithRetry(folder));
			Assert.True(DirectoryHelper.DeleteDirectoryWithRetry(Path.Combine(this.root, "out")));
			Assert.False(Directory.Exists(folder));
			// Deleting a folder that is already gone also returns true.
			Assert.True(DirectoryHelper.DeleteDirectoryWithRetry(folder));
			// A folder can't be made below a file: five tries, then false or the last exception.
			File.WriteAllText(Path.Combine(this.root, "file"), "");
			string blocked = Path.Combine(this.root, "file", "sub");
			Assert.False(DirectoryHelper.CreateDirectoryWithRetry(blocked, false));
			// With the default second argument the call throws; ThrowsAny also accepts subclasses
			// of IOException.
			Assert.ThrowsAny<IOException>(() => DirectoryHelper.CreateDirectoryWithRetry(blocked));
		}
	}
}
