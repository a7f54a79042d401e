/*
 * Data holder for an activation key and its used versus allowed activation counts.
 */
namespace pdfReducer.LicenseApi
{
    public class ActivationInfo
    {
        public string ActivationKey { get; set; }

        public int ActiveActivations { get; set; }

        public int MaxAllowedActivations { get; set; }
    }
}
