/*
 * Checks on the shared GUI thread how the licence dialog, the free-version reminder and resourced
 * forms behave. The licence dialog must show the right key, status, type, expiry and buttons for
 * an empty key, the key "deregistered" and a refused key. The reminder must count down before OK
 * can be clicked, then close and make the next countdown longer. Forms must take texts from the
 * localizer and from their own resources. DialogCloser answers any dialog that a click opens, and
 * each test restores in a finally block the AppInfo values it changes.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace pdfReducer.Tests
{
	/// <summary>
	/// A form with resources of its own, as a localized designer form has them.
	/// </summary>
	public class ResourcedForm : Form
	{
		internal Label label1 = new Label { Name = "label1", Text = "Designer text" };

		public ResourcedForm()
		{
			this.Controls.Add(this.label1);
			// This runs after the label is added, so the resources can replace both the label's
			// designer text and the form's title.
			ResourceLoading.ResourceLoader.load_resources(this);
		}
	}

	public class FormTests
	{
		private static string Text(string key)
		{
			return Repository.Text(key);
		}

		private static string Shown(Form form, string control)
		{
			return form.Controls.Find(control, true)[0].Text;
		}

		[Fact]
		public void LicenseInformationShowsNoKeyAReleasedKeyOrARefusedKey()
		{
			Gui.Run(() =>
			{
				try
				{
					using (DialogCloser closer = new DialogCloser())
					using (frmLicenseInformation information = new frmLicenseInformation())
					{
						// With an empty key, the status reads the no-key message and deregistering
						// stays disabled.
						information.Initialise("");
						Assert.Equal(string.Format(Text("message_NoLicenseKey"), Text("message_UpdateLicense")), Shown(information, "txtLicenseStatus"));
						Assert.False(information.Controls.Find("btDeregister", true)[0].Enabled);
						// The form is shown because PerformClick does nothing on a button that
						// can't be selected, and an unshown form's buttons can't be. DialogCloser
						// then records and cancels the registration dialog.
						information.Show();
						((Button)information.Controls.Find("btUpdateLicense", true)[0]).PerformClick();
						Assert.Equal(new[] { "frmRegister" }, closer.Seen);
					}
					using (frmLicenseInformation information = new frmLicenseInformation())
					{
						information.Initialise("deregistered");
						Assert.Equal(Text("Invalid"), Shown(information, "txtLicenseStatus"));
						Assert.Equal(" (" + Text("label_txtDeregistered") + ")", Shown(information, "txtLicenseType"));
						Assert.Equal("N/A", Shown(information, "txtExpiration"));
						Assert.Equal(LicenseManager.LicenseStatus.Registered, AppInfo.CurrentLicenseStatus);
					}
					// Reset so the refused-key case starts from Unlicensed, whatever the earlier
					// cases left.
					AppInfo.CurrentLicenseStatus = LicenseManager.LicenseStatus.Unlicensed;
					using (frmLicenseInformation information = new frmLicenseInformation())
					{
						// A key the licence check refuses shows red Invalid and an empty type,
						// with only Update licence enabled.
						information.Initialise("ABCD-EFGH");
						Assert.Equal("ABCD-EFGH", Shown(information, "txtLicenseKey"));
						Assert.Equal(Text("Invalid"), Shown(information, "txtLicenseStatus"));
						Assert.Equal(Color.Red, information.Controls.Find("txtLicenseStatus", true)[0].ForeColor);
						Assert.Equal("", Shown(information, "txtLicenseType"));
						Assert.True(information.Controls.Find("btUpdateLicense", true)[0].Enabled);
						Assert.False(information.Controls.Find("btDeregister", true)[0].Enabled);
					}
				}
				finally
				{
					// Restores the shared status even when an assertion fails, so later tests
					// start unlicensed.
					AppInfo.CurrentLicenseStatus = LicenseManager.LicenseStatus.Unlicensed;
				}
			});
		}

		[Fact]
		public void FreeVersionReminderCountsDownAndWaitsLongerNextTime()
		{
			Gui.Run(() =>
			{
				int delay = AppInfo.NagDelaySeconds;
				// Two seconds keep the countdown short, and the button text must show them right
				// after Show.
				AppInfo.NagDelaySeconds = 2;
				try
				{
					using (frmFreeNag freeNag = new frmFreeNag())
					{
						Button ok = (Button)freeNag.Controls["button1"];
						freeNag.Show();
						Assert.Equal(Text("label_PleaseWait") + "2 sec.", ok.Text);
						Assert.False(ok.Enabled);
						// Pumps messages so the countdown can tick until OK is enabled, and fails
						// after 20 seconds.
						DialogCloser.PumpUntil(() => ok.Enabled);
						Assert.Equal("OK", ok.Text);
						ok.PerformClick();
						Assert.True(freeNag.IsDisposed);
					}
					// The dismissal added one second, so 2 became 3.
					Assert.Equal(3, AppInfo.NagDelaySeconds);
				}
				finally
				{
					AppInfo.NagDelaySeconds = delay;
				}
			});
		}

		[Fact]
		public void FormsTakeTheirTextsFromTheLocalizerAndTheirResources()
		{
			Gui.Run(() =>
			{
				using (frmAbout about = new frmAbout())
				{
					Assert.Equal(Text("label_basedOnGdPicture"), about.lbBasedOnGdPicture.Text);
				}
				using (ResourcedForm form = new ResourcedForm())
				{
					Assert.Equal("Text from the resources", form.label1.Text);
					Assert.Equal("Title from the resources", form.Text);
				}
			});
		}
	}
}
