/*
 * A dialog announcing a new version offers four paths: ignore it, open the download page, read the
 * change log, or download and install it in place. The in-place path confirms first, locks the
 * buttons and downloads the installer asynchronously to a temp file while the progress bar tracks
 * it. When the download completes, the controls are unlocked, success is judged, and on success
 * the installer path and install-on-exit flag go to AppInfo. Localized texts replace the designer
 * defaults in the constructor, and the [VERSION] placeholder is filled on Load.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace pdfReducer;

public class frmNewMajorVersion : Form
{
	private IContainer components;

	internal TextBox txtNewVersion;

	internal LinkLabel lkChangeLog;

	internal Button btnNotNow;

	internal Button btnGoToDownloadPage;

	internal CheckBox chkAutoCheckVersion;

	private Button btnUpdateNow;

	private ProgressBar progressBar1;

	/// <summary>
	/// A new GUID per form instance gives each dialog its own temp file, and the same path serves
	/// the download, the existence check and the handoff to AppInfo.
	/// </summary>
	private readonly string installerPath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".exe";

	/// <summary>
	/// Every completion overwrites this before reading it, so its initial value is never used.
	/// </summary>
	private bool downloadSucceeded = true;

	public frmNewMajorVersion()
	{
		InitializeComponent();
		// Must follow InitializeComponent, because it writes into controls created there and
		// overrides their designer texts.
		ApplyLocalization();
	}

	private void ApplyLocalization()
	{
		Text = AppContext.Localizer.GetString("label_frmNewMajorVersion", AppContext.Configuration.LanguageForLocalization);
		lkChangeLog.Text = AppContext.Localizer.GetString("label_lkChangeLog", AppContext.Configuration.LanguageForLocalization);
		btnGoToDownloadPage.Text = AppContext.Localizer.GetString("label_btnGoToDownloadPage", AppContext.Configuration.LanguageForLocalization);
		btnNotNow.Text = AppContext.Localizer.GetString("label_btnNotNow", AppContext.Configuration.LanguageForLocalization);
		btnUpdateNow.Text = AppContext.Localizer.GetString("label_btnDownloadNewMajor", AppContext.Configuration.LanguageForLocalization);
		chkAutoCheckVersion.Text = AppContext.Localizer.GetString("label_chkAutoCheckVersion", AppContext.Configuration.LanguageForLocalization);
		// This text still holds the [VERSION] placeholder until Load substitutes the configured
		// version.
		txtNewVersion.Text = AppContext.Localizer.GetString("label_txtNewVersion", AppContext.Configuration.LanguageForLocalization);
	}

	private void frmNewMajorVersion_Load(object sender, EventArgs e)
	{
		txtNewVersion.Text = txtNewVersion.Text.Replace("[VERSION]", AppContext.Configuration.LastVersion);
		progressBar1.Visible = false;
		// Setting Checked may raise CheckedChanged, which only writes the same value back to
		// configuration.
		chkAutoCheckVersion.Checked = AppContext.Configuration.CheckForUpdates;
	}

	private void btnNotNow_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void btnGoToDownloadPage_Click(object sender, EventArgs e)
	{
		Process.Start("https://pdfreducer.vendor.example/download/");
		Close();
	}

	private void lkChangeLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		Process.Start("https://pdfreducer.vendor.example/history/");
	}

	private void chkAutoCheckVersion_CheckedChanged(object sender, EventArgs e)
	{
		// Writes through at once, so the choice persists even if the dialog is dismissed by
		// another button.
		AppContext.Configuration.CheckForUpdates = chkAutoCheckVersion.Checked;
	}

	private void btnUpdateNow_Click(object sender, EventArgs e)
	{
		if (MessageBox.Show(AppContext.Localizer.GetString("majorInstallInfo", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("majorInstallInfoTitle", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
		{
			// Disabling the buttons blocks a second download and keeps the two close buttons inert
			// while this one runs.
			btnGoToDownloadPage.Enabled = false;
			btnNotNow.Enabled = false;
			btnUpdateNow.Enabled = false;
			progressBar1.Visible = true;
			txtNewVersion.Text = AppContext.Localizer.GetString("downloadInProgress", AppContext.Configuration.LanguageForLocalization);
			// Disposed in the completion handler rather than here, since DownloadFileAsync returns
			// before the transfer ends.
			WebClient webClient = new WebClient();
			webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
			webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
			webClient.DownloadFileAsync(new Uri(AppInfo.UpdateServerUrl + "download/pdfreducerpro4.exe"), installerPath);
		}
	}

	private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		// ProgressPercentage runs 0 to 100, matching the bar's default range.
		progressBar1.Value = e.ProgressPercentage;
	}

	private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		((WebClient)sender).Dispose();
		btnGoToDownloadPage.Enabled = true;
		btnNotNow.Enabled = true;
		btnUpdateNow.Enabled = true;
		progressBar1.Visible = false;
		// Rebuilds the prompt from the localized source, because the in-progress message replaced
		// the earlier substituted text.
		txtNewVersion.Text = AppContext.Localizer.GetString("label_txtNewVersion", AppContext.Configuration.LanguageForLocalization).Replace("[VERSION]", AppContext.Configuration.LastVersion);
		// Success needs no cancel, no error and the file present on disk; any network error yields
		// false.
		if (!e.Cancelled && e.Error == null)
		{
			if (File.Exists(installerPath))
			{
				downloadSucceeded = true;
			}
			else
			{
				downloadSucceeded = false;
			}
		}
		else
		{
			downloadSucceeded = false;
		}
		if (downloadSucceeded)
		{
			// Records the path even if the user then cancels, but installation is flagged only on
			// OK.
			AppInfo.UpdateInstallerPath = installerPath;
			if (MessageBox.Show(AppContext.Localizer.GetString("updateReady", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("updateReadyTitle", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				AppInfo.InstallUpdateOnExit = true;
				Close();
			}
		}
		else
		{
			// Buttons are already re-enabled, so the user can retry or choose another path.
			MessageBox.Show(AppContext.Localizer.GetString("downloadFailed", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("downloadFailedTitle", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// InitializeComponent never creates components, so this branch stays idle unless the
		// designer code adds it.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out the controls with layout suspended; their English texts are only
	/// defaults until ApplyLocalization runs.
	/// </summary>
	private void InitializeComponent()
	{
		txtNewVersion = new TextBox();
		lkChangeLog = new LinkLabel();
		btnNotNow = new Button();
		btnGoToDownloadPage = new Button();
		chkAutoCheckVersion = new CheckBox();
		btnUpdateNow = new Button();
		progressBar1 = new ProgressBar();
		SuspendLayout();
		txtNewVersion.BorderStyle = BorderStyle.None;
		txtNewVersion.Location = new Point(12, 8);
		txtNewVersion.Margin = new Padding(2);
		txtNewVersion.Multiline = true;
		txtNewVersion.Name = "txtNewVersion";
		txtNewVersion.ReadOnly = true;
		txtNewVersion.Size = new Size(286, 40);
		txtNewVersion.TabIndex = 2;
		txtNewVersion.TabStop = false;
		txtNewVersion.Text = "PDF Reducer version [VERSION] is available! What do you want to do?";
		lkChangeLog.Location = new Point(9, 47);
		lkChangeLog.Margin = new Padding(2, 0, 2, 0);
		lkChangeLog.Name = "lkChangeLog";
		lkChangeLog.Size = new Size(287, 15);
		lkChangeLog.TabIndex = 8;
		lkChangeLog.TabStop = true;
		lkChangeLog.Text = "Change log...";
		lkChangeLog.LinkClicked += lkChangeLog_LinkClicked;
		btnNotNow.Location = new Point(9, 174);
		btnNotNow.Name = "btnNotNow";
		btnNotNow.Size = new Size(292, 27);
		btnNotNow.TabIndex = 7;
		btnNotNow.Text = "Ignore it for now";
		btnNotNow.UseVisualStyleBackColor = true;
		btnNotNow.Click += btnNotNow_Click;
		btnGoToDownloadPage.Location = new Point(9, 140);
		btnGoToDownloadPage.Name = "btnGoToDownloadPage";
		btnGoToDownloadPage.Size = new Size(292, 27);
		btnGoToDownloadPage.TabIndex = 6;
		btnGoToDownloadPage.Text = "Go to the download page";
		btnGoToDownloadPage.UseVisualStyleBackColor = true;
		btnGoToDownloadPage.Click += btnGoToDownloadPage_Click;
		chkAutoCheckVersion.AutoSize = true;
		chkAutoCheckVersion.Location = new Point(12, 73);
		chkAutoCheckVersion.Name = "chkAutoCheckVersion";
		chkAutoCheckVersion.Size = new Size(177, 17);
		chkAutoCheckVersion.TabIndex = 5;
		chkAutoCheckVersion.Text = "Automatically check for updates";
		chkAutoCheckVersion.UseVisualStyleBackColor = true;
		chkAutoCheckVersion.CheckedChanged += chkAutoCheckVersion_CheckedChanged;
		btnUpdateNow.Location = new Point(9, 107);
		btnUpdateNow.Margin = new Padding(2);
		btnUpdateNow.Name = "btnUpdateNow";
		btnUpdateNow.Size = new Size(292, 27);
		btnUpdateNow.TabIndex = 9;
		btnUpdateNow.Text = "Download and install the new major version";
		btnUpdateNow.UseVisualStyleBackColor = true;
		btnUpdateNow.Click += btnUpdateNow_Click;
		progressBar1.Location = new Point(9, 97);
		progressBar1.Margin = new Padding(2);
		progressBar1.Name = "progressBar1";
		progressBar1.Size = new Size(292, 8);
		progressBar1.TabIndex = 10;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(309, 209);
		Controls.Add(progressBar1);
		Controls.Add(btnUpdateNow);
		Controls.Add(lkChangeLog);
		Controls.Add(btnNotNow);
		Controls.Add(btnGoToDownloadPage);
		Controls.Add(chkAutoCheckVersion);
		Controls.Add(txtNewVersion);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmNewMajorVersion";
		StartPosition = FormStartPosition.CenterParent;
		Text = "A new major version is available";
		Load += frmNewMajorVersion_Load;
		ResumeLayout(false);
		PerformLayout();
		ResourceLoading.ResourceLoader.load_resources(this);
	}
}
