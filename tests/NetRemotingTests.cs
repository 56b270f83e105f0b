/*
 * Drives the 001_NetRemoting window against the shared host process and checks the lines the host
 * prints. Each test opens a Form1 and usually clicks Connect first. It then takes a mark with
 * host.Sync just before the action under test, so that lines from earlier steps and earlier tests
 * fall before it. Lines(mark, n) waits for a known number of lines. LinesSince(mark) syncs again
 * and collects whatever the action produced, which also proves that nothing was sent.
 */
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

using Xunit;

namespace Tests
{
	/// <summary>
	/// 001_NetRemoting against the stand-in host: each test clicks as a user would and reads what
	/// the host printed.
	/// </summary>
	[Collection("host")]
	public class NetRemotingTests
	{
		/// <summary>
		/// The host prefixes each set, invoke, group and subscribe line with the scene path and a
		/// colon, as in "/Net_Remoting_1: set /Value1 = 2.5".
		/// </summary>
		private const string Scene = "/Net_Remoting_1: ";
		private HostProcess host;

		public NetRemotingTests(HostProcess host)
		{
			this.host = host;
			// Culture-dependent parsing and formatting on this thread, where the form also runs,
			// then read "2.5" with a dot as the decimal separator on any machine.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		}

		private static NetRemoting.Form1 Open()
		{
			NetRemoting.Form1 form = new NetRemoting.Form1();
			form.Show();
			return form;
		}

		/// <summary>
		/// Clicks Connect and answers the lines that the host printed for it.
		/// </summary>
		private string[] Connect(Form form)
		{
			int mark = host.Sync();
			FormDriver.Click(form, "button_Connect");
			return host.LinesSince(mark);
		}

		[Fact]
		public void ConnectUnloadsAllLoadsTheSceneAsTheActiveOneAndSubscribesItsEvents()
		{
			using (NetRemoting.Form1 form = Open())
			{
				// "activate" appears twice. LoadScene with an activating behavior prints it once.
				// A later Activate of the already loaded scene prints it again without a second
				// "load" line.
				Assert.Equal(new string[] { "unload all", "load /Net_Remoting_1", "activate /Net_Remoting_1",
					Scene + "subscribe /ImageLoaded1", Scene + "subscribe /ImageLoaded2", "activate /Net_Remoting_1" },
					Connect(form));
			}
		}

		[Fact]
		public void AfterConnectTheWindowClosesEvenWhenTheHostIsGone()
		{
			using (NetRemoting.Form1 form = Open())
			{
				Connect(form);
				// Stopped kills the host, disposes the form while no host answers, then starts the
				// host again for the following tests.
				host.Stopped(form.Dispose);
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void SendDataSendsImagesValuesTitlesAndCrawlTextInOneGroup()
		{
			using (NetRemoting.Form1 form = Open())
			{
				Connect(form);
				FormDriver.Get<ComboBox>(form, "comboBox_Images_2").SelectedIndex = 3;
				FormDriver.Type(form, "textBox_Value_1", "2.5");
				FormDriver.Type(form, "textBox_Value_4", "-4");
				FormDriver.Type(form, "textBox_Title_3", "Kiwis");
				FormDriver.Type(form, "textBox_Crawltext", "Breaking news");

				int mark = host.Sync();
				FormDriver.Click(form, "Button_Send");

				// Twelve lines are expected: the host prints "group of 11" only because the group
				// has more than one change, followed by one line for each of the 11 changes.
				Assert.Equal(new string[] {
					Scene + "group of 11",
					Scene + "set /Image1 = peppers.jpg", Scene + "set /Image2 = banana.jpg",
					Scene + "set /Value1 = 2.5", Scene + "set /Value2 = 1", Scene + "set /Value3 = 1", Scene + "set /Value4 = -4",
					Scene + "set /Title1 = Avocados", Scene + "set /Title2 = Bananas", Scene + "set /Title3 = Kiwis", Scene + "set /Title4 = Peppers",
					Scene + "set /CrawlText = Breaking news" }, host.Lines(mark, 12));
			}
		}

		[Fact]
		public void SendDataWithABadValueShowsTheErrorAndLeavesOutOnlyTheValues()
		{
			using (NetRemoting.Form1 form = Open())
			{
				Connect(form);
				FormDriver.Type(form, "textBox_Value_3", "abc");

				int mark = host.Sync();
				Assert.Equal(new string[] { "All Chart Values must be of type Float!" },
					FormDriver.Dialogs(() => FormDriver.Click(form, "Button_Send")));

				// Seven changes are sent: two images, four titles and the crawl text. The bad
				// entry drops all four values, not only the third.
				Assert.Equal(new string[] {
					Scene + "group of 7",
					Scene + "set /Image1 = peppers.jpg", Scene + "set /Image2 = avocado.jpg",
					Scene + "set /Title1 = Avocados", Scene + "set /Title2 = Bananas", Scene + "set /Title3 = Tomatos", Scene + "set /Title4 = Peppers",
					Scene + "set /CrawlText = Text for the Crawl..." }, host.LinesSince(mark));
			}
		}

		[Fact]
		public void FlipAndCrawlButtonsInvokeTheirMethods()
		{
			using (NetRemoting.Form1 form = Open())
			{
				Connect(form);

				int mark = host.Sync();
				FormDriver.Click(form, "button_Flip");
				FormDriver.Click(form, "button_Restart");
				FormDriver.Click(form, "button_Pause");
				FormDriver.Click(form, "button_Continue");

				// Each click sends a single change, so the host prints no group line and four
				// lines follow the mark.
				Assert.Equal(new string[] { Scene + "invoke /Next", Scene + "invoke /CrawlRestart", Scene + "invoke /CrawlPause", Scene + "invoke /CrawlContinue" },
					host.Lines(mark, 4));
			}
		}

		[Fact]
		public void AutoUpdateSendsTheEditedGroupOnlyAfterConnect()
		{
			using (NetRemoting.Form1 form = Open())
			{
				FormDriver.Get<CheckBox>(form, "checkBox_Autoupdate").Checked = true;
				int mark = host.Sync();
				FormDriver.Type(form, "textBox_Crawltext", "Before connect");
				FormDriver.Get<ComboBox>(form, "comboBox_Images_1").SelectedIndex = 3;
				// With auto-update on but no connection, edits reach the host not at all.
				Assert.Empty(host.LinesSince(mark));

				Connect(form);
				mark = host.Sync();
				FormDriver.Get<ComboBox>(form, "comboBox_Images_1").SelectedIndex = 2;
				FormDriver.Type(form, "textBox_Value_2", "7");
				FormDriver.Type(form, "textBox_Title_1", "Limes");
				FormDriver.Type(form, "textBox_Crawltext", "After connect");

				// The fourteen lines come from four edits. The image edit sends both images (3
				// lines), the value edit sends all four values (5 lines), and the title edit sends
				// all four titles (5 lines). The crawl text goes alone, with no group line (1
				// line).
				Assert.Equal(new string[] {
					Scene + "group of 2", Scene + "set /Image1 = tomatos.jpg", Scene + "set /Image2 = avocado.jpg",
					Scene + "group of 4", Scene + "set /Value1 = 1", Scene + "set /Value2 = 7", Scene + "set /Value3 = 1", Scene + "set /Value4 = 1",
					Scene + "group of 4", Scene + "set /Title1 = Limes", Scene + "set /Title2 = Bananas", Scene + "set /Title3 = Tomatos", Scene + "set /Title4 = Peppers",
					Scene + "set /CrawlText = After connect" }, host.Lines(mark, 14));
			}
		}
	}
}
