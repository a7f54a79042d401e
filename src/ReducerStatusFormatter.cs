/*
 * Turns the state reported by the GdPicture PDF reducer into localized progress, warning and error
 * text. Each Get…Message method looks up the localization key for the state's current status in
 * one of the StatusMessageKeys maps, fetches that template from AppContext.Localizer in the
 * configured language, and passes it to ReplaceTokens, which fills the page, document and ratio
 * placeholders from the same state. GetTimestamp stands apart and formats the current UTC time.
 */
using GdPicture14;
using GdPicture14.Internal.PDF.Reducer;
using Orpalis.Globals.Localization;
using System;
using System.Collections.Generic;
using System.Text;

internal static class ReducerStatusFormatter
{
    /// <summary>
    /// Placeholder tokens that localized templates may contain; ReplaceTokens spells the same
    /// strings out as literals, so renaming one here must be mirrored there.
    /// </summary>
    private static class StatusMessageKeys
    {
        public const string PageNumberToken = "#page_number";

        public const string PageCountToken = "#page_count";

        public const string PageImageNumberToken = "#page_image_number";

        public const string DocumentNameToken = "#document_name";

        public const string ErrorMessageToken = "#error_message";

        public const string ReductionRatioToken = "#reduction_ratio";

        /// <summary>
        /// Six progress statuses have keys here; a status with no entry makes GetProgressMessage
        /// throw KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public static readonly Dictionary<PDFReducerProgressStatus, string> ProgressMessageKeys = new Dictionary<PDFReducerProgressStatus, string>
        {
            { PDFReducerProgressStatus.WorkStart, "message_work_start" },
            { PDFReducerProgressStatus.FileProcessingStart, "message_file_processing_start" },
            { PDFReducerProgressStatus.FileReductionComplete, "message_file_reduction_complete" },
            { PDFReducerProgressStatus.PageProcessingStart, "message_page_processing_start" },
            { PDFReducerProgressStatus.Exit, "message_exit" },
            { PDFReducerProgressStatus.Idle, "message_idle" }
        };

        /// <summary>
        /// Twelve warning statuses map to keys; one missing here throws in GetWarningMessage.
        /// </summary>
        public static readonly Dictionary<PDFReducerWarningStatus, string> WarningMessageKeys = new Dictionary<PDFReducerWarningStatus, string>
        {
            { PDFReducerWarningStatus.ImageExtractionFailure, "message_image_extraction_failure" },
            { PDFReducerWarningStatus.ColorDetectionFailure, "message_color_detection_failure" },
            { PDFReducerWarningStatus.ImageResizeFailure, "message_image_resize_failure" },
            { PDFReducerWarningStatus.ImageCropFailure, "message_image_crop_failure" },
            { PDFReducerWarningStatus.ImageResolutionObtentionFailure, "message_image_resolution_obtention_failure" },
            { PDFReducerWarningStatus.ImageReplacementFailure, "message_image_replacement_failure" },
            { PDFReducerWarningStatus.MRCImageReplacementFailure, "message_mrc_image_replacement_failure" },
            { PDFReducerWarningStatus.PageSelectionFailure, "message_page_selection_failure" },
            { PDFReducerWarningStatus.FileSizeReductionFailure, "message_file_size_reduction_failure" },
            { PDFReducerWarningStatus.ImageObtentionFailure, "message_image_obtention_failure" },
            { PDFReducerWarningStatus.OriginalFileDeletionFailure, "message_original_file_deletion_failure" },
            { PDFReducerWarningStatus.BlankPagesRemovalFailure, "message_blank_page_removal_failure" }
        };

        /// <summary>
        /// Ten error statuses map to keys; GetErrorMessage throws for any other.
        /// </summary>
        public static readonly Dictionary<PDFReducerErrorStatus, string> ErrorMessageKeys = new Dictionary<PDFReducerErrorStatus, string>
        {
            { PDFReducerErrorStatus.GetPageImagesCount, "message_get_page_image_count_failure" },
            { PDFReducerErrorStatus.MRCPostOperationsFailure, "message_mrc_post_operations_failure" },
            { PDFReducerErrorStatus.PageConversionFailure, "message_page_conversion_failure" },
            { PDFReducerErrorStatus.DirectoryCreationFailure, "message_directory_creation_failure" },
            { PDFReducerErrorStatus.FileOpeningFailure, "message_file_opening_failure" },
            { PDFReducerErrorStatus.FileOverwriteFailure, "message_file_overwrite_failure" },
            { PDFReducerErrorStatus.FileSaveFailure, "message_file_save_failure" },
            { PDFReducerErrorStatus.FileCopyFailure, "message_file_copy_failure" },
            { PDFReducerErrorStatus.DocumentEncrypted, "message_document_encrypted_failure" },
            { PDFReducerErrorStatus.UnexpectedError, "message_unexpected_error_failure" }
        };
    }

    /// <summary>
    /// Uses a StringBuilder for the five values every state supplies, then the plain string for the
    /// error part, which depends on whether the state carries error text.
    /// </summary>
    private static string ReplaceTokens(string template, PDFReducerWorkerState state)
    {
        StringBuilder stringBuilder = new StringBuilder(template);
        // Each Replace swaps every occurrence, e.g. "Page #page_number of #page_count" with page 3
        // of 10 gives "Page 3 of 10"; a template lacking a token is unaffected by that step.
        StringBuilder value = stringBuilder.Replace("#page_image_number", state.ProcessedPageImageNumber.ToString()).Replace("#page_number", state.ProcessedDocumentPageNumber.ToString()).Replace("#document_name", state.ProcessedDocumentName.ToString()).Replace("#page_count", state.ProcessedDocumentPagesCount.ToString()).Replace("#reduction_ratio", state.ProcessedDocumentReductionRatio.ToString());
        string result = value.ToString();
        // With error text, #error_message is filled in; without it, the localized texts for
        // message_status and message_exception_message are deleted from the result wherever they
        // occur.
        if (!string.IsNullOrEmpty(state.ErrorText))
        {
            result = result.Replace("#error_message", state.ErrorText);
        }
        else
        {
            // These lookups use the same configured language as the template, so the removed text
            // matches what the template was localized with.
            result = result.Replace(AppContext.Localizer.GetString("message_status", AppContext.Configuration.LanguageForLocalization), string.Empty);
            result = result.Replace(AppContext.Localizer.GetString("message_exception_message", AppContext.Configuration.LanguageForLocalization), string.Empty);
        }
        return result;
    }

    public static string GetTimestamp()
    {
        // "r" is the RFC 1123 pattern. It labels the time GMT with no conversion, so UTC is given.
        return string.Format("{0:r}", DateTime.UtcNow);
    }

    /// <summary>
    /// The three getters differ only in which status field and map they use; all share
    /// ReplaceTokens, so every token works in progress, warning and error templates alike.
    /// </summary>
    public static string GetProgressMessage(PDFReducerWorkerState state)
    {
        return ReplaceTokens(AppContext.Localizer.GetString(StatusMessageKeys.ProgressMessageKeys[state.ProgressStatus], AppContext.Configuration.LanguageForLocalization), state);
    }

    public static string GetWarningMessage(PDFReducerWorkerState state)
    {
        return ReplaceTokens(AppContext.Localizer.GetString(StatusMessageKeys.WarningMessageKeys[state.WarningStatus], AppContext.Configuration.LanguageForLocalization), state);
    }

    public static string GetErrorMessage(PDFReducerWorkerState state)
    {
        return ReplaceTokens(AppContext.Localizer.GetString(StatusMessageKeys.ErrorMessageKeys[state.ErrorStatus], AppContext.Configuration.LanguageForLocalization), state);
    }
}
