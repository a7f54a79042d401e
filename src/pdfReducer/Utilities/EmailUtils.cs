using System.Text.RegularExpressions;

namespace pdfReducer.Utilities
{
    /// <summary>
    /// E-mail format check by pattern only; it does not confirm that the address exists.
    /// </summary>
    public static class EmailUtils
    {
        #region Fields

        /// <summary>
        /// Represents the compiled regex to use to check if a string is a valid email address.
        /// </summary>
        private static readonly Regex emailRegex = new Regex(@"^([0-9a-zA-Z]([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$", RegexOptions.Compiled);

        #endregion

        #region Methods

        public static bool IsValidEmail(string email)
        {
            return emailRegex.IsMatch(email);
        }

        #endregion
    }
}
