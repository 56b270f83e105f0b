// Stand-in for the OSC library that 002_OSCTest uses: a small working replacement, written from
// that program's calls, that sends OSC 1.0 bundles as single UDP datagrams.
//
// Encoding: all numbers are big-endian; an int is 'i' (32 bits), a float is 'f' (32-bit IEEE);
// a plain string is 's' in ASCII, as OSC 1.0 defines it, so a letter outside ASCII goes out as
// '?'; an OscUnicodeString is 's' in UTF-8, so non-ASCII letters arrive intact and an ASCII-only
// receiver still reads it as a string. Every string is null-terminated and padded to 4 bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Ventuz.OSC
{
	/// <summary>
	/// A string that is sent in UTF-8 instead of ASCII.
	/// </summary>
	public class OscUnicodeString
	{
		private string text;

		public OscUnicodeString(string text)
		{
			this.text = text;
		}

		internal string Text
		{
			get { return text; }
		}
	}

	/// <summary>
	/// One OSC message: an address and its arguments (int, float, string or OscUnicodeString).
	/// </summary>
	public class OscElement
	{
		private string address;
		private object[] args;

		public OscElement(string address, params object[] args)
		{
			this.address = address;
			this.args = args ?? new object[0];
		}

		internal byte[] ToBytes()
		{
			MemoryStream tags = new MemoryStream();
			MemoryStream data = new MemoryStream();
			tags.WriteByte((byte)',');
			foreach (object arg in args)
			{
				if (arg is int)
				{
					tags.WriteByte((byte)'i');
					WriteBigEndian(data, BitConverter.GetBytes((int)arg));
				}
				else if (arg is float)
				{
					tags.WriteByte((byte)'f');
					WriteBigEndian(data, BitConverter.GetBytes((float)arg));
				}
				else if (arg is string)
				{
					tags.WriteByte((byte)'s');
					WriteString(data, Encoding.ASCII.GetBytes((string)arg));
				}
				else if (arg is OscUnicodeString)
				{
					tags.WriteByte((byte)'s');
					WriteString(data, Encoding.UTF8.GetBytes(((OscUnicodeString)arg).Text ?? ""));
				}
				else
				{
					throw new ArgumentException("OSC can't send an argument of type " + (arg == null ? "null" : arg.GetType().Name) + " at " + address);
				}
			}

			MemoryStream message = new MemoryStream();
			WriteString(message, Encoding.ASCII.GetBytes(address));
			WriteString(message, tags.ToArray());
			data.WriteTo(message);
			return message.ToArray();
		}

		internal static void WriteBigEndian(Stream stream, byte[] bytes)
		{
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bytes);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Writes the bytes, a terminating null and up to three more nulls to reach a multiple of 4.
		/// </summary>
		internal static void WriteString(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
			int padding = 4 - bytes.Length % 4;
			stream.Write(new byte[padding], 0, padding);
		}
	}

	/// <summary>
	/// A bundle of elements with the time tag "immediately". A null element is left out.
	/// </summary>
	public class OscBundle
	{
		private List<OscElement> elements = new List<OscElement>();

		public void AddElement(OscElement element)
		{
			if (element != null)
				elements.Add(element);
		}

		internal byte[] ToBytes()
		{
			MemoryStream bundle = new MemoryStream();
			OscElement.WriteString(bundle, Encoding.ASCII.GetBytes("#bundle"));
			// The time tag 1: seconds 0, fraction 1, which OSC defines as "immediately".
			OscElement.WriteBigEndian(bundle, BitConverter.GetBytes(1L));
			foreach (OscElement element in elements)
			{
				byte[] message = element.ToBytes();
				OscElement.WriteBigEndian(bundle, BitConverter.GetBytes(message.Length));
				bundle.Write(message, 0, message.Length);
			}
			return bundle.ToArray();
		}
	}

	/// <summary>
	/// Sends bundles to one host and port over UDP. The host is resolved here, so an address that
	/// can't be resolved throws in the constructor.
	/// </summary>
	public class UdpWriter
	{
		private UdpClient client = new UdpClient();
		private IPEndPoint target;

		public UdpWriter(string host, int port)
		{
			IPAddress address;
			if (!IPAddress.TryParse(host, out address))
				address = Array.Find(Dns.GetHostAddresses(host), a => a.AddressFamily == AddressFamily.InterNetwork);
			if (address == null)
				throw new ArgumentException("No IPv4 address found for " + host);
			target = new IPEndPoint(address, port);
		}

		public void SendBundle(OscBundle bundle)
		{
			byte[] datagram = bundle.ToBytes();
			client.Send(datagram, datagram.Length, target);
		}
	}
}
