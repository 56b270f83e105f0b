// Part of the stand-in remote-control client library: see IRenderHost.cs.
using System;

namespace Ventuz.Kernel.Remoting
{
	/// <summary>
	/// What an external of a scene is: a property, a method (Button) or an event.
	/// </summary>
	public enum VExternalType
	{
		Property,
		Button,
		Event
	}

	/// <summary>
	/// One external of a scene: its name, its kind and, for a property, the .NET type of its value.
	/// </summary>
	[Serializable]
	public class VExternalInfo
	{
		private string name;
		private VExternalType type;
		private Type propertyType;

		public VExternalInfo(string name, VExternalType type, Type propertyType)
		{
			this.name = name;
			this.type = type;
			this.propertyType = propertyType;
		}

		public string Name
		{
			get { return name; }
		}

		public VExternalType Type
		{
			get { return type; }
		}

		/// <summary>
		/// The .NET type of a property's value; null for a method or an event.
		/// </summary>
		public Type GetPropertyType()
		{
			return propertyType;
		}
	}
}
