namespace GdPicture14.Internal.PDF.Reducer
{
	/// <summary>
	/// What the reduction worker reports: its statuses and the document, page and image it is at.
	/// ReducerStatusFormatter fills its status texts from these values.
	/// </summary>
	internal sealed class PDFReducerWorkerState
	{
		public PDFReducerProgressStatus ProgressStatus { get; set; }

		public PDFReducerWarningStatus WarningStatus { get; set; }

		public PDFReducerErrorStatus ErrorStatus { get; set; }

		public string ProcessedDocumentName { get; set; }

		public int ProcessedDocumentPageNumber { get; set; }

		public int ProcessedDocumentPagesCount { get; set; }

		public int ProcessedPageImageNumber { get; set; }

		public double ProcessedDocumentReductionRatio { get; set; }

		public string ErrorText { get; set; }
	}
}
