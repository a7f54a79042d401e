/*
 * Shows a dialog about a newer version, from which the user can dismiss it, open the download or
 * change-log page in the browser, toggle automatic update checks, or download the installer
 * directly. The constructor builds the controls and then replaces their captions with localized
 * text. The Load handler then inserts the version number into the message. Clicking update starts
 * an asynchronous download and locks the buttons until the completion handler unlocks them. If the
 * download succeeds and the user confirms, the handler records the installer path in AppInfo, sets
 * InstallUpdateOnExit and closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Resources;
using System.Windows.Forms;

namespace pdfReducer
{
	public class frmNewVersion : Form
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
		/// Computed once per form instance, so repeated downloads from the same dialog write to the
		/// same temp file.
		/// </summary>
		private readonly string downloadedInstallerPath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".exe";

		private bool downloadSucceeded = true;

		public frmNewVersion()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates the controls and sets default
			// captions that this call overwrites.
			ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			Text = AppContext.Localizer.GetString("label_frmNewVersion", AppContext.Configuration.LanguageForLocalization);
			lkChangeLog.Text = AppContext.Localizer.GetString("label_lkChangeLog", AppContext.Configuration.LanguageForLocalization);
			btnGoToDownloadPage.Text = AppContext.Localizer.GetString("label_btnGoToDownloadPage", AppContext.Configuration.LanguageForLocalization);
			btnNotNow.Text = AppContext.Localizer.GetString("label_btnNotNow", AppContext.Configuration.LanguageForLocalization);
			btnUpdateNow.Text = AppContext.Localizer.GetString("label_btnUpdateNow", AppContext.Configuration.LanguageForLocalization);
			chkAutoCheckVersion.Text = AppContext.Localizer.GetString("label_chkAutoCheckVersion", AppContext.Configuration.LanguageForLocalization);
			// The localized message still holds the [VERSION] placeholder, which the Load handler
			// fills in.
			txtNewVersion.Text = AppContext.Localizer.GetString("label_txtNewVersion", AppContext.Configuration.LanguageForLocalization);
		}

		private void frmNewVersion_Load(object sender, EventArgs e)
		{
			// With LastVersion "4.2", the placeholder in the message becomes "4.2".
			txtNewVersion.Text = txtNewVersion.Text.Replace("[VERSION]", AppContext.Configuration.LastVersion);
			progressBar1.Visible = false;
			chkAutoCheckVersion.Checked = AppContext.Configuration.CheckForUpdates;
		}

		private void btnNotNow_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnGoToDownloadPage_Click(object sender, EventArgs e)
		{
			Process.Start("https://updates.example/download/");
			Close();
		}

		private void lkChangeLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://updates.example/history/");
		}

		private void chkAutoCheckVersion_CheckedChanged(object sender, EventArgs e)
		{
			// Only updates the in-memory configuration.
			AppContext.Configuration.CheckForUpdates = chkAutoCheckVersion.Checked;
		}

		private void btnUpdateNow_Click(object sender, EventArgs e)
		{
			// Locks the buttons so a second download cannot start and the buttons cannot close the
			// dialog during the transfer.
			btnGoToDownloadPage.Enabled = false;
			btnNotNow.Enabled = false;
			btnUpdateNow.Enabled = false;
			progressBar1.Visible = true;
			txtNewVersion.Text = AppContext.Localizer.GetString("downloadInProgress", AppContext.Configuration.LanguageForLocalization);
			WebClient webClient = new WebClient();
			webClient.DownloadProgressChanged += OnDownloadProgressChanged;
			webClient.DownloadFileCompleted += OnDownloadFileCompleted;
			// The handlers are attached before the download starts, so no progress or completion
			// event is missed.
			webClient.DownloadFileAsync(new Uri(AppInfo.UpdateServerUrl + "download/pdfreducerpro4.exe"), downloadedInstallerPath);
		}

		private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, which matches the bar's default range.
			progressBar1.Value = e.ProgressPercentage;
		}

		private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			((WebClient)sender).Dispose();
			btnGoToDownloadPage.Enabled = true;
			btnNotNow.Enabled = true;
			btnUpdateNow.Enabled = true;
			progressBar1.Visible = false;
			// Rebuilds the original message, which the progress text overwrote, instead of reusing
			// the current text.
			txtNewVersion.Text = AppContext.Localizer.GetString("label_txtNewVersion", AppContext.Configuration.LanguageForLocalization).Replace("[VERSION]", AppContext.Configuration.LastVersion);
			// A download counts as successful only if it was not cancelled, raised no error and
			// the file exists on disk.
			if (!e.Cancelled && e.Error == null)
			{
				if (File.Exists(downloadedInstallerPath))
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
				AppInfo.UpdateInstallerPath = downloadedInstallerPath;
				// Choosing Cancel leaves the dialog open, but UpdateInstallerPath is already set.
				if (MessageBox.Show(AppContext.Localizer.GetString("updateReady", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("updateReadyTitle", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					AppInfo.InstallUpdateOnExit = true;
					Close();
				}
			}
			else
			{
				MessageBox.Show(AppContext.Localizer.GetString("downloadFailed", AppContext.Configuration.LanguageForLocalization), AppContext.Localizer.GetString("downloadFailedTitle", AppContext.Configuration.LanguageForLocalization), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components is only non-null if the designer code created it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtNewVersion = new System.Windows.Forms.TextBox();
			this.lkChangeLog = new System.Windows.Forms.LinkLabel();
			this.btnNotNow = new System.Windows.Forms.Button();
			this.btnGoToDownloadPage = new System.Windows.Forms.Button();
			this.chkAutoCheckVersion = new System.Windows.Forms.CheckBox();
			this.btnUpdateNow = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			base.SuspendLayout();
			this.txtNewVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtNewVersion.Location = new System.Drawing.Point(12, 8);
			this.txtNewVersion.Margin = new System.Windows.Forms.Padding(2);
			this.txtNewVersion.Multiline = true;
			this.txtNewVersion.Name = "txtNewVersion";
			this.txtNewVersion.ReadOnly = true;
			this.txtNewVersion.Size = new System.Drawing.Size(286, 40);
			this.txtNewVersion.TabIndex = 2;
			this.txtNewVersion.TabStop = false;
			this.txtNewVersion.Text = "PDF Reducer version [VERSION] is available! What do you want to do?";
			this.lkChangeLog.Location = new System.Drawing.Point(9, 47);
			this.lkChangeLog.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.lkChangeLog.Name = "lkChangeLog";
			this.lkChangeLog.Size = new System.Drawing.Size(287, 15);
			this.lkChangeLog.TabIndex = 8;
			this.lkChangeLog.TabStop = true;
			this.lkChangeLog.Text = "Change log...";
			this.lkChangeLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lkChangeLog_LinkClicked);
			this.btnNotNow.Location = new System.Drawing.Point(9, 174);
			this.btnNotNow.Name = "btnNotNow";
			this.btnNotNow.Size = new System.Drawing.Size(292, 27);
			this.btnNotNow.TabIndex = 7;
			this.btnNotNow.Text = "Ignore it for now";
			this.btnNotNow.UseVisualStyleBackColor = true;
			this.btnNotNow.Click += new System.EventHandler(btnNotNow_Click);
			this.btnGoToDownloadPage.Location = new System.Drawing.Point(9, 140);
			this.btnGoToDownloadPage.Name = "btnGoToDownloadPage";
			this.btnGoToDownloadPage.Size = new System.Drawing.Size(292, 27);
			this.btnGoToDownloadPage.TabIndex = 6;
			this.btnGoToDownloadPage.Text = "Go to the download page";
			this.btnGoToDownloadPage.UseVisualStyleBackColor = true;
			this.btnGoToDownloadPage.Click += new System.EventHandler(btnGoToDownloadPage_Click);
			this.chkAutoCheckVersion.AutoSize = true;
			this.chkAutoCheckVersion.Location = new System.Drawing.Point(12, 73);
			this.chkAutoCheckVersion.Name = "chkAutoCheckVersion";
			this.chkAutoCheckVersion.Size = new System.Drawing.Size(177, 17);
			this.chkAutoCheckVersion.TabIndex = 5;
			this.chkAutoCheckVersion.Text = "Automatically check for updates";
			this.chkAutoCheckVersion.UseVisualStyleBackColor = true;
			this.chkAutoCheckVersion.CheckedChanged += new System.EventHandler(chkAutoCheckVersion_CheckedChanged);
			this.btnUpdateNow.Location = new System.Drawing.Point(9, 107);
			this.btnUpdateNow.Margin = new System.Windows.Forms.Padding(2);
			this.btnUpdateNow.Name = "btnUpdateNow";
			this.btnUpdateNow.Size = new System.Drawing.Size(292, 27);
			this.btnUpdateNow.TabIndex = 9;
			this.btnUpdateNow.Text = "Download and install the update";
			this.btnUpdateNow.UseVisualStyleBackColor = true;
			this.btnUpdateNow.Click += new System.EventHandler(btnUpdateNow_Click);
			this.progressBar1.Location = new System.Drawing.Point(9, 97);
			this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(292, 8);
			this.progressBar1.TabIndex = 10;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(309, 209);
			base.Controls.Add(this.progressBar1);
			base.Controls.Add(this.btnUpdateNow);
			base.Controls.Add(this.lkChangeLog);
			base.Controls.Add(this.btnNotNow);
			base.Controls.Add(this.btnGoToDownloadPage);
			base.Controls.Add(this.chkAutoCheckVersion);
			base.Controls.Add(this.txtNewVersion);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmNewVersion";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "A new version is available";
			base.Load += new System.EventHandler(frmNewVersion_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
			ResourceLoading.ResourceLoader.load_resources(this);
		}
	}
}
