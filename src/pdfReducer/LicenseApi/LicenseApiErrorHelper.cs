/*
 * Maps numeric license service error codes to LicenseApiException instances that carry a localized
 * message, a caption and an error icon. Each message is fetched from AppContext.Localizer in the
 * configured localization language at the moment of the call. Some messages are formatted with the
 * product subtitle or a fixed argument, and some are followed by a shared contact-support
 * sentence. Unknown codes produce null rather than an exception, so callers must check the result
 * before throwing it.
 */
using System.Windows.Forms;

using pdfReducer.Common.Exceptions;
using pdfReducer.Utilities;

namespace pdfReducer.LicenseApi
{
    public static class LicenseApiErrorHelper
    {
        #region Fields

        /// <summary>
        /// Computed once, when the class is first used, so a later change of
        /// LanguageForLocalization does not re-translate this suffix even though the other messages
        /// follow it. If the template has a placeholder index above {0}, string.Format throws, and
        /// the failure surfaces as a type initialization error on first use.
        /// </summary>
        private readonly static string CONTACT_SUPPORT = string.Format(AppContext.Localizer.GetString("message_contactSupport", AppContext.Configuration.LanguageForLocalization), "https://www.vendor.example/contact/");

        #endregion

        #region Methods

        /// <summary>
        /// Codes 1000 through 1024 each produce a new exception, and every one uses the Error icon.
        /// For example, 1008 gives the missing-activation-key text, a single space, then the
        /// contact-support sentence, with an empty caption.
        /// </summary>
        public static LicenseApiException GetLocalisedException(int errorCode)
        {
            switch (errorCode)
            {
                // Codes 1000 and 1003 place the product subtitle from AppInfo into the template's
                // {0} slot.
                case 1000:
                    return new LicenseApiException(string.Format(AppContext.Localizer.GetString("message_invalidVersion", AppContext.Configuration.LanguageForLocalization), AppInfo.GetReducerProductTypeSubtitle()), string.Empty, MessageBoxIcon.Error);

                case 1001:
                    // The {0} slot is filled with a fixed literal, not with a computed product
                    // value.
                    return new LicenseApiException(string.Format(AppContext.Localizer.GetString("message_invalidEdition", AppContext.Configuration.LanguageForLocalization), "PaperScan"), string.Empty, MessageBoxIcon.Error);

                case 1002:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_productDoesNotExist", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1003:
                    return new LicenseApiException(string.Format(AppContext.Localizer.GetString("message_wrongUseOfKey", AppContext.Configuration.LanguageForLocalization), AppInfo.GetReducerProductTypeSubtitle()), string.Empty, MessageBoxIcon.Error);

                case 1004:
                    // Code 1004 formats the contact address directly into its own template instead
                    // of appending the shared suffix.
                    return new LicenseApiException(string.Format(AppContext.Localizer.GetString("message_UnknownProduct", AppContext.Configuration.LanguageForLocalization), "https://www.vendor.example/contact/"), string.Empty, MessageBoxIcon.Error);

                case 1005:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_generateActivationKeyFailure", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1006:
                    // Codes 1006, 1007, 1008, 1011, 1013 and 1014 append the shared
                    // contact-support sentence after one space.
                    return new LicenseApiException(AppContext.Localizer.GetString("message_couldNotGetTrialKey", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, string.Empty, MessageBoxIcon.Error);

                case 1007:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_exceededTrialKeyRequests", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, string.Empty, MessageBoxIcon.Error);

                case 1008:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_activationKeyNotExist", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, string.Empty, MessageBoxIcon.Error);

                case 1009:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_activationKeyBlacklisted", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1010:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_activationKeyInvalid", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1011:
                    // Code 1011 is the only case with a non-empty caption, a localized title
                    // saying the license could not be activated.
                    return new LicenseApiException(AppContext.Localizer.GetString("message_maxAllowedActivationsReached", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, AppContext.Localizer.GetString("message_licenseCouldNotActivate", AppContext.Configuration.LanguageForLocalization), MessageBoxIcon.Error);

                case 1012:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_licenseKeyBlacklisted", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1013:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_licenseKeyInvalidOrUnactivated", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, string.Empty, MessageBoxIcon.Error);

                case 1014:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_licenseKeyInvalidForComputer", AppContext.Configuration.LanguageForLocalization) + " " + CONTACT_SUPPORT, string.Empty, MessageBoxIcon.Error);

                case 1015:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1016:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_trialKeyNotAllowed", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1017:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_licenseKeyNotComputerBound", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1018:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_previousTrialKeyNotExist", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1019:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_previousTrialKeyInUse", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1020:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_trialKeyInUseOnOtherMachine", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1021:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_trialKeyInUse", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1022:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_trialKeyExpired", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1023:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_trialKeyInvalid", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                case 1024:
                    return new LicenseApiException(AppContext.Localizer.GetString("message_keyNotValidTrialExtension", AppContext.Configuration.LanguageForLocalization), string.Empty, MessageBoxIcon.Error);

                // Any code outside 1000 to 1024, such as 999 or 1025, yields null.
                default:
                    return null;
            }
        }

        #endregion
    }
}
