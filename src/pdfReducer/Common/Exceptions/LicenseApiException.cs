/*
 * Exception carrying what a message box needs to report a license service error: the message plus
 * a caption and an icon, both read-only once constructed.
 */
using System;
using System.Windows.Forms;

namespace pdfReducer.Common.Exceptions
{
    public class LicenseApiException : Exception
    {
        #region Fields

        private readonly string caption;
        /// <summary>
        /// A new MessageBoxIcon() is the enum's zero value, MessageBoxIcon.None, which is what the
        /// parameterless constructor leaves in place along with a null caption.
        /// </summary>
        private readonly MessageBoxIcon messageBoxIcon = new MessageBoxIcon();

        #endregion

        #region Properties

        public string Caption
        {
            get
            {
                return caption;
            }
        }

        public MessageBoxIcon MessageBoxIcon
        {
            get
            {
                return messageBoxIcon;
            }
        }

        #endregion

        #region Constructors

        public LicenseApiException() : base()
        {
        }

        /// <summary>
        /// Sets caption and icon once; Message comes from the base class.
        /// </summary>
        public LicenseApiException(string message, string caption, MessageBoxIcon messageBoxIcon) : base(message)
        {
            this.caption = caption;
            this.messageBoxIcon = messageBoxIcon;
        }

        /// <summary>
        /// Same as the three-argument form, but also keeps the underlying failure as
        /// InnerException.
        /// </summary>
        public LicenseApiException(string message, string caption, MessageBoxIcon messageBoxIcon, Exception innerException) : base(message, innerException)
        {
            this.caption = caption;
            this.messageBoxIcon = messageBoxIcon;
        }

        #endregion
    }
}
