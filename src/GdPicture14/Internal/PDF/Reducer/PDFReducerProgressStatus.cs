/*
 * Progress stages of a reduction run. Idle is the zero value and therefore the default.
 */
namespace GdPicture14.Internal.PDF.Reducer
{
	internal enum PDFReducerProgressStatus
	{
		Idle,
		WorkStart,
		FileProcessingStart,
		PageProcessingStart,
		FileReductionComplete,
		ReductionRatioUpdate,
		Exit,
		WorkComplete
	}
}
