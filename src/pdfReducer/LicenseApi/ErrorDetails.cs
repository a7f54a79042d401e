/*
 * Data holder for one error reported by the license service, with codes, a field name and message
 * text.
 */
namespace pdfReducer.LicenseApi
{
    public class ErrorDetails
    {
        public int ErrorCode { get; set; }

        public int StatusCode { get; set; }

        public string FieldName { get; set; }

        public string Message { get; set; }
    }
}
