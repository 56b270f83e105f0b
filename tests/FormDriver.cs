using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using Xunit;

// The forms share one X display and their timers tick on the thread that made them: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives a program's window as a user would: it reads its controls, clicks its buttons and
	/// closes the modal dialogs that the clicks open.
	/// </summary>
	static class FormDriver
	{
		public static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		public static void Click(object form, string button)
		{
			Get<Button>(form, button).PerformClick();
		}

		public static void Type(object form, string box, string text)
		{
			Get<Control>(form, box).Text = text;
		}

		/// <summary>
		/// Runs the action; every modal dialog that it opens is handed to inspect, then closed. Answers
		/// the text of each dialog: a message box's message, another form's title.
		/// </summary>
		public static List<string> Dialogs(Action action, Action<Form> inspect = null)
		{
			List<string> seen = new List<string>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(EnumerateOpenForms()))
				{
					if (!form.Modal) continue;
					FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					seen.Add(message != null ? (string)message.GetValue(form) : form.Text);
					if (inspect != null) inspect(form);
					form.Close();
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}

		private static IEnumerable<Form> EnumerateOpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		/// <summary>
		/// Lets the window handle its messages until done answers true or the time is up.
		/// </summary>
		public static bool PumpUntil(Func<bool> done, int milliseconds = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > milliseconds) return false;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return true;
		}
	}
}
