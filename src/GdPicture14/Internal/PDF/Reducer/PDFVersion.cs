/*
 * Output PDF version choices. The zero value is PdfVersionRetainExisting, while the configuration
 * default is PdfVersion15.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum PDFVersion
	{
		PdfVersionRetainExisting,
		PdfVersion14,
		PdfVersion15,
		PdfVersion16,
		PdfVersion17
	}
}
