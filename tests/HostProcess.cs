using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

using Ventuz.Kernel;

using Xunit;

namespace Tests
{
	/// <summary>
	/// The stand-in render host, started as its own process with scenes.txt, for every test of the
	/// "host" collection; it reads what the host prints and types event names on its console, and
	/// stops the host or puts another in its place for a while.
	/// </summary>
	public class HostProcess : IDisposable
	{
		private Process process;
		private List<string> lines = new List<string>();
		private int syncs;

		public HostProcess()
		{
			Start();
		}

		private void Start()
		{
			int mark = Mark;
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"",
				Path.Combine(dir, "RenderHost.exe"), Path.Combine(dir, "scenes.txt")));
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			process = Process.Start(start);
			process.OutputDataReceived += (sender, e) =>
			{
				if (e.Data != null)
					lock (lines) lines.Add(e.Data);
			};
			process.BeginOutputReadLine();
			Assert.True(Lines(mark, 1).Length == 1, "The host did not start; is its port taken by another host?");
		}

		/// <summary>
		/// Stops the host while the action runs, then starts it again.
		/// </summary>
		public void Stopped(Action action)
		{
			Dispose();
			try
			{
				action();
			}
			finally
			{
				Start();
			}
		}

		/// <summary>
		/// Runs the action with replacement published in the host's place, in this process on the
		/// host's port, while the host is stopped.
		/// </summary>
		public void Replace(MarshalByRefObject replacement, Action action)
		{
			Stopped(() =>
			{
				RenderHostChannel.Register("replacement", RenderHostChannel.Port);
				RemotingServices.Marshal(replacement, RenderHostChannel.ObjectUri, typeof(IRenderHost));
				try
				{
					action();
				}
				finally
				{
					RemotingServices.Disconnect(replacement);
					ChannelServices.UnregisterChannel(ChannelServices.GetChannel("replacement"));
				}
			});
		}

		private int Mark
		{
			get { lock (lines) return lines.Count; }
		}

		/// <summary>
		/// Types a name that no scene fires on the host's console and waits for the host's answer,
		/// which comes after every line that the host printed for what it took before; drops the
		/// answer and answers how many lines stand before it.
		/// </summary>
		public int Sync()
		{
			string answer = string.Format("fire sync{0} to 0 subscribers", ++syncs);
			Type("sync" + syncs);
			int index = -1;
			FormDriver.PumpUntil(() =>
			{
				lock (lines) index = lines.LastIndexOf(answer);
				return index >= 0;
			});
			lock (lines) lines.RemoveAt(index);
			return index;
		}

		/// <summary>
		/// Waits, with the window going on, for count lines after mark and answers them.
		/// </summary>
		public string[] Lines(int mark, int count)
		{
			FormDriver.PumpUntil(() => Mark >= mark + count);
			lock (lines) return lines.GetRange(mark, Math.Min(count, lines.Count - mark)).ToArray();
		}

		/// <summary>
		/// Answers every line that the host printed after mark for what it took so far.
		/// </summary>
		public string[] LinesSince(int mark)
		{
			int end = Sync();
			lock (lines) return lines.GetRange(mark, end - mark).ToArray();
		}

		public void Type(string line)
		{
			process.StandardInput.WriteLine(line);
			process.StandardInput.Flush();
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
		}
	}

	[CollectionDefinition("host")]
	public class HostCollection : ICollectionFixture<HostProcess>
	{
	}
}
