/*
 * Drives the OSC sender form end to end over UDP on the loopback address. Each test gets a fresh
 * form, binds a listener and points the form's port box at it. It then edits controls through
 * FormDriver and checks the datagrams that arrive. Receive parses one datagram as a bundle with
 * ReadString and ReadInt, giving each message as its address followed by its arguments.
 * AssertNothingArrives expects silence by waiting for a receive timeout. Dispose closes the form
 * and the listener so that the next test can bind a port again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Xunit;

namespace Tests
{
	/// <summary>
	/// 002_OSCTest sending to a UDP listener on this machine: each test clicks as a user would and
	/// decodes the datagrams that arrive.
	/// </summary>
	public class OscTests : IDisposable
	{
		private OSC_Test.Form1 form;
		private UdpClient listener;

		public OscTests()
		{
			// Pins the thread culture to invariant, so number text such as "2.5" is not read under
			// the machine's own culture.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			form = new OSC_Test.Form1();
			form.Show();
			listener = Listen();
			// The port box is set only after the listener is bound, so every send from the form
			// goes to this test's listener.
			FormDriver.Get<NumericUpDown>(form, "Port_UpDown").Value = Port(listener);
		}

		public void Dispose()
		{
			form.Dispose();
			listener.Close();
		}

		/// <summary>
		/// A listener on 127.0.0.1 at a free port that the port box allows (1 to 10000).
		/// </summary>
		private static UdpClient Listen()
		{
			// Counts up from 9000 and skips each port whose bind throws a SocketException, for
			// example because it is already in use. The loop has no upper bound of its own.
			for (int port = 9000; ; port++)
			{
				try
				{
					UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
					// A 3000 ms timeout makes a missing datagram fail the test with a
					// SocketException instead of blocking forever.
					client.Client.ReceiveTimeout = 3000;
					return client;
				}
				catch (SocketException)
				{
				}
			}
		}

		private static int Port(UdpClient client)
		{
			return ((IPEndPoint)client.Client.LocalEndPoint).Port;
		}

		/// <summary>
		/// Receives one datagram and decodes it as an OSC bundle sent "immediately": each message
		/// as its address followed by its arguments.
		/// </summary>
		private static List<object[]> Receive(UdpClient client)
		{
			IPEndPoint from = null;
			byte[] data = client.Receive(ref from);
			int pos = 0;
			// Bundle header: the "#bundle" string, then an 8-byte time tag read as two big-endian
			// ints. Values 0 and 1 are the OSC time tag for "immediately".
			Assert.Equal("#bundle", ReadString(data, ref pos));
			Assert.Equal(0, ReadInt(data, ref pos));
			Assert.Equal(1, ReadInt(data, ref pos));

			List<object[]> messages = new List<object[]>();
			while (pos < data.Length)
			{
				int end = ReadInt(data, ref pos) + pos;
				List<object> message = new List<object>();
				message.Add(ReadString(data, ref pos));
				string tags = ReadString(data, ref pos);
				Assert.Equal(',', tags[0]);
				foreach (char tag in tags.Substring(1))
				{
					switch (tag)
					{
						case 'i': message.Add(ReadInt(data, ref pos)); break;
						// The float's bits are read as a big-endian int, then reinterpreted
						// through GetBytes and ToSingle. Both calls use the machine's byte order,
						// so the bits survive: 0x40200000 becomes 2.5f.
						case 'f': message.Add(BitConverter.ToSingle(BitConverter.GetBytes(ReadInt(data, ref pos)), 0)); break;
						case 's': message.Add(ReadString(data, ref pos)); break;
						default: throw new FormatException("type tag " + tag);
					}
				}
				Assert.Equal(end, pos);
				messages.Add(message.ToArray());
			}
			return messages;
		}

		private static int ReadInt(byte[] data, ref int pos)
		{
			// Big-endian assembly: bytes 00 00 00 01 give 1.
			int value = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
			pos += 4;
			return value;
		}

		private static string ReadString(byte[] data, ref int pos)
		{
			int end = Array.IndexOf(data, (byte)0, pos);
			string text = Encoding.UTF8.GetString(data, pos, end - pos);
			// OSC strings end in a NUL and are padded to a multiple of 4. Starting at 8, "/Images"
			// puts the NUL at 15, so the next read starts at (15/4+1)*4 = 16. The formula relies
			// on each string starting on a multiple of 4.
			pos = (end / 4 + 1) * 4;
			return text;
		}

		private static void AssertNothingArrives(UdpClient client)
		{
			// The short 300 ms wait makes the expected timeout quick. The 3000 ms timeout is
			// restored for later receives.
			client.Client.ReceiveTimeout = 300;
			IPEndPoint from = null;
			Assert.Throws<SocketException>(() => client.Receive(ref from));
			client.Client.ReceiveTimeout = 3000;
		}

		[Fact]
		public void SendDataSendsImagesValuesTitlesAndCrawlTextInOneBundle()
		{
			FormDriver.Get<ComboBox>(form, "comboBox_Images_2").SelectedIndex = 3;
			FormDriver.Type(form, "textBox_Value_1", "2.5");
			FormDriver.Type(form, "textBox_Value_4", "-4");
			FormDriver.Type(form, "textBox_Title_2", "Äpfel");
			FormDriver.Type(form, "textBox_Crawltext", "Breaking news");

			FormDriver.Click(form, "Button_Send");

			// Groups the test leaves alone keep the form's defaults: chart values of 1, and the
			// other titles and image.
			Assert.Equal(new List<object[]> {
				new object[] { "/Images", "peppers.jpg", "banana.jpg" },
				new object[] { "/Chartvalues", 2.5f, 1f, 1f, -4f },
				new object[] { "/Charttitles", "Avocados", "Äpfel", "Tomatos", "Peppers" },
				new object[] { "/Crawltext", "Breaking news" } }, Receive(listener));
		}

		[Fact]
		public void SendDataWithABadValueShowsTheErrorAndSendsTheRest()
		{
			FormDriver.Type(form, "textBox_Value_2", "one");

			Assert.Equal(new string[] { "All Chart Values must be of type Float!" },
				FormDriver.Dialogs(() => FormDriver.Click(form, "Button_Send")));

			List<object[]> messages = Receive(listener);
			// Only the group with the bad value is dropped. The other three messages still arrive
			// together in one bundle.
			Assert.Equal(new string[] { "/Images", "/Charttitles", "/Crawltext" }, messages.ConvertAll(m => (string)m[0]));
		}

		[Fact]
		public void FlipAndCrawlButtonsSendTheirAddressWithTheInteger1()
		{
			foreach (string[] button in new string[][] {
				new string[] { "button_Flip", "/Flip" }, new string[] { "button_Restart", "/CrawlRestart" },
				new string[] { "button_Pause", "/CrawlPause" }, new string[] { "button_Continue", "/CrawlContinue" } })
			{
				FormDriver.Click(form, button[0]);
				// Each button sends a bundle holding one message: its address with the int
				// argument 1.
				Assert.Equal(new List<object[]> { new object[] { button[1], 1 } }, Receive(listener));
			}
		}

		[Fact]
		public void AutoUpdateSendsTheEditedGroup()
		{
			// With auto-update on, each edit sends at once. The receives below show which messages
			// each group sends.
			FormDriver.Get<CheckBox>(form, "checkBox_Autoupdate").Checked = true;

			FormDriver.Get<ComboBox>(form, "comboBox_Images_1").SelectedIndex = 2;
			Assert.Equal(new List<object[]> { new object[] { "/Images", "tomatos.jpg", "avocado.jpg" } }, Receive(listener));

			FormDriver.Type(form, "textBox_Value_3", "9");
			// A value edit sends the titles along with the values.
			Assert.Equal(new List<object[]> {
				new object[] { "/Chartvalues", 1f, 1f, 9f, 1f },
				new object[] { "/Charttitles", "Avocados", "Bananas", "Tomatos", "Peppers" } }, Receive(listener));

			FormDriver.Type(form, "textBox_Title_4", "Limes");
			// Message 1 is /Charttitles. Index 4 is the fourth title, because index 0 holds the
			// address.
			Assert.Equal("Limes", Receive(listener)[1][4]);

			FormDriver.Type(form, "textBox_Crawltext", "Live");
			Assert.Equal(new List<object[]> { new object[] { "/Crawltext", "Live" } }, Receive(listener));
		}

		[Fact]
		public void AnEditedAddressTakesEffectAndAnUnresolvableOneShowsItsErrorUntilMended()
		{
			using (UdpClient other = Listen())
			{
				// A second listener shows that a changed port takes effect on the next send.
				FormDriver.Get<NumericUpDown>(form, "Port_UpDown").Value = Port(other);
				FormDriver.Click(form, "button_Flip");
				Assert.Equal("/Flip", Receive(other)[0][0]);

				TextBox address = FormDriver.Get<TextBox>(form, "IP_TextBox");
				address.Text = "no.such.host.invalid";
				// An unresolvable address shows one non-empty dialog per click, on a repeated
				// click too, and sends nothing.
				Assert.NotEmpty(Assert.Single(FormDriver.Dialogs(() => FormDriver.Click(form, "button_Flip"))));
				Assert.Single(FormDriver.Dialogs(() => FormDriver.Click(form, "button_Flip")));
				AssertNothingArrives(other);

				// Going back to a resolvable address lets the next send through to the same port.
				address.Text = "localhost";
				FormDriver.Click(form, "button_Pause");
				Assert.Equal("/CrawlPause", Receive(other)[0][0]);
			}
		}
	}
}
