/*
 * Collects an activation or license key and routes it through one of three asynchronous license
 * workflows, chosen by what LicenseManager.ValidateLicenseBasic reports about the key. The click
 * handler strips surrounding whitespace and all hyphens, and rejects blank or invalid keys with an
 * error box. It then stores the chosen workflow's success flag and license result in IsSuccessful
 * and LicenseInfo. The form closes itself only on success, so a caller can read those two
 * properties after it closes.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using pdfReducer.Properties;

namespace pdfReducer
{
	public class frmRegister : Form
	{
		private bool isSuccessful;

		private LicenseManager.LicenseResult licenseResult;

		private System.ComponentModel.IContainer components;

		private Label lbLicenseKey;

		private Button btRegister;

		private TextBox txtLicenseKey;

		/// <summary>
		/// Set only by the register handler, and false until a workflow reports success.
		/// </summary>
		internal bool IsSuccessful
		{
			get
			{
				return this.isSuccessful;
			}
			private set
			{
				this.isSuccessful = value;
			}
		}

		internal LicenseManager.LicenseResult LicenseInfo
		{
			get
			{
				return this.licenseResult;
			}
			private set
			{
				this.licenseResult = value;
			}
		}

		public frmRegister()
		{
			try
			{
                // Uses the icon associated with the file named by the domain's friendly name. If
                // extraction throws, the form hides its icon instead of failing to open.
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.FriendlyName);
            }
			catch
			{
				this.ShowIcon = false;
			}
			this.InitializeComponent();
			this.ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			this.Text = AppContext.Localizer.GetString("label_frmRegister", AppContext.Configuration.LanguageForLocalization);
			this.btRegister.Text = AppContext.Localizer.GetString("label_btRegister", AppContext.Configuration.LanguageForLocalization);
			this.lbLicenseKey.Text = AppContext.Localizer.GetString("label_lbLicenseKey", AppContext.Configuration.LanguageForLocalization);
		}

		private async void btRegister_Click(object sender, EventArgs e)
		{
            // Example: " ABCD-EFGH " becomes "ABCDEFGH", and every check and workflow below
            // receives the key without hyphens.
            string regKey = this.txtLicenseKey.Text.Trim().Replace("-", "");
			if (string.IsNullOrWhiteSpace(regKey))
			{
				MessageBox.Show(AppContext.Localizer.GetString("message_enterKey", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

            LicenseManager.LicenseResult licenseInfo = LicenseManager.ValidateLicenseBasic(regKey);
			// Check whether key is legit
			if (!licenseInfo.GetValid())
            {
				MessageBox.Show(AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
            // Trial-flagged keys go to activation. Otherwise, non-permanent keys are accepted only
            // while the current status is Evaluation and the key reports a feature, and permanent
            // keys go to renewal.
            if (licenseInfo.GetTrial())
            {
				(bool, LicenseManager.LicenseResult) activationResult = await LicenseWorkflow.ActivateLicenseAsync(regKey);
				this.IsSuccessful = activationResult.Item1;
				this.LicenseInfo = activationResult.Item2;
			}
			else
			{
				if (licenseInfo.GetNotPermanent())
				{
					if (AppInfo.CurrentLicenseStatus == LicenseManager.LicenseStatus.Evaluation && licenseInfo.GetHasFeature())
					{
						// Applying this key also requires a pending key to be stored already.
						// Without one, the handler stops with an error and leaves IsSuccessful and
						// LicenseInfo unchanged.
						if (string.IsNullOrWhiteSpace(LicenseManager.GetPendingLicenseKey()))
						{
							MessageBox.Show(AppContext.Localizer.GetString("message_FailedUpdateLicense", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return;
						}

						(bool, LicenseManager.LicenseResult) updateResult = await LicenseWorkflow.ApplyTrialKeyAsync(regKey);
						this.IsSuccessful = updateResult.Item1;
						this.LicenseInfo = updateResult.Item2;
					}
					else
					{
						// IsSuccessful is not set on this path, so the check below leaves the form
						// open for another attempt.
						MessageBox.Show(AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				else
				{
					(bool, LicenseManager.LicenseResult) updateResult = await LicenseWorkflow.RenewLicenseAsync(regKey);
					this.IsSuccessful = updateResult.Item1;
					this.LicenseInfo = updateResult.Item2;
				}
			}
			// A failed workflow keeps the form open, so the user can correct the key and retry.
			if (this.IsSuccessful)
			{
				base.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbLicenseKey = new Label();
			this.btRegister = new Button();
			this.txtLicenseKey = new TextBox();
			base.SuspendLayout();
			this.lbLicenseKey.AutoSize = true;
			this.lbLicenseKey.Location = new System.Drawing.Point(11, 13);
			this.lbLicenseKey.Name = "lbLicenseKey";
			this.lbLicenseKey.Size = new System.Drawing.Size(148, 13);
			this.lbLicenseKey.TabIndex = 0;
			this.lbLicenseKey.Text = "Activation Key or License Key";
			this.btRegister.Location = new System.Drawing.Point(380, 56);
			this.btRegister.Name = "btRegister";
			this.btRegister.Size = new System.Drawing.Size(75, 23);
			this.btRegister.TabIndex = 1;
			this.btRegister.Text = "Register";
			this.btRegister.UseVisualStyleBackColor = true;
			this.btRegister.Click += this.btRegister_Click;
			this.txtLicenseKey.Location = new System.Drawing.Point(16, 30);
			this.txtLicenseKey.Name = "txtLicenseKey";
			this.txtLicenseKey.Size = new System.Drawing.Size(439, 20);
			this.txtLicenseKey.TabIndex = 2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(470, 92);
			base.Controls.Add(this.txtLicenseKey);
			base.Controls.Add(this.btRegister);
			base.Controls.Add(this.lbLicenseKey);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Name = "frmRegister";
			StartPosition = FormStartPosition.CenterParent;
			Text = "PaperScan Registration";
			base.ResumeLayout(false);
			base.PerformLayout();
            ResourceLoading.ResourceLoader.load_resources(this);
        }
	}
}
