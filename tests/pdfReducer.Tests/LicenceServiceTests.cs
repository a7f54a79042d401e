/*
 * Drives the licence flows from the client call up to the forms, where every call to the licence
 * service is refused. The tests check which localized texts reach the user. Forms run inside
 * Gui.Run. A DialogCloser records the texts of the dialogs shown while it is in use, in its Seen
 * list. Its Run and PumpUntil helpers keep the message loop going until an async flow ends or
 * enough dialogs have appeared. Expected texts come from Repository.Text, so the assertions follow
 * the resource strings.
 */
using pdfReducer.Common.Exceptions;
using pdfReducer.LicenseApi;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace pdfReducer.Tests
{
	/// <summary>
	/// The licence flows against the licence service's stand-in (stubs/service_standin.py), which
	/// refuses every call. Keys are refused by the local check, so the flows behind it are called
	/// directly.
	/// </summary>
	public class LicenceServiceTests
	{
		private static string Text(string key)
		{
			return Repository.Text(key);
		}

		[Fact]
		public void TrialRequestComesBackAsTheLocalizedRefusal()
		{
			// GetAwaiter().GetResult() rethrows the LicenseApiException itself, not wrapped in an
			// AggregateException as Wait or Result would.
			LicenseApiException refusal = Assert.Throws<LicenseApiException>(() => LicenseKeyClient.RequestTrialAsync("Jane Doe", "jane@example.com").GetAwaiter().GetResult());
			Assert.Equal(LicenseApiErrorHelper.GetLocalisedException(1006).Message, refusal.Message);
			// The refusal text begins with the trial-key message and a space.
			Assert.StartsWith(Text("message_couldNotGetTrialKey") + " ", refusal.Message);
		}

		[Fact]
		public void TrialRequestFlowShowsTheRefusalOrTheInputError()
		{
			Gui.Run(() =>
			{
				using (DialogCloser closer = new DialogCloser())
				{
					// A refused request gives false and no key.
					var result = DialogCloser.Run(() => LicenseWorkflow.RequestTrialKeyAsync("jane@example.com", "Jane"));
					Assert.False(result.Item1);
					Assert.Null(result.Item2);
					// A malformed address here, and an empty name in the next call, each show the
					// same input-error text.
					DialogCloser.Run(() => LicenseWorkflow.RequestTrialKeyAsync("jane@", "Jane"));
					DialogCloser.Run(() => LicenseWorkflow.RequestTrialKeyAsync("jane@example.com", ""));
					Assert.Equal(new[] { LicenseApiErrorHelper.GetLocalisedException(1006).Message, Text("message_EmailOrNameInvalid"), Text("message_EmailOrNameInvalid") }, closer.Seen);
				}
			});
		}

		[Fact]
		public void ActivationShowsTheRefusal()
		{
			Gui.Run(() =>
			{
				using (DialogCloser closer = new DialogCloser())
				{
					// Activation returns false and shows only the localized refusal.
					var result = DialogCloser.Run(() => LicenseWorkflow.ActivateLicenseAsync("ACTIVATION-KEY"));
					Assert.False(result.Item1);
					Assert.Equal(new[] { LicenseApiErrorHelper.GetLocalisedException(1008).Message }, closer.Seen);
				}
			});
		}

		[Fact]
		public void RegisterDialogsRefuseAnEmptyOrUnknownKeyLocally()
		{
			Gui.Run(() =>
			{
				using (DialogCloser closer = new DialogCloser())
				using (frmRegister register = new frmRegister())
				using (frmEvalRequest evalRequest = new frmEvalRequest())
				{
					foreach (Form form in new Form[] { register, evalRequest })
					{
						form.Show();
						foreach (string key in new[] { " ", "ABCD-1234" })
						{
							// Counting Seen before the click lets PumpUntil wait for just the one
							// new dialog this click produces.
							int seen = closer.Seen.Count;
							// The two forms name their key box differently.
							form.Controls[form is frmRegister ? "txtLicenseKey" : "txtKey"].Text = key;
							((Button)form.Controls["btRegister"]).PerformClick();
							DialogCloser.PumpUntil(() => closer.Seen.Count > seen);
						}
					}
					// For each form, a blank key gives the enter-key text and an unknown key gives
					// the invalid-key text.
					Assert.Equal(new[] { Text("message_enterKey"), Text("message_licenseKeyInvalid"), Text("message_enterKey"), Text("message_licenseKeyInvalid") }, closer.Seen);
				}
			});
		}

		[Fact]
		public void LicenseInformationRefreshAndDeregisterShowTheRefusal()
		{
			Gui.Run(() =>
			{
				using (new LicenceFiles("LICENSE-KEY-1"))
				{
					// The status must be loaded before Initialise, which receives the pending key
					// from LicenseManager.
					LicenseManager.LoadLicenseStatus();
					// Answering Yes to the deregister question lets the flow go on to the service
					// call.
					using (DialogCloser closer = new DialogCloser(DialogResult.Yes))
					using (frmLicenseInformation information = new frmLicenseInformation())
					{
						information.Initialise(LicenseManager.GetPendingLicenseKey());
						// The click handler is private, so reflection invokes it with a null
						// sender.
						typeof(frmLicenseInformation).GetMethod("llbRefreshInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(information, new object[] { null, EventArgs.Empty });
						DialogCloser.PumpUntil(() => closer.Seen.Count == 1);
						DialogCloser.Run(async () =>
						{
							// Invoke returns object, so the result is cast to Task to await the
							// private deregistration until it ends.
							await (Task)typeof(frmLicenseInformation).GetMethod("DeregisterLicenseAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(information, null);
							return true;
						});
						// The expected order is the refresh failure, the confirmation question,
						// then the deregistration failure, whose text ends with a line break.
						Assert.Equal(new[] { Text("message_RetrieveActivationInfoFailed") + " " + Text("message_CheckInternetConnection"), Text("message_DeregisterCurrentKey"), Text("message_DeregisterFailed") + Environment.NewLine }, closer.Seen);
					}
					// The released-key entry was added before the service's refusal and removed after it.
					Assert.Equal("[]", File.ReadAllText(LicenceFiles.LocalList));
					Assert.False(LicenseManager.IsLocallyRegistered("LICENSE-KEY-1"));
				}
			});
		}
	}
}
