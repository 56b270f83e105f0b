// Part of the stand-in remote-control client library: see IRenderHost.cs.
using System;
using System.Collections.Generic;

using Ventuz.Kernel;

namespace Ventuz.Kernel.Remoting
{
	public delegate void VentuzEventHandler(object sender, string senderName);

	/// <summary>
	/// One loaded scene. Values set and methods invoked between BeginBatch and EndBatch reach the
	/// host as one group at EndBatch; outside a batch each call is sent at once.
	/// </summary>
	public class VentuzSceneHelper
	{
		private IRenderHost host;
		private string path;
		private List<SceneChange> batch;
		private SceneEventSink sink;

		/// <summary>
		/// Raised, on a thread of the remoting channel, for each subscribed event that the host
		/// fires; senderName is the event's name.
		/// </summary>
		public event VentuzEventHandler Callback;

		internal VentuzSceneHelper(IRenderHost host, string path)
		{
			this.host = host;
			this.path = path;
		}

		public void SubscribeEvent(string name)
		{
			if (sink == null)
				sink = new SceneEventSink(this);
			host.Subscribe(path, name, sink);
		}

		public void UnsubscribeAllEvents()
		{
			if (sink != null)
				host.Unsubscribe(sink);
		}

		internal void OnEvent(string name)
		{
			VentuzEventHandler handler = Callback;
			if (handler != null)
				handler(this, name);
		}

		public void Activate()
		{
			host.Activate(path);
		}

		public void UnloadScene()
		{
			host.UnloadScene(path);
		}

		public VExternalInfo[] GetExternals()
		{
			return host.GetExternals(path);
		}

		public object[] GetProperties(string[] names)
		{
			return host.GetProperties(path, names);
		}

		public void SetProperty(string name, object value)
		{
			SetProperties(new string[] { name }, new object[] { value });
		}

		public void SetProperties(string[] names, object[] values)
		{
			SceneChange[] changes = new SceneChange[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				changes[i] = new SceneChange();
				changes[i].Name = names[i];
				changes[i].Value = values[i];
			}
			Send(changes);
		}

		public void InvokeMethod(string name)
		{
			SceneChange change = new SceneChange();
			change.Name = name;
			change.Invoke = true;
			Send(new SceneChange[] { change });
		}

		public void BeginBatch()
		{
			batch = new List<SceneChange>();
		}

		public void EndBatch()
		{
			List<SceneChange> changes = batch;
			batch = null;
			if (changes != null && changes.Count > 0)
				host.Apply(path, changes.ToArray());
		}

		private void Send(SceneChange[] changes)
		{
			if (batch != null)
				batch.AddRange(changes);
			else
				host.Apply(path, changes);
		}
	}

	/// <summary>
	/// Handed to the host by reference: the host calls Fire for each subscribed event.
	/// </summary>
	public class SceneEventSink : MarshalByRefObject
	{
		private VentuzSceneHelper scene;

		internal SceneEventSink(VentuzSceneHelper scene)
		{
			this.scene = scene;
		}

		public void Fire(string name)
		{
			scene.OnEvent(name);
		}

		/// <summary>
		/// Lives as long as the scene helper, not for the remoting lease's few minutes.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
