using System.ComponentModel;
using System.Windows.Forms;

namespace pdfReducer
{
	/// <summary>
	/// The small wait window that the licence flows show while they call the licence service.
	/// </summary>
	public class frmLoadingScreen : Form
	{
		private IContainer components;

		private Label lbPleaseWait;

		public frmLoadingScreen()
		{
			this.InitializeComponent();
			this.ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			this.lbPleaseWait.Text = AppContext.Localizer.GetString("label_lbPleaseWait", AppContext.Configuration.LanguageForLocalization);
		}

		// Mono drops Close() of a modeless form while a modal dialog is active; Dispose() closes it.
		public new void Close()
		{
			base.Dispose();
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
			this.lbPleaseWait = new Label();
			base.SuspendLayout();
			this.lbPleaseWait.Dock = DockStyle.Fill;
			this.lbPleaseWait.Name = "lbPleaseWait";
			this.lbPleaseWait.TabIndex = 0;
			this.lbPleaseWait.Text = "Please wait...";
			this.lbPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(240, 60);
			base.ControlBox = false;
			base.Controls.Add(this.lbPleaseWait);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "frmLoadingScreen";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			base.ResumeLayout(false);
			ResourceLoading.ResourceLoader.load_resources(this);
		}
	}
}
