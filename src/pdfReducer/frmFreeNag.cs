/*
 * Shows a notice about the free edition whose OK button stays disabled while a one-second timer
 * counts remainingSeconds down from AppInfo.NagDelaySeconds. Each tick lowers the counter and
 * rewrites the button caption. When the counter reaches zero, the button is enabled and the timer
 * stops. Closing through OK raises AppInfo.NagDelaySeconds by one, so a form constructed later
 * waits one second longer. The other button and the two icons only open web pages.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using pdfReducer.Properties;

namespace pdfReducer
{
	public class frmFreeNag : Form
	{
		private IContainer components;

		private Button button1;

		private System.Windows.Forms.Timer countdownTimer;

		private RichTextBox txtFreeVersionLimitation;

		private PictureBox pbFacebook;

		private PictureBox pbTwitter;

		private Button btBuyProVersion;

		/// <summary>
		/// The value is read once, when the form is constructed, so a later change to
		/// AppInfo.NagDelaySeconds does not affect a form that is already open.
		/// </summary>
		private int remainingSeconds = AppInfo.NagDelaySeconds;

		public frmFreeNag()
		{
			this.InitializeComponent();
			this.ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			this.Text = AppContext.Localizer.GetString("label_frmFreeNag", AppContext.Configuration.LanguageForLocalization);
			this.txtFreeVersionLimitation.Text = AppContext.Localizer.GetString("label_txtFreeVersionLimitation", AppContext.Configuration.LanguageForLocalization);
			this.btBuyProVersion.Text = AppContext.Localizer.GetString("label_btBuyProVersion", AppContext.Configuration.LanguageForLocalization);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			AppInfo.NagDelaySeconds++;
			this.Dispose();
		}

		private void frmFreeNag_Load(object sender, EventArgs e)
		{
			// Sets the caption before the first tick, which comes only one interval after the
			// timer starts.
			this.UpdateCountdownText();
			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip(this.pbFacebook, "Join us on Facebook!");
			ToolTip toolTip2 = new ToolTip();
			toolTip2.SetToolTip(this.pbTwitter, "Follow us on twitter!");
			this.Activate();
		}

		private void countdownTimer_Tick(object sender, EventArgs e)
		{
			this.remainingSeconds--;
			// Example: with a start of 3, Load shows 3, the first tick shows 2, the second shows
			// 1, and the third enables OK. With a start of zero or below, the count passes zero
			// without matching and keeps falling.
			if (this.remainingSeconds == 0)
			{
				this.button1.Enabled = true;
				this.button1.Text = "OK";
				this.countdownTimer.Enabled = false;
				return;
			}
			this.UpdateCountdownText();
		}

		private void UpdateCountdownText()
		{
			// The caption is the localized prefix followed directly by the number, with no
			// separator added here.
			this.button1.Text = AppContext.Localizer.GetString("label_PleaseWait", AppContext.Configuration.LanguageForLocalization) + this.remainingSeconds.ToString() + " sec.";
		}

		private void pbFacebook_Click(object sender, EventArgs e)
		{
			Process.Start("https://www.facebook.com/Contoso");
		}

		private void pbTwitter_Click(object sender, EventArgs e)
		{
			Process.Start("https://twitter.com/#!/Contoso");
		}

		private void btBuyProVersion_Click(object sender, EventArgs e)
		{
			Process.Start("https://pdfreducer.contoso.example/?action=order");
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
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFreeNag));
            button1 = new Button();
            countdownTimer = new System.Windows.Forms.Timer(components);
            txtFreeVersionLimitation = new RichTextBox();
            btBuyProVersion = new Button();
            pbTwitter = new PictureBox();
            pbFacebook = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)pbTwitter).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbFacebook).BeginInit();
            base.SuspendLayout();
            button1.Enabled = false;
            button1.Location = new System.Drawing.Point(165, 238);
            button1.Size = new System.Drawing.Size(156, 32);
            button1.Text = "OK";
            button1.Name = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            countdownTimer.Enabled = true;
            countdownTimer.Interval = 1000;
            countdownTimer.Tick += new EventHandler(countdownTimer_Tick);
            txtFreeVersionLimitation.Location = new System.Drawing.Point(3, 4);
            txtFreeVersionLimitation.Size = new System.Drawing.Size(396, 231);
            txtFreeVersionLimitation.Text = "You are currently using a free version of Contoso PDF Reducer.\nThis Software is only for personal and non - commercial use.\n\nThe professional edition unlocks the following features:\n\n-Multi threaded batch processing.\n- No nag screen with no timer.\n- Fully featured command line support.\n\nIf you wish to contact us, evaluate or purchase the Professional edition please visit https://pdfreducer.contoso.example.\n\nIf you enjoy this free software you can help us to conquer the web by liking our Facebook page located here: https://www.facebook.com/Contoso \n\n\nThank you!";
            txtFreeVersionLimitation.Name = "txtFreeVersionLimitation";
            txtFreeVersionLimitation.ReadOnly = true;
            txtFreeVersionLimitation.TabStop = false;
            btBuyProVersion.Location = new System.Drawing.Point(3, 238);
            btBuyProVersion.Size = new System.Drawing.Size(156, 32);
            btBuyProVersion.Text = "Buy the Professional version";
            btBuyProVersion.Name = "btBuyProVersion";
            btBuyProVersion.UseVisualStyleBackColor = true;
            btBuyProVersion.Click += new EventHandler(btBuyProVersion_Click);
            pbTwitter.Location = new System.Drawing.Point(367, 237);
            pbTwitter.Size = new System.Drawing.Size(33, 33);
            pbTwitter.Cursor = Cursors.Hand;
            pbTwitter.Image = pdfReducer.Properties.Resources.twitter;
            pbTwitter.Name = "pbTwitter";
            pbTwitter.TabStop = false;
            pbTwitter.Click += new EventHandler(pbTwitter_Click);
            pbFacebook.Location = new System.Drawing.Point(328, 237);
            pbFacebook.Size = new System.Drawing.Size(33, 33);
            pbFacebook.Cursor = Cursors.Hand;
            pbFacebook.Image = pdfReducer.Properties.Resources.facebook;
            pbFacebook.Name = "pbFacebook";
            pbFacebook.TabStop = false;
            pbFacebook.Click += new EventHandler(pbFacebook_Click);
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(402, 272);
            Text = "Free version limitation";
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            base.Controls.Add(btBuyProVersion);
            base.Controls.Add(pbTwitter);
            base.Controls.Add(pbFacebook);
            base.Controls.Add(txtFreeVersionLimitation);
            base.Controls.Add(button1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            base.Name = "frmFreeNag";
            ShowInTaskbar = false;
            Load += new EventHandler(frmFreeNag_Load);
            ((System.ComponentModel.ISupportInitialize)pbTwitter).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbFacebook).EndInit();
            base.ResumeLayout(false);
            ResourceLoading.ResourceLoader.load_resources(this);
        }
	}
}
