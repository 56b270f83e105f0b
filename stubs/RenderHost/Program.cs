// Stand-in for the render machine, which is a renderer and not rebuilt here: a console program
// that holds the scenes of scenes.txt, which of them are loaded and active, and their property
// values. It publishes them to the remote-control helpers of stubs/RemoteControl, prints one line
// for each call that it takes, fires the event whose name is typed on its console to every
// client subscribed to it, and answers a snapshot with the active scene's values drawn as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;

using Ventuz.Kernel;
using Ventuz.Kernel.Remoting;

namespace RenderHost
{
	public class Program
	{
		/// <summary>
		/// Usage: RenderHost.exe [scene file]; without one, scenes.txt beside the program is read.
		/// </summary>
		public static void Main(string[] args)
		{
			string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.txt");
			SceneHost host = new SceneHost(ReadScenes(file));

			RenderHostChannel.Register("RenderHost", RenderHostChannel.Port);
			RemotingServices.Marshal(host, RenderHostChannel.ObjectUri, typeof(IRenderHost));

			host.Print("listening on port {0}; type an event's name to fire it", RenderHostChannel.Port);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
					host.Fire(line.Trim());
			}
			// Without a console the host goes on serving until it is stopped.
			Thread.Sleep(Timeout.Infinite);
		}

		public static List<Scene> ReadScenes(string file)
		{
			List<Scene> scenes = new List<Scene>();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;

				string[] parts = line.Split(new char[] { ' ' }, 3);
				string kind = parts[0];
				if (kind == "scene")
				{
					scenes.Add(new Scene(parts[1]));
					continue;
				}

				Scene scene = scenes[scenes.Count - 1];
				string value = parts.Length > 2 ? parts[2] : "";
				switch (kind)
				{
					case "text": scene.AddProperty(parts[1], typeof(string), value); break;
					case "int": scene.AddProperty(parts[1], typeof(int), int.Parse(value, CultureInfo.InvariantCulture)); break;
					case "float": scene.AddProperty(parts[1], typeof(float), float.Parse(value, CultureInfo.InvariantCulture)); break;
					case "bool": scene.AddProperty(parts[1], typeof(bool), bool.Parse(value)); break;
					case "method": scene.Externals.Add(new VExternalInfo(parts[1], VExternalType.Button, null)); break;
					case "event": scene.Externals.Add(new VExternalInfo(parts[1], VExternalType.Event, null)); break;
					default: throw new FormatException("Unknown kind of external in " + file + ": " + line);
				}
			}
			return scenes;
		}
	}
}
