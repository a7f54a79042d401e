/*
 * Dialog that either requests a trial key by name and email or registers an entered key, passing
 * both to LicenseWorkflow and closing itself only when the workflow reports success. Labels are
 * built in InitializeComponent and then replaced with localized text from AppContext.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace pdfReducer;

public class frmEvalRequest : Form
{
	private IContainer components;

	private Button btSubmit;

	private Button btRegister;

	private Label lbTrialInfo;

	private Label lbName;

	private Label lbEmail;

	private Label lbRegisterKey;

	private TextBox txtName;

	private TextBox txtEmail;

	private TextBox txtKey;

	public frmEvalRequest()
	{
		try
		{
			// Uses the executable's associated icon; if extraction fails, the title bar shows
			// none.
			base.Icon = Icon.ExtractAssociatedIcon(AppDomain.CurrentDomain.FriendlyName);
		}
		catch
		{
			base.ShowIcon = false;
		}
		InitializeComponent();
		// Must follow InitializeComponent, which creates the labels and buttons it sets.
		ApplyLocalization();
	}

	public async void btSubmit_Click(object sender, EventArgs e)
	{
		// Email is trimmed and lowercased; the name is trimmed and form-escaped, so "Ann Lee" is
		// sent as "Ann+Lee".
		string email = txtEmail.Text.Trim().ToLower();
		string name = EscapeFormValue(txtName.Text.Trim());
		if ((await LicenseWorkflow.RequestTrialKeyAsync(email, name)).Item1)
		{
			Dispose();
		}
	}

	private string EscapeFormValue(string value)
	{
		return Uri.EscapeDataString(value).Replace("%20", "+");
	}

	private void ApplyLocalization()
	{
		Text = AppContext.Localizer.GetString("label_frmEvaluation", AppContext.Configuration.LanguageForLocalization);
		lbName.Text = AppContext.Localizer.GetString("label_lbYourName", AppContext.Configuration.LanguageForLocalization);
		lbEmail.Text = AppContext.Localizer.GetString("label_lbYourEmail", AppContext.Configuration.LanguageForLocalization);
		lbRegisterKey.Text = AppContext.Localizer.GetString("label_lbRegisterKey", AppContext.Configuration.LanguageForLocalization);
		lbTrialInfo.Text = AppContext.Localizer.GetString("label_lbTrialInfo", AppContext.Configuration.LanguageForLocalization);
		btSubmit.Text = AppContext.Localizer.GetString("label_btSubmit", AppContext.Configuration.LanguageForLocalization);
		btRegister.Text = AppContext.Localizer.GetString("label_registerToolStripMenuItem", AppContext.Configuration.LanguageForLocalization);
	}

	private async void btRegister_Click(object sender, EventArgs e)
	{
		// Hyphens are dropped, so "ABCD-EFGH" is checked as "ABCDEFGH".
		string key = txtKey.Text.Trim().Replace("-", "");
		if (string.IsNullOrWhiteSpace(key))
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_enterKey", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		LicenseManager.LicenseResult result = LicenseManager.ValidateLicenseBasic(key);
		bool succeeded = false;
		// Trial-type keys go to activation, non-permanent ones are rejected with a message and
		// leave succeeded false, and all other keys go to renewal.
		if (result.GetTrial())
		{
			(succeeded, result) = await LicenseWorkflow.ActivateLicenseAsync(key);
		}
		else if (result.GetNotPermanent())
		{
			MessageBox.Show(AppContext.Localizer.GetString("message_licenseKeyInvalid", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("PDFReducerError", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		else
		{
			(succeeded, result) = await LicenseWorkflow.RenewLicenseAsync(key);
		}
		// The form stays open after a rejection or a failed workflow so the user can try again.
		if (succeeded)
		{
			Dispose();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		btSubmit = new Button();
		btRegister = new Button();
		lbTrialInfo = new Label();
		lbName = new Label();
		lbEmail = new Label();
		lbRegisterKey = new Label();
		txtName = new TextBox();
		txtEmail = new TextBox();
		txtKey = new TextBox();
		SuspendLayout();
		btSubmit.Location = new Point(447, 131);
		btSubmit.Name = "btSubmit";
		btSubmit.Size = new Size(132, 27);
		btSubmit.TabIndex = 0;
		btSubmit.Text = "Submit";
		btSubmit.UseVisualStyleBackColor = true;
		btSubmit.Click += btSubmit_Click;
		btRegister.Location = new Point(447, 242);
		btRegister.Name = "btRegister";
		btRegister.Size = new Size(132, 27);
		btRegister.TabIndex = 1;
		btRegister.Text = "Register";
		btRegister.UseVisualStyleBackColor = true;
		btRegister.Click += btRegister_Click;
		lbTrialInfo.AutoSize = true;
		lbTrialInfo.Location = new Point(20, 8);
		lbTrialInfo.Name = "lbTrialInfo";
		lbTrialInfo.Size = new Size(337, 13);
		lbTrialInfo.TabIndex = 2;
		lbTrialInfo.Text = "To start your one month trial please fill the form below and click Submit";
		lbName.AutoSize = true;
		lbName.Location = new Point(20, 30);
		lbName.Name = "lbName";
		lbName.Size = new Size(63, 13);
		lbName.TabIndex = 3;
		lbName.Text = "Your Name:";
		lbEmail.AutoSize = true;
		lbEmail.Location = new Point(20, 86);
		lbEmail.Name = "lbEmail";
		lbEmail.Size = new Size(60, 13);
		lbEmail.TabIndex = 4;
		lbEmail.Text = "Your Email:";
		lbRegisterKey.AutoSize = true;
		lbRegisterKey.Location = new Point(20, 198);
		lbRegisterKey.Name = "lbRegisterKey";
		lbRegisterKey.Size = new Size(392, 13);
		lbRegisterKey.TabIndex = 5;
		lbRegisterKey.Text = "If you have an activation key or a license key, enter the key and click on Register";
		txtName.Location = new Point(23, 47);
		txtName.Name = "txtName";
		txtName.Size = new Size(556, 20);
		txtName.TabIndex = 6;
		txtEmail.Location = new Point(23, 104);
		txtEmail.Name = "txtEmail";
		txtEmail.Size = new Size(556, 20);
		txtEmail.TabIndex = 7;
		txtKey.Location = new Point(23, 215);
		txtKey.Name = "txtKey";
		txtKey.Size = new Size(556, 20);
		txtKey.TabIndex = 8;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		ClientSize = new Size(589, 293);
		Controls.Add(txtKey);
		Controls.Add(txtEmail);
		Controls.Add(txtName);
		Controls.Add(lbRegisterKey);
		Controls.Add(lbEmail);
		Controls.Add(lbName);
		Controls.Add(lbTrialInfo);
		Controls.Add(btRegister);
		Controls.Add(btSubmit);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Name = "frmEvalRequest";
		StartPosition = FormStartPosition.CenterParent;
		Text = "PDF Reducer Registration";
		ResumeLayout(false);
		PerformLayout();
		ResourceLoading.ResourceLoader.load_resources(this);
	}
}
