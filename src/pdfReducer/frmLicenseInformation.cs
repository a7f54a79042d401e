/*
 * Shows the state of a license key in read-only fields and lets the user deregister it, refresh
 * its activation counts or open the registration dialog. Initialise either validates the key
 * through LicenseManager or treats it as deregistered, and both paths end in updateDisplay, which
 * fills the text boxes and enables or disables the buttons and the refresh link. Deregistration
 * first records the key locally, then asks LicenseKeyClient to deregister it, and removes the
 * local record again if the server reports failure. The register dialog's FormClosed handler reads
 * the fRegister field, so that field must point at the dialog while it is open.
 */
using pdfReducer.LicenseApi;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Orpalis.Globals.Localization;

namespace pdfReducer
{
    public partial class frmLicenseInformation : Form
    {

        /// <summary>
        /// Assigned by btUpdateLicense_Click's using statement and read by fRegister_FormClosed,
        /// which runs during ShowDialog, before the using block disposes the dialog.
        /// </summary>
        frmRegister fRegister;
        /// <summary>
        /// Set to true for activated (evaluation) results and to false for non-activated
        /// (permanent) results in updateDisplay.
        /// </summary>
        bool allow = true;

        public frmLicenseInformation()
        {
            // If no icon can be extracted from the file named by the app domain's friendly name,
            // the form hides its icon instead of failing construction.
            try { this.Icon = Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.FriendlyName); } catch { this.ShowIcon = false; }
            InitializeComponent();
            // Must run after InitializeComponent so the controls exist; it overwrites the
            // designer's English texts.
            setLocalizedLabels();
        }
        /// <summary>
        /// Localize labels within the form
        /// </summary>
        private void setLocalizedLabels()
        {
            // Every text is looked up with a key built from "label_" plus the control or form
            // name, in the configured language.
            this.Text = AppContext.Localizer.GetString("label_frmLicenseInformation", AppContext.Configuration.LanguageForLocalization);
            lbLicenseKey.Text = AppContext.Localizer.GetString("label_lbLicenseKey", AppContext.Configuration.LanguageForLocalization);
            lbBoundTo.Text = AppContext.Localizer.GetString("label_lbBoundTo", AppContext.Configuration.LanguageForLocalization);
            lbLicenseStatus.Text = AppContext.Localizer.GetString("label_lbLicenseStatus", AppContext.Configuration.LanguageForLocalization);
            lbLicenseType.Text = AppContext.Localizer.GetString("label_lbLicenseType", AppContext.Configuration.LanguageForLocalization);
            lbExpiration.Text = AppContext.Localizer.GetString("label_lbExpiration", AppContext.Configuration.LanguageForLocalization);
            lbActivationKey.Text = AppContext.Localizer.GetString("label_lbActivationKey", AppContext.Configuration.LanguageForLocalization);
            lbActivations.Text = AppContext.Localizer.GetString("label_lbActivations", AppContext.Configuration.LanguageForLocalization);
            llbRefreshInfo.Text = AppContext.Localizer.GetString("label_llbRefreshInfo", AppContext.Configuration.LanguageForLocalization);
            btDeregister.Text = AppContext.Localizer.GetString("label_btDeregister", AppContext.Configuration.LanguageForLocalization);
            btUpdateLicense.Text = AppContext.Localizer.GetString("label_btUpdateLicense", AppContext.Configuration.LanguageForLocalization);

        }


        /// <summary>
        /// Initialises the form with the license status and properties
        /// </summary>
        /// <param name="licenseKey"></param>
        public void Initialise(string licenseKey)
        {
            // A null, empty or whitespace key puts the no-license message, with the update hint
            // formatted into it, in the status box and disables refresh and deregister. Update
            // License stays enabled and the other fields stay blank.
            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                this.txtLicenseStatus.Text = string.Format(AppContext.Localizer.GetString("message_NoLicenseKey", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("message_UpdateLicense", AppContext.Configuration.LanguageForLocalization));
                llbRefreshInfo.Enabled = false;
                btDeregister.Enabled = false;
                return;
            }

            // The literal "DEREGISTERED" in any letter case, or a key LicenseManager reports as
            // locally registered, is shown as deregistered without full validation. Any other key
            // is validated.
            if (!licenseKey.Equals("DEREGISTERED", StringComparison.OrdinalIgnoreCase) && !LicenseManager.IsLocallyRegistered(licenseKey))
            {
                var license = LicenseManager.ValidateLicenseFull(licenseKey);
                updateDisplay(license);
            }
            else
            {
                processDeregisteredLicense(licenseKey);
            }

        }

        /// <summary>
        /// Asynchronusly Deregisters the current license
        /// </summary>
        /// <returns></returns>
        private async Task DeregisterLicenseAsync()
        {

            // Any answer other than Yes returns before anything is contacted or changed.
            if (MessageBox.Show(AppContext.Localizer.GetString("message_DeregisterCurrentKey", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("Confirmation", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            try
            {
                // The key to deregister comes from LicenseManager's pending key, not from the key
                // shown in txtLicenseKey.
                string licenseKey = LicenseManager.GetPendingLicenseKey();

                if (string.IsNullOrWhiteSpace(licenseKey))
                {
                    MessageBox.Show(AppContext.Localizer.GetString("message_NoLicenseToDeregister", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("CriticalError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                bool isDeregisterSuccessful = false;
                string DeregisterError = "";

                frmLoadingScreen f = new frmLoadingScreen();

                try
                {
                    f.Show();

                    // If adding the local record throws, its message is kept and the server is
                    // never called. isDeregisterSuccessful then stays false, so the failure box
                    // shows that message.
                    bool isLocalLicenseAdded = false;
                    try
                    {
                        isLocalLicenseAdded = LicenseManager.AddLocalLicense(licenseKey);
                    }
                    catch (Exception ex)
                    {
                        DeregisterError = ex.Message;
                    }

                    if (isLocalLicenseAdded)
                    {
                        // On success the form shows the key as deregistered, the registered key is
                        // cleared, the app license state is refreshed and the edition is set to
                        // Unregistered, in that order.
                        isDeregisterSuccessful = await LicenseKeyClient.DeregisterLicenseAsync(licenseKey);

                        if (isDeregisterSuccessful)
                        {
                            processDeregisteredLicense(licenseKey);
                            LicenseManager.RegisterLicenseKey("");
                            AppInfo.RefreshLicenseState(false);
                            AppInfo.SetEdition(AppInfo.StateChange.Unregistered);
                        }
                        else
                        {
                            // When the server reports failure, the local record added above is
                            // removed again. If that removal throws, its message is shown in the
                            // failure box.
                            try
                            {
                                LicenseManager.RemoveLocalLicense(licenseKey);
                            }
                            catch (Exception ex)
                            {
                                DeregisterError = ex.Message;
                            }
                        }
                    }
                }
                finally
                {
                    // The loading screen closes on every path, including exceptions, before any
                    // message box from this method appears.
                    f.Close();
                }
                // Reached with false when AddLocalLicense returned false (DeregisterError stays
                // empty), when it threw, or when the server returned false.
                if (isDeregisterSuccessful == false)
                {
                    MessageBox.Show(AppContext.Localizer.GetString("message_DeregisterFailed", AppContext.Configuration.LanguageForLocalization) + Environment.NewLine + DeregisterError, AppContext.Localizer.GetString("CriticalError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception)
            {
                // Catches anything the inner blocks let escape, such as a throwing server call or
                // GetPendingLicenseKey, and reports it with a connection hint.
                MessageBox.Show(AppContext.Localizer.GetString("message_DeregisterFailedCheckInternet", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("CriticalError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Process the deregistered license key
        /// </summary>
        /// <param name="licenseKey"></param>
        private void processDeregisteredLicense(string licenseKey)
        {
            // Only the key and the deregistered flag are set. Every other value keeps what
            // LicenseResult's constructor gives it, and updateDisplay's branches test those
            // values.
            var license = new LicenseManager.LicenseResult();
            license.SetLicenseKey(licenseKey);
            license.SetDeregistered(true);
            updateDisplay(license);

            AppInfo.CurrentLicenseStatus = LicenseManager.LicenseStatus.Registered;
            AppInfo.RefreshLicenseState(false);
        }

        /// <summary>
        /// Updates the license information in the form
        /// </summary>
        /// <param name="state"></param>
        private void updateDisplay(LicenseManager.LicenseResult state)
        {
            // The refresh link starts disabled. Only the permanent-license branch below enables
            // it.
            llbRefreshInfo.Enabled = false;

            txtLicenseKey.Text = state.GetLicenseKey();
            txtBoundTo.Text = state.GetComputerId();



            // Checked first. An activated, evaluation-locked result shows Expired in red, enables
            // Update License and disables Deregister. If that result is also valid while the app
            // status is not Expired, the block below still writes "Evaluation" and an expiry date,
            // so the status reads Expired beside a dated evaluation.
            if (state.GetActivated() && state.GetEvaluationLock() == true)
            {
                txtLicenseStatus.Text = AppContext.Localizer.GetString("Expired", AppContext.Configuration.LanguageForLocalization);
                txtLicenseStatus.ForeColor = Color.Red;
                btUpdateLicense.Enabled = true;
                btDeregister.Enabled = false;
            }
            else if (state.GetValid() && AppInfo.CurrentLicenseStatus != LicenseManager.LicenseStatus.Expired)
            {
                txtLicenseStatus.Text = AppContext.Localizer.GetString("Valid", AppContext.Configuration.LanguageForLocalization);
                txtLicenseStatus.ForeColor = Color.Green;
            }
            else
            {
                txtLicenseStatus.Text = AppContext.Localizer.GetString("Invalid", AppContext.Configuration.LanguageForLocalization);
                txtLicenseStatus.ForeColor = Color.Red;
                btDeregister.Enabled = false;
            }

            // Same test as the Valid status branch. The license type, expiration and activation
            // fields are filled only for results that pass it and are cleared otherwise.
            if (state.GetValid() && AppInfo.CurrentLicenseStatus != LicenseManager.LicenseStatus.Expired)
            {
                // An activated result is shown as an evaluation. Its expiry date is formatted as
                // two-digit day, abbreviated month name and four-digit year, and activation
                // details are "N/A".
                if (state.GetActivated())
                {
                    allow = true;
                    txtLicenseType.Text = AppContext.Localizer.GetString("Evaluation", AppContext.Configuration.LanguageForLocalization);
                    txtExpiration.Text = state.GetExpiryDate().ToString("dd MMM yyyy");
                    llbRefreshInfo.Enabled = false;
                    txtActivationKey.Text = "N/A";
                    txtActivations.Text = "N/A";
                    btDeregister.Enabled = false;
                }
                else
                {
                    // A valid result that is not activated is shown as permanent. This is the only
                    // state that enables both Deregister and the refresh link and disables Update
                    // License.
                    allow = false;
                    txtLicenseType.Text = AppContext.Localizer.GetString("label_txtPermanent", AppContext.Configuration.LanguageForLocalization);
                    txtExpiration.Text = AppContext.Localizer.GetString("label_txtNeverExpires", AppContext.Configuration.LanguageForLocalization);
                    llbRefreshInfo.Enabled = true;
                    txtActivationKey.Text = "";
                    txtActivations.Text = "";
                    btDeregister.Enabled = true;
                    btUpdateLicense.Enabled = false;
                }
            }
            else
            {
                txtExpiration.Text = "";
                txtLicenseType.Text = "";
                txtActivationKey.Text = "";
                txtActivations.Text = "";
                btUpdateLicense.Enabled = true;
                btDeregister.Enabled = false;
            }

            // Applied last, so it overrides the fields set above. The suffix is appended to
            // whatever type text is already there: an invalid result with an empty type ends up
            // showing only " (" plus the localized word plus ")".
            if (state.GetDeregistered())
            {
                txtLicenseType.Text += " (" + AppContext.Localizer.GetString("label_txtDeregistered", AppContext.Configuration.LanguageForLocalization) + ")";
                txtExpiration.Text = "N/A";
                llbRefreshInfo.Enabled = false;
                txtActivationKey.Text = "N/A";
                txtActivations.Text = "N/A";
                btDeregister.Enabled = false;
            }
        }


        private string EncodeParameterValue(string strParameter)
        {
            // EscapeDataString encodes a space as %20, which is then turned into '+'. For example,
            // "a b&c" becomes "a%20b%26c" and then "a+b%26c".
            var value = Uri.EscapeDataString(strParameter);
            return value.Replace("%20", "+");
        }

        /// <summary>
        /// Asynchronously refreshes the activation information
        /// </summary>
        private async void llbRefreshInfo_Click(object sender, EventArgs e)
        {
            frmLoadingScreen f = new frmLoadingScreen();

            try
            {
                // The key is taken from the text box, trimmed, so it is whatever updateDisplay
                // last showed.
                string key = txtLicenseKey.Text.Trim();

                try
                {
                    f.Show();

                    var activationInfo = await LicenseKeyClient.GetActivationInfoAsync(key);

                    txtActivationKey.Text = activationInfo.ActivationKey;

                    // Passes the active count and the maximum allowed count, in that order, as the
                    // two arguments of the localized format string.
                    txtActivations.Text = string.Format(AppContext.Localizer.GetString("message_ActivationsCount", AppContext.Configuration.LanguageForLocalization), activationInfo.ActiveActivations.ToString(), activationInfo.MaxAllowedActivations.ToString());
                }
                finally
                {
                    // Closes the loading screen even when the request throws, before the catch
                    // below shows its message.
                    f.Close();
                }
            }
            catch
            {
                // Any exception, including one from showing the loading screen, ends here. Because
                // the handler is async void, an uncaught exception would otherwise be raised on
                // the UI thread.
                MessageBox.Show(AppContext.Localizer.GetString("message_RetrieveActivationInfoFailed", AppContext.Configuration.LanguageForLocalization) + " " + AppContext.Localizer.GetString("message_CheckInternetConnection", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("CriticalError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
       }


        /// <summary>
        /// An async void event handler. DeregisterLicenseAsync catches its own exceptions, so
        /// nothing is expected to escape here.
        /// </summary>
        private async void btDeregister_Click(object sender, EventArgs e)
        {
            await this.DeregisterLicenseAsync();

        }


        private void btUpdateLicense_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after ShowDialog returns. Its FormClosed event
            // is raised before that, so the handler reads a live object.
            using (fRegister = new frmRegister())
            {
                fRegister.FormClosed += fRegister_FormClosed;
                fRegister.ShowDialog();
            }
        }

        private void fRegister_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only a successful registration changes the display, using the LicenseInfo the dialog
            // exposes. A cancelled or failed dialog leaves this form as it was.
            if (fRegister.IsSuccessful)
            {
                //the new license information so will be displayed
                updateDisplay(fRegister.LicenseInfo);
            }
        }
    }
}
