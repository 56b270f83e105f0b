// Part of the stand-in render host: see Program.cs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Threading;

using Ventuz.Kernel;
using Ventuz.Kernel.Remoting;

namespace RenderHost
{
	/// <summary>
	/// A scene of the scene file: its externals and the current value of each property, which
	/// goes back to the file's value when the scene is unloaded.
	/// </summary>
	public class Scene
	{
		public readonly string Path;
		public readonly List<VExternalInfo> Externals = new List<VExternalInfo>();
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
		private readonly Dictionary<string, object> initialValues = new Dictionary<string, object>();

		public Scene(string path)
		{
			Path = path;
		}

		public void AddProperty(string name, Type type, object value)
		{
			Externals.Add(new VExternalInfo(name, VExternalType.Property, type));
			Values[name] = initialValues[name] = value;
		}

		public void Unload()
		{
			foreach (KeyValuePair<string, object> initial in initialValues)
				Values[initial.Key] = initial.Value;
		}

		/// <summary>
		/// The external of that name and kind (any property for Property); unknown ones are refused.
		/// </summary>
		public VExternalInfo Find(string name, VExternalType type)
		{
			VExternalInfo ext = Externals.Find(x => x.Name == name);
			if (ext == null || ext.Type != type)
				throw new ArgumentException(string.Format("Scene {0} has no {1} {2}", Path, type.ToString().ToLower(), name));
			return ext;
		}
	}

	/// <summary>
	/// The host's remote object: keeps the scenes, which are loaded, which is active, and the
	/// event subscriptions.
	/// </summary>
	public class SceneHost : MarshalByRefObject, IRenderHost
	{
		private class Subscription
		{
			public Scene Scene;
			public string EventName;
			public SceneEventSink Sink;
		}

		private List<Scene> scenes;
		private List<Scene> loaded = new List<Scene>();
		private Scene active;
		private List<Subscription> subscriptions = new List<Subscription>();

		public SceneHost(List<Scene> scenes)
		{
			this.scenes = scenes;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Prints one line of what the host took.
		/// </summary>
		public void Print(string format, params object[] args)
		{
			Console.WriteLine(format, args);
		}

		private Scene FindScene(string path)
		{
			Scene scene = scenes.Find(s => string.Equals(s.Path, path, StringComparison.OrdinalIgnoreCase));
			if (scene == null)
				throw new ArgumentException("Unknown scene: " + path);
			return scene;
		}

		public string MachineName
		{
			get { return Environment.MachineName; }
		}

		public Version Version
		{
			get { return typeof(SceneHost).Assembly.GetName().Version; }
		}

		public string[] GetExistingScenes()
		{
			return scenes.ConvertAll(s => s.Path).ToArray();
		}

		public string[] GetLoadedScenes(out string activePath)
		{
			lock (this)
			{
				activePath = active == null ? null : active.Path.ToLower();
				return loaded.ConvertAll(s => s.Path.ToLower()).ToArray();
			}
		}

		public void UnloadAll()
		{
			lock (this)
			{
				Print("unload all");
				loaded.ForEach(s => s.Unload());
				loaded.Clear();
				active = null;
			}
		}

		public void LoadScene(string path, LoadBehavior behavior)
		{
			lock (this)
			{
				Scene scene = Load(path);
				if ((behavior & (LoadBehavior.SetActiveScene | LoadBehavior.Render)) != 0)
					MakeActive(scene);
			}
		}

		/// <summary>
		/// Makes the scene the active one, loading it first where it isn't loaded.
		/// </summary>
		public void Activate(string path)
		{
			lock (this)
			{
				MakeActive(Load(path));
			}
		}

		private Scene Load(string path)
		{
			Scene scene = FindScene(path);
			if (!loaded.Contains(scene))
			{
				Print("load {0}", scene.Path);
				loaded.Add(scene);
			}
			return scene;
		}

		private void MakeActive(Scene scene)
		{
			Print("activate {0}", scene.Path);
			active = scene;
		}

		public void UnloadScene(string path)
		{
			lock (this)
			{
				Scene scene = FindScene(path);
				Print("unload {0}", scene.Path);
				if (loaded.Remove(scene))
					scene.Unload();
				if (active == scene)
					active = null;
			}
		}

		public VExternalInfo[] GetExternals(string path)
		{
			return FindScene(path).Externals.ToArray();
		}

		public object[] GetProperties(string path, string[] names)
		{
			lock (this)
			{
				Scene scene = FindScene(path);
				return Array.ConvertAll(names, name => scene.Values[scene.Find(name, VExternalType.Property).Name]);
			}
		}

		/// <summary>
		/// Checks and converts every change first, so a group with one bad change applies none.
		/// </summary>
		public void Apply(string path, SceneChange[] changes)
		{
			lock (this)
			{
				Scene scene = FindScene(path);
				object[] values = new object[changes.Length];
				for (int i = 0; i < changes.Length; i++)
				{
					if (changes[i].Invoke)
						scene.Find(changes[i].Name, VExternalType.Button);
					else
						values[i] = Convert.ChangeType(changes[i].Value, scene.Find(changes[i].Name, VExternalType.Property).GetPropertyType(), CultureInfo.InvariantCulture);
				}

				if (changes.Length > 1)
					Print("{0}: group of {1}", scene.Path, changes.Length);
				for (int i = 0; i < changes.Length; i++)
				{
					if (changes[i].Invoke)
					{
						Print("{0}: invoke {1}", scene.Path, changes[i].Name);
					}
					else
					{
						scene.Values[changes[i].Name] = values[i];
						Print("{0}: set {1} = {2}", scene.Path, changes[i].Name, Format(values[i]));
					}
				}
			}
		}

		private static string Format(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public void Subscribe(string path, string eventName, SceneEventSink sink)
		{
			lock (this)
			{
				Subscription subscription = new Subscription();
				subscription.Scene = FindScene(path);
				subscription.EventName = subscription.Scene.Find(eventName, VExternalType.Event).Name;
				subscription.Sink = sink;
				subscriptions.Add(subscription);
				Print("{0}: subscribe {1}", subscription.Scene.Path, eventName);
			}
		}

		public void Unsubscribe(SceneEventSink sink)
		{
			lock (this)
			{
				int count = subscriptions.RemoveAll(s => s.Sink == sink);
				Print("unsubscribe {0} events", count);
			}
		}

		/// <summary>
		/// Fires the event to each subscriber on a thread of its own, so a slow or vanished client
		/// holds up neither the console nor the others; a client that can't be reached is dropped.
		/// </summary>
		public void Fire(string eventName)
		{
			List<Subscription> targets;
			lock (this)
			{
				targets = subscriptions.FindAll(s => s.EventName == eventName);
			}
			Print("fire {0} to {1} subscribers", eventName, targets.Count);
			foreach (Subscription target in targets)
			{
				ThreadPool.QueueUserWorkItem(delegate
				{
					try
					{
						target.Sink.Fire(eventName);
					}
					catch (Exception ex)
					{
						Print("event {0} not delivered, subscriber dropped: {1}", eventName, ex.Message);
						lock (this)
						{
							subscriptions.Remove(target);
						}
					}
				});
			}
		}

		/// <summary>
		/// A 640 x 480 frame with the active scene's path and each property's name = value drawn as
		/// lines of text.
		/// </summary>
		public byte[] Snapshot()
		{
			List<string> lines = new List<string>();
			lock (this)
			{
				if (active == null)
				{
					lines.Add("no active scene");
				}
				else
				{
					lines.Add(active.Path);
					foreach (VExternalInfo ext in active.Externals)
					{
						if (ext.Type == VExternalType.Property)
							lines.Add(ext.Name + " = " + Format(active.Values[ext.Name]));
					}
				}
			}
			Print("snapshot {0}", lines[0]);

			using (Font font = new Font(FontFamily.GenericSansSerif, 12))
			using (Bitmap bitmap = new Bitmap(640, 480))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Black);
				for (int i = 0; i < lines.Count; i++)
					g.DrawString(lines[i], font, Brushes.White, 8, 8 + 24 * i);

				MemoryStream png = new MemoryStream();
				bitmap.Save(png, ImageFormat.Png);
				return png.ToArray();
			}
		}
	}
}
