/*
 * Error codes for a reduction run. OK is the zero value, so a default-initialized status reads as
 * no error.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum PDFReducerErrorStatus
	{
		OK,
		GetPageImagesCount,
		MRCPostOperationsFailure,
		PageConversionFailure,
		DocumentEncrypted,
		UnexpectedError,
		DirectoryCreationFailure,
		FileOpeningFailure,
		FileOverwriteFailure,
		FileSaveFailure,
		FileCopyFailure
	}
}
