/*
 * Builds the main window with a two-item menu, licence information and About, whose designer texts
 * are then replaced by localized ones. When the window is first shown, it puts the licence status
 * in its title and, without a permanent or temporary licence, shows the free-version reminder. The
 * licence dialog is filled with the pending licence key before it opens. After the About dialog
 * closes, the window is re-enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace pdfReducer
{
	/// <summary>
	/// The main window that the licence, About and update dialogs belong to. Its title shows the
	/// licence status. The reduction window itself is not among these files.
	/// </summary>
	public class frmMain : Form
	{
		private IContainer components;

		private MenuStrip menuStrip1;

		private ToolStripMenuItem licenseInformationToolStripMenuItem;

		private ToolStripMenuItem aboutToolStripMenuItem;

		public frmMain()
		{
			this.InitializeComponent();
			this.ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			this.licenseInformationToolStripMenuItem.Text = AppContext.Localizer.GetString("label_licenseInformationToolStripMenuItem", AppContext.Configuration.LanguageForLocalization);
			this.aboutToolStripMenuItem.Text = AppContext.Localizer.GetString("label_aboutToolStripMenuItem", AppContext.Configuration.LanguageForLocalization);
		}

		/// <summary>
		/// AppInfo.RefreshLicenseState finds this window through Application.OpenForms, so it runs
		/// on Shown, when the window is listed there, rather than from the constructor.
		/// </summary>
		private void frmMain_Shown(object sender, EventArgs e)
		{
			AppInfo.RefreshLicenseState(true);
		}

		private void licenseInformationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (frmLicenseInformation licenseInformation = new frmLicenseInformation())
			{
				// The dialog takes the pending key before ShowDialog, so it opens already showing
				// the status for that key.
				licenseInformation.Initialise(LicenseManager.GetPendingLicenseKey());
				licenseInformation.ShowDialog(this);
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (frmAbout about = new frmAbout())
			{
				about.ShowDialog(this);
			}
			// This runs after the using block has disposed the About dialog, so the window takes
			// input again.
			frmMain.ReenableAfterDisposedDialog(this);
		}

		/// <summary>
		/// Under Mono, a dialog that disposes itself while it is shown modally (About, the
		/// free-version reminder) leaves the main window taking no input until it is enabled again.
		/// </summary>
		internal static void ReenableAfterDisposedDialog(frmMain mainWindow)
		{
			if (mainWindow != null)
			{
				// Turning Enabled off first makes the assignment of true a real change. A lone
				// assignment of true to a window that already reads as enabled would not be one.
				mainWindow.Enabled = false;
				mainWindow.Enabled = true;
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
			this.menuStrip1 = new MenuStrip();
			this.licenseInformationToolStripMenuItem = new ToolStripMenuItem();
			this.aboutToolStripMenuItem = new ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			base.SuspendLayout();
			this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.licenseInformationToolStripMenuItem, this.aboutToolStripMenuItem });
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(640, 24);
			this.menuStrip1.TabIndex = 0;
			this.licenseInformationToolStripMenuItem.Name = "licenseInformationToolStripMenuItem";
			this.licenseInformationToolStripMenuItem.Text = "License information...";
			this.licenseInformationToolStripMenuItem.Click += this.licenseInformationToolStripMenuItem_Click;
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Text = "About...";
			this.aboutToolStripMenuItem.Click += this.aboutToolStripMenuItem_Click;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(640, 400);
			base.Controls.Add(this.menuStrip1);
			base.MainMenuStrip = this.menuStrip1;
			base.Name = "frmMain";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "PDF Reducer Pro";
			base.Shown += this.frmMain_Shown;
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
			ResourceLoading.ResourceLoader.load_resources(this);
		}
	}
}
