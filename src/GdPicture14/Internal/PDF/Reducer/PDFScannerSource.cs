/*
 * Yes, no or unknown scanner source. The reducer configuration defaults to unknown.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum PDFScannerSource
	{
		PDFScannerSourceYes,
		PDFScannerSourceNo,
		PDFScannerSourceUnknown
	}
}
