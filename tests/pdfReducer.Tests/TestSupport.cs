using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
			while (!task.IsCompleted)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return task.GetAwaiter().GetResult();
		}
	}

	internal static class Repository
	{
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
