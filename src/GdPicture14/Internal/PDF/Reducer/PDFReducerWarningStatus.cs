/*
 * Warning codes for a reduction run, kept in their own enum apart from the error codes. OK is
 * zero, so an unset warning reads as none.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum PDFReducerWarningStatus
	{
		OK,
		ImageExtractionFailure,
		ColorDetectionFailure,
		ImageResizeFailure,
		ImageCropFailure,
		ImageResolutionObtentionFailure,
		ImageReplacementFailure,
		MRCImageReplacementFailure,
		PageSelectionFailure,
		ImageObtentionFailure,
		FileSizeReductionFailure,
		OriginalFileDeletionFailure,
		BlankPagesRemovalFailure
	}
}
