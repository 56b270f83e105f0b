// Part of the stand-in remote-control client library: see IRenderHost.cs.
using System;
using System.Drawing;
using System.IO;

using Ventuz.Kernel;

namespace Ventuz.Kernel.Remoting
{
	/// <summary>
	/// How LoadScene treats the scene: SetActiveScene and Render make it the active scene.
	/// </summary>
	[Flags]
	public enum LoadBehavior
	{
		SetActiveScene = 1,
		Render = 2,
		Silent = 4,
		Unload = 8
	}

	/// <summary>
	/// The connection to one host. The constructor reads the host's name and version, so a wrong
	/// address throws there.
	/// </summary>
	public class VentuzRemoteHelper
	{
		private static bool channelRegistered;

		private IRenderHost host;
		private string machineName;
		private Version version;

		public VentuzRemoteHelper(string address)
		{
			RegisterChannel();
			host = (IRenderHost)Activator.GetObject(typeof(IRenderHost),
				string.Format("tcp://{0}:{1}/{2}", address, RenderHostChannel.Port, RenderHostChannel.ObjectUri));
			machineName = host.MachineName;
			version = host.Version;
		}

		/// <summary>
		/// One channel for the whole process: it calls the host and takes the host's event calls.
		/// </summary>
		private static void RegisterChannel()
		{
			lock (typeof(VentuzRemoteHelper))
			{
				if (channelRegistered) return;
				RenderHostChannel.Register("RemoteControlClient", 0);
				channelRegistered = true;
			}
		}

		public IRenderHost Ventuz
		{
			get { return host; }
		}

		public string MachineName
		{
			get { return machineName; }
		}

		public Version Version
		{
			get { return version; }
		}

		public string[] GetExistingScenes()
		{
			return host.GetExistingScenes();
		}

		public string[] GetLoadedScenes(out string active)
		{
			return host.GetLoadedScenes(out active);
		}

		public void UnloadAll()
		{
			host.UnloadAll();
		}

		public VentuzSceneHelper LoadScene(string path, LoadBehavior behavior)
		{
			host.LoadScene(path, behavior);
			return new VentuzSceneHelper(host, path);
		}

		public Image Snapshot()
		{
			return Image.FromStream(new MemoryStream(host.Snapshot()));
		}
	}
}
