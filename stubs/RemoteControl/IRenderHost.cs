// Stand-in for the render machine's remote-control client library, written from the calls of
// 001_NetRemoting and 003_RemoteClient. The helpers reach the host (stubs/RenderHost) over TCP
// through .NET Remoting: the host publishes one IRenderHost object, and every call of the helpers
// becomes a call on it.
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

using Ventuz.Kernel.Remoting;

namespace Ventuz.Kernel
{
	/// <summary>
	/// The host's remote object. Scenes are named by their full path, such as "/Demo/Lower_Third".
	/// </summary>
	public interface IRenderHost
	{
		string MachineName { get; }
		Version Version { get; }
		string[] GetExistingScenes();
		/// <summary>
		/// Answers the loaded scenes and the active one, all in lower case.
		/// </summary>
		string[] GetLoadedScenes(out string active);
		void UnloadAll();
		void LoadScene(string path, LoadBehavior behavior);
		void Activate(string path);
		void UnloadScene(string path);
		VExternalInfo[] GetExternals(string path);
		object[] GetProperties(string path, string[] names);
		/// <summary>
		/// Applies a group of property values and method calls to one scene, all or none.
		/// </summary>
		void Apply(string path, SceneChange[] changes);
		void Subscribe(string path, string eventName, SceneEventSink sink);
		void Unsubscribe(SceneEventSink sink);
		/// <summary>
		/// Answers a picture of the active scene as PNG bytes.
		/// </summary>
		byte[] Snapshot();
	}

	/// <summary>
	/// Where the host listens: the port on every address of its machine, and the object's name.
	/// </summary>
	public static class RenderHostChannel
	{
		public const int Port = 19750;
		public const string ObjectUri = "RenderHost";

		/// <summary>
		/// Registers a TCP channel that calls out and takes calls on the port (0: any free one). It
		/// takes objects passed by reference, such as event sinks, too.
		/// </summary>
		public static void Register(string name, int port)
		{
			BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
			server.TypeFilterLevel = TypeFilterLevel.Full;
			IDictionary properties = new Hashtable();
			properties["name"] = name;
			properties["port"] = port;
			ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);
		}
	}

	/// <summary>
	/// One property value (Invoke false) or one method call (Invoke true, Value unused).
	/// </summary>
	[Serializable]
	public class SceneChange
	{
		public string Name;
		public object Value;
		public bool Invoke;
	}
}
