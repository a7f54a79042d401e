using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// The flows share static state (AppInfo, the registry, the settings folder) and WinForms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pdfReducer.Tests
{
	/// <summary>
	/// Answers the modal dialogs and message boxes that a flow opens, recording the text of each
	/// message box and the type name of each other dialog, so that no test blocks on one.
	/// </summary>
	internal sealed class DialogCloser : IDisposable
	{
		internal readonly List<string> Seen = new List<string>();

		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

		private readonly DialogResult answer;

		internal DialogCloser(DialogResult answer = DialogResult.OK)
		{
			this.answer = answer;
			this.timer.Tick += this.Tick;
			this.timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
			{
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				this.Seen.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
				form.DialogResult = text != null ? this.answer : DialogResult.Cancel;
			}
		}

		public void Dispose()
		{
			this.timer.Dispose();
		}

		/// <summary>
		/// Runs an async flow on this thread's message loop, as the program's forms do, until it ends.
		/// </summary>
		internal static T Run<T>(Func<Task<T>> flow)
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Task<T> task = flow();
			DialogCloser.PumpUntil(() => task.IsCompleted);
			return task.GetAwaiter().GetResult();
		}

		/// <summary>
		/// Runs this thread's message loop until the condition holds, for at most 20 seconds.
		/// </summary>
		internal static void PumpUntil(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				if (DateTime.Now > end)
				{
					throw new TimeoutException(string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Modal ? " (modal)" : ""))));
				}
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
	}

	/// <summary>
	/// One thread for every WinForms test, as the program has one: under Mono, the WinForms
	/// synchronization context posts to the thread that first used it.
	/// </summary>
	internal static class Gui
	{
		private static readonly BlockingCollection<Action> work = Gui.Start();

		private static BlockingCollection<Action> Start()
		{
			BlockingCollection<Action> queue = new BlockingCollection<Action>();
			Thread thread = new Thread(() =>
			{
				foreach (Action action in queue.GetConsumingEnumerable())
				{
					action();
				}
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return queue;
		}

		internal static void Run(Action test)
		{
			ExceptionDispatchInfo failure = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				Gui.work.Add(() =>
				{
					try
					{
						test();
					}
					catch (Exception ex)
					{
						failure = ExceptionDispatchInfo.Capture(ex);
					}
					done.Set();
				});
				done.Wait();
			}
			failure?.Throw();
		}
	}

	/// <summary>
	/// The licence state as at a fresh start: no pending key, no local list of released keys, and
	/// the given key (if any) in license.txt beside the code. Disposing clears it again.
	/// </summary>
	internal sealed class LicenceFiles : IDisposable
	{
		// The path that the code reads: under xunit the folder has no trailing separator.
		private static readonly string licenseFile = AppDomain.CurrentDomain.BaseDirectory + "license.txt";

		internal static readonly string LocalList = Path.Combine(SettingsFolders.SettingsDirectoryPath(), "profile.settings.json");

		internal LicenceFiles(string licenseKey = null)
		{
			this.Dispose();
			if (licenseKey != null)
			{
				File.WriteAllText(LicenceFiles.licenseFile, licenseKey);
			}
		}

		public void Dispose()
		{
			File.Delete(LicenceFiles.licenseFile);
			File.Delete(LicenceFiles.LocalList);
			typeof(LicenseManager).GetField("pendingLicenseKey", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "");
		}
	}

	internal static class Repository
	{
		internal static string Text(string key)
		{
			return AppContext.Localizer.GetString(key, "en");
		}

		/// <summary>
		/// The repository's root, found above the test output folder.
		/// </summary>
		internal static string Root()
		{
			DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!File.Exists(Path.Combine(directory.FullName, "pdfReducer.csproj")))
			{
				directory = directory.Parent;
			}
			return directory.FullName;
		}
	}
}
