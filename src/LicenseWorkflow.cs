/*
 * Runs four license flows from the UI: activating a permanent key, renewing a key, applying a
 * trial extension and requesting a trial key. Each shows a loading form around a LicenseKeyClient
 * call, checks the key with LicenseManager.ValidateLicenseFull, stores it with RegisterLicenseKey
 * (0 means success) and copies its status into AppInfo.CurrentLicenseStatus. The outcome is
 * reported in one message box, and AppInfo.RefreshLicenseState(false) runs on every path past the
 * input checks. The caller gets (updated, licenseResult), where licenseResult stays null if no key
 * was validated.
 */
using pdfReducer;
using pdfReducer.Common.Exceptions;
using pdfReducer.Utilities;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

internal static class LicenseWorkflow
{
	/// <summary>
	/// Only a non-empty key returned by the activation call is validated. A key with a permanent or
	/// temporary status is then stored locally, and any other status reports the validator's own
	/// error message.
	/// </summary>
	internal static async Task<ValueTuple<bool, LicenseManager.LicenseResult>> ActivateLicenseAsync(string licenseKey)
	{
		bool hasError = false;
		string message = "";
		string caption = AppContext.Localizer.GetString("message_licenseCouldNotActivate", AppContext.Configuration.LanguageForLocalization);
		// These defaults are used by every error path; a LicenseApiException may replace the
		// caption and icon with its own.
		MessageBoxIcon icon = MessageBoxIcon.Hand;
		bool updated = false;
		LicenseManager.LicenseResult licenseResult = null;
		frmLoadingScreen loadingScreen = new frmLoadingScreen();
		try
		{
			loadingScreen.Show();
			string activatedKey = await LicenseKeyClient.ActivatePermanentLicense(licenseKey);
			if (!string.IsNullOrEmpty(activatedKey))
			{
				licenseResult = LicenseManager.ValidateLicenseFull(activatedKey);
				if (licenseResult.GetStatus() == LicenseManager.LicenseStatus.PermanentLicense || licenseResult.GetStatus() == LicenseManager.LicenseStatus.TemporaryLicense)
				{
					// Any return value other than 0 is reported as a registry error, and the
					// status is not copied.
					if (LicenseManager.RegisterLicenseKey(activatedKey) == 0)
					{
						AppInfo.CurrentLicenseStatus = licenseResult.GetStatus();
						updated = true;
					}
					else
					{
						hasError = true;
						message = AppContext.Localizer.GetString("RegistryError", AppContext.Configuration.LanguageForLocalization);
					}
				}
				else
				{
					hasError = true;
					message = licenseResult.GetErrorMessage();
				}
			}
			else
			{
				// An empty reply swaps the caption for the generic error title and keeps the
				// could-not-activate text as the message.
				hasError = true;
				caption = AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization);
				message = AppContext.Localizer.GetString("message_licenseCouldNotActivate", AppContext.Configuration.LanguageForLocalization);
			}
		}
		catch (LicenseApiException ex)
		{
			hasError = true;
			message = ex.Message;
			if (!string.IsNullOrWhiteSpace(ex.Caption))
			{
				caption = ex.Caption;
			}
			icon = ex.MessageBoxIcon;
		}
		catch (Exception ex2)
		{
			// Any other failure keeps the default caption and hand icon and shows only the
			// exception text.
			hasError = true;
			message = ex2.Message;
		}
		finally
		{
			// Closing the loading form in finally dismisses it on every path before any message
			// box is shown.
			loadingScreen.Close();
			if (hasError)
			{
				MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
			}
			if (updated)
			{
				MessageBox.Show(AppContext.Localizer.GetString("message_LicenseUpdated", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("Confirmation", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			AppInfo.RefreshLicenseState(false);
		}
		return new ValueTuple<bool, LicenseManager.LicenseResult>(updated, licenseResult);
	}

	internal static async Task<ValueTuple<bool, LicenseManager.LicenseResult>> RenewLicenseAsync(string licenseKey)
	{
		LicenseManager.LicenseResult licenseResult = null;
		// A key that LicenseManager reports as locally registered is rejected before any
		// validation or server call, and this early return skips RefreshLicenseState.
		if (LicenseManager.IsLocallyRegistered(licenseKey))
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_DeregisteredLicenseInvalid", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return new ValueTuple<bool, LicenseManager.LicenseResult>(false, licenseResult);
		}
		bool hasError = false;
		string message = "";
		string caption = AppContext.Localizer.GetString("message_FailedLicenseUpdated", AppContext.Configuration.LanguageForLocalization);
		MessageBoxIcon icon = MessageBoxIcon.Hand;
		bool updated = false;
		// Validation runs locally first, so the loading form and the registration call are reached
		// only for a temporary or permanent key. For any other status the validator's message is
		// used, or the localized invalid-key text when that message is blank.
		licenseResult = LicenseManager.ValidateLicenseFull(licenseKey);
		frmLoadingScreen loadingScreen = new frmLoadingScreen();
		if (licenseResult.GetStatus() != LicenseManager.LicenseStatus.TemporaryLicense && licenseResult.GetStatus() != LicenseManager.LicenseStatus.PermanentLicense)
		{
			hasError = true;
			if (!string.IsNullOrWhiteSpace(licenseResult.GetErrorMessage()))
			{
				message = licenseResult.GetErrorMessage();
			}
			else
			{
				message = AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization);
			}
		}
		else
		{
			loadingScreen.Show();
			try
			{
				// The server must accept the registration before the key is written locally; a
				// false reply is reported as a registration error.
				if (await LicenseKeyClient.RegisterLicenseAsync(licenseKey))
				{
					if (LicenseManager.RegisterLicenseKey(licenseKey) == 0)
					{
						AppInfo.CurrentLicenseStatus = licenseResult.GetStatus();
						updated = true;
					}
					else
					{
						hasError = true;
						message = AppContext.Localizer.GetString("RegistryError", AppContext.Configuration.LanguageForLocalization);
					}
				}
				else
				{
					hasError = true;
					message = AppContext.Localizer.GetString("message_ErrorInRegistration", AppContext.Configuration.LanguageForLocalization);
				}
			}
			catch (LicenseApiException ex)
			{
				hasError = true;
				message = ex.Message;
				if (!string.IsNullOrWhiteSpace(ex.Caption))
				{
					caption = ex.Caption;
				}
				icon = ex.MessageBoxIcon;
			}
			catch (Exception ex2)
			{
				hasError = true;
				message = ex2.Message;
			}
			finally
			{
				loadingScreen.Close();
			}
		}
		// Messages are shown after both branches so that a local validation failure, which never
		// enters the try block, is reported too.
		if (hasError)
		{
			MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
		}
		else if (updated)
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_LicenseUpdated", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("Confirmation", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		AppInfo.RefreshLicenseState(false);
		return new ValueTuple<bool, LicenseManager.LicenseResult>(updated, licenseResult);
	}

	/// <summary>
	/// Sends the trial key to the extension call together with the pending license key from
	/// LicenseManager. An empty key is reported before any server call, but the loading form is
	/// already shown by then.
	/// </summary>
	internal static async Task<ValueTuple<bool, LicenseManager.LicenseResult>> ApplyTrialKeyAsync(string trialKey)
	{
		string message = "";
		bool hasError = false;
		string caption = AppContext.Localizer.GetString("message_FailedLicenseUpdated", AppContext.Configuration.LanguageForLocalization);
		MessageBoxIcon icon = MessageBoxIcon.Hand;
		bool updated = false;
		LicenseManager.LicenseResult licenseResult = null;
		frmLoadingScreen loadingScreen = new frmLoadingScreen();
		try
		{
			loadingScreen.Show();
			if (!string.IsNullOrEmpty(trialKey))
			{
				// When the extension call returns false no flag is set, so no message box appears
				// and (false, null) is returned.
				if (await LicenseKeyClient.ExtendTrialAsync(trialKey, LicenseManager.GetPendingLicenseKey()))
				{
					licenseResult = LicenseManager.ValidateLicenseFull(trialKey);
					// Only a temporary status is accepted. A permanent key here goes to the error
					// branch with the validator's message or the invalid-key text.
					if (licenseResult.GetStatus() == LicenseManager.LicenseStatus.TemporaryLicense)
					{
						if (LicenseManager.RegisterLicenseKey(trialKey) == 0)
						{
							AppInfo.CurrentLicenseStatus = licenseResult.GetStatus();
							updated = true;
						}
						else
						{
							hasError = true;
							message = AppContext.Localizer.GetString("RegistryError", AppContext.Configuration.LanguageForLocalization);
						}
					}
					else
					{
						hasError = true;
						if (!string.IsNullOrWhiteSpace(licenseResult.GetErrorMessage()))
						{
							message = licenseResult.GetErrorMessage();
						}
						else
						{
							message = AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization);
						}
					}
				}
			}
			else
			{
				hasError = true;
				message = AppContext.Localizer.GetString("message_EnterTrialKey", AppContext.Configuration.LanguageForLocalization);
			}
		}
		catch (LicenseApiException ex)
		{
			hasError = true;
			message = ex.Message;
			if (!string.IsNullOrWhiteSpace(ex.Caption))
			{
				caption = ex.Caption;
			}
			icon = ex.MessageBoxIcon;
		}
		catch (Exception ex2)
		{
			hasError = true;
			message = ex2.Message;
		}
		finally
		{
			loadingScreen.Close();
		}
		if (hasError)
		{
			MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
		}
		else if (updated)
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_LicenseUpdated", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("Confirmation", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		AppInfo.RefreshLicenseState(false);
		return new ValueTuple<bool, LicenseManager.LicenseResult>(updated, licenseResult);
	}

	/// <summary>
	/// Email and name are checked before the loading form opens. If either fails, one combined
	/// message is shown and (false, null) is returned without refreshing the license state.
	/// </summary>
	internal static async Task<ValueTuple<bool, LicenseManager.LicenseResult>> RequestTrialKeyAsync(string email, string name)
	{
		LicenseManager.LicenseResult licenseResult = null;
		if (!EmailUtils.IsValidEmail(email) || name.Length == 0)
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_EmailOrNameInvalid", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return new ValueTuple<bool, LicenseManager.LicenseResult>(false, licenseResult);
		}
		bool hasError = false;
		string message = "";
		string caption = AppContext.Localizer.GetString("message_couldNotGetTrialKey", AppContext.Configuration.LanguageForLocalization);
		MessageBoxIcon icon = MessageBoxIcon.Hand;
		bool updated = false;
		frmLoadingScreen loadingScreen = new frmLoadingScreen();
		try
		{
			loadingScreen.Show();
			// This call takes the name first and the email second, the reverse of this method's
			// parameter order.
			string trialKey = await LicenseKeyClient.RequestTrialAsync(name, email);
			if (!string.IsNullOrEmpty(trialKey))
			{
				licenseResult = LicenseManager.ValidateLicenseFull(trialKey);
				// A returned key with any other status sets neither flag, so no message box
				// appears and licenseResult is returned as validated.
				if (licenseResult.GetStatus() == LicenseManager.LicenseStatus.PermanentLicense || licenseResult.GetStatus() == LicenseManager.LicenseStatus.TemporaryLicense)
				{
					if (LicenseManager.RegisterLicenseKey(trialKey) == 0)
					{
						AppInfo.CurrentLicenseStatus = licenseResult.GetStatus();
						updated = true;
					}
					else
					{
						hasError = true;
						message = AppContext.Localizer.GetString("RegistryError", AppContext.Configuration.LanguageForLocalization);
					}
				}
			}
			else
			{
				hasError = true;
				message = AppContext.Localizer.GetString("message_ErrorObtainRegistrationKey", AppContext.Configuration.LanguageForLocalization);
			}
		}
		catch (LicenseApiException ex)
		{
			hasError = true;
			message = ex.Message;
			if (!string.IsNullOrWhiteSpace(ex.Caption))
			{
				caption = ex.Caption;
			}
			icon = ex.MessageBoxIcon;
		}
		catch (Exception ex2)
		{
			hasError = true;
			message = ex2.Message;
		}
		finally
		{
			loadingScreen.Close();
			if (hasError)
			{
				MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
			}
			else if (updated)
			{
				MessageBox.Show(AppContext.Localizer.GetString("message_LicenseUpdated", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("Confirmation", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			AppInfo.RefreshLicenseState(false);
		}
		return new ValueTuple<bool, LicenseManager.LicenseResult>(updated, licenseResult);
	}
}
