/*
 * Drives the remote client form against a host process shared through the "host" test collection.
 * Each test opens a fresh form, clicks through FormDriver and compares the tree, property grid,
 * button panel and event log with what the host printed. Render is the common setup: connect,
 * unload all, select a scene, take a Sync mark, then render, so that only that click's host lines
 * are returned. Other tests take their own mark before an action and read a fixed number of lines
 * after it. PumpUntil waits for changes that reach the form asynchronously, such as events and
 * status icons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Xunit;

namespace Tests
{
	/// <summary>
	/// 003_RemoteClient against the stand-in host: each test clicks as a user would, reads the
	/// window and what the host printed.
	/// </summary>
	[Collection("host")]
	public class RemoteClientTests
	{
		/// <summary>
		/// Prefix of the host lines for the scene's own traffic, as in "/Demo/Lower_Third: invoke
		/// /Show".
		/// </summary>
		private const string Scene = "/Demo/Lower_Third: ";
		private HostProcess host;

		public RemoteClientTests(HostProcess host)
		{
			this.host = host;
		}

		private static RemoteClient.Form1 Open()
		{
			RemoteClient.Form1 form = new RemoteClient.Form1();
			form.Show();
			return form;
		}

		private static TreeView Tree(Form form)
		{
			return FormDriver.Get<TreeView>(form, "tree");
		}

		private static TreeNode LowerThird(Form form)
		{
			// The connect test shows this is "Lower_Third", the first child of the second root
			// node, "Demo".
			return Tree(form).Nodes[1].Nodes[0];
		}

		/// <summary>
		/// Connects, unloads every scene, renders the one picked from the tree and answers the lines
		/// that the host printed for the render.
		/// </summary>
		private string[] Render(Form form, Func<Form, TreeNode> pick)
		{
			FormDriver.Click(form, "btConnect");
			FormDriver.Click(form, "btUnloadall");
			Tree(form).SelectedNode = pick(form);
			// The mark is taken after connect and unload all, so their host lines are left out of
			// Render's result.
			int mark = host.Sync();
			FormDriver.Click(form, "btRender");
			return host.LinesSince(mark);
		}

		private static Button MethodButton(Form form)
		{
			// After Render the method panel holds a single button, /Show, so the first control is
			// that button.
			return (Button)FormDriver.Get<Panel>(form, "bPanel").Controls[0];
		}

		[Fact]
		public void ConnectListsTheScenesAsATreeAndShowsTheVersion()
		{
			using (RemoteClient.Form1 form = Open())
			{
				FormDriver.Click(form, "btConnect");

				TreeView tree = Tree(form);
				// Root nodes show a name as text and carry the path as their Tag. The version
				// appears as the connect button's text.
				Assert.Equal(new string[] { "Net_Remoting_1", "Demo" }, new string[] { tree.Nodes[0].Text, tree.Nodes[1].Text });
				Assert.Equal("/Net_Remoting_1", tree.Nodes[0].Tag);
				Assert.Equal(0, tree.Nodes[1].ImageIndex);
				Assert.Equal("Lower_Third", LowerThird(form).Text);
				Assert.Equal("/Demo/Lower_Third", LowerThird(form).Tag);
				Assert.Equal("1.0.0.0", FormDriver.Get<Button>(form, "btConnect").Text);
			}
		}

		[Fact]
		public void ConnectToAWrongAddressShowsTheErrorAndCanBeTriedAgain()
		{
			using (RemoteClient.Form1 form = Open())
			{
				TextBox address = FormDriver.Get<TextBox>(form, "textBox1");
				address.Text = "no.such.host.invalid";
				Assert.NotEmpty(Assert.Single(FormDriver.Dialogs(() => FormDriver.Click(form, "btConnect"))));
				Assert.Empty(Tree(form).Nodes);

				// A host without a scene list answers its name and version, then fails to list its
				// scenes. Connections are kept by address: this host gets one of its own, so that no
				// later connect reuses a connection to it.
				address.Text = "localhost";
				host.Replace(new RenderHost.SceneHost(null),
					() => Assert.NotEmpty(Assert.Single(FormDriver.Dialogs(() => FormDriver.Click(form, "btConnect")))));
				Assert.Empty(Tree(form).Nodes);

				address.Text = "127.0.0.1";
				FormDriver.Click(form, "btConnect");

				Assert.Equal(2, Tree(form).Nodes.Count);
				// IsVisible checks that the tree was drawn again after the failed attempts emptied
				// it.
				Assert.True(Tree(form).Nodes[1].IsVisible, "the tree is drawn again");
			}
		}

		[Fact]
		public void RenderShowsThePropertiesTheMethodsAndSubscribesTheEvents()
		{
			using (RemoteClient.Form1 form = Open())
			{
				// The expected render order: one load, two activates, then the scene's
				// subscription to its /Shown event.
				Assert.Equal(new string[] { "load /Demo/Lower_Third", "activate /Demo/Lower_Third", "activate /Demo/Lower_Third", Scene + "subscribe /Shown" },
					Render(form, LowerThird));
				object data = FormDriver.Get<PropertyGrid>(form, "propertyGrid1").SelectedObject;
				// The grid's object exposes the scene's values through ICustomTypeDescriptor, one
				// property per path, each with the type of its value.
				PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)data).GetProperties();
				Assert.Equal(3, properties.Count);
				Assert.Equal("Jane Doe", properties["/Name"].GetValue(data));
				Assert.Equal(2, properties["/Line"].GetValue(data));
				Assert.Equal(true, properties["/Visible"].GetValue(data));
				Assert.Equal(typeof(bool), properties["/Visible"].PropertyType);
				Assert.Equal("/Show", Assert.Single(FormDriver.Get<Panel>(form, "bPanel").Controls.Cast<Control>()).Text);
			}
		}

		[Fact]
		public void SendAndMethodButtonsReachTheRenderedScene()
		{
			using (RemoteClient.Form1 form = Open())
			{
				Render(form, LowerThird);
				object data = FormDriver.Get<PropertyGrid>(form, "propertyGrid1").SelectedObject;
				PropertyDescriptorCollection properties = ((ICustomTypeDescriptor)data).GetProperties();
				// Edits go through the property descriptors, as the grid would make them. /Visible
				// is left unchanged and is still sent.
				properties["/Name"].SetValue(data, "Max Muster");
				properties["/Line"].SetValue(data, 7);

				int mark = host.Sync();
				FormDriver.Click(form, "btSend");
				MethodButton(form).PerformClick();

				// Send reports the group size and then one set per property in grid order. The
				// method button's invoke follows.
				Assert.Equal(new string[] { Scene + "group of 3", Scene + "set /Name = Max Muster", Scene + "set /Line = 7", Scene + "set /Visible = True", Scene + "invoke /Show" },
					host.Lines(mark, 5));
			}
		}

		[Fact]
		public void EventsOfTheRenderedSceneAreLoggedAndThoseOfThePreviousSceneNoLonger()
		{
			using (RemoteClient.Form1 form = Open())
			{
				Render(form, LowerThird);
				TextBox log = FormDriver.Get<TextBox>(form, "tbEvents");
				host.Type("/Shown");
				host.Type("/Shown");
				// Events arrive asynchronously and are numbered from 1 in arrival order, so the
				// log is polled. Its text is the failure message.
				Assert.True(FormDriver.PumpUntil(() => log.Text == "EVENT #1: /Shown\r\nEVENT #2: /Shown\r\n"), log.Text);

				// Rendering another scene drops the /Shown subscription. The following /Shown is
				// not logged, so #3 goes to /ImageLoaded2 and no #4 appears.
				Tree(form).SelectedNode = Tree(form).Nodes[0];
				FormDriver.Click(form, "btRender");
				host.Type("/Shown");
				host.Type("/ImageLoaded2");
				Assert.True(FormDriver.PumpUntil(() => log.Text.EndsWith("EVENT #3: /ImageLoaded2\r\n")), log.Text);
				Assert.DoesNotContain("#4", log.Text);
			}
		}

		[Fact]
		public void StatusIconsFollowTheHostEverySecondAndUnloadOnlyALoadedScene()
		{
			using (RemoteClient.Form1 form = Open())
			{
				Render(form, f => Tree(f).Nodes[0]);
				Tree(form).SelectedNode = LowerThird(form);
				FormDriver.Click(form, "btRender");
				Button unload = FormDriver.Get<Button>(form, "btUnload");

				// Both scenes have been rendered. Unload follows the selection: enabled on either
				// scene, disabled on the Demo folder node.
				Assert.Equal(2, Tree(form).Nodes[0].ImageIndex);
				Assert.Equal(3, LowerThird(form).ImageIndex);
				Assert.True(unload.Enabled);
				Tree(form).SelectedNode = Tree(form).Nodes[1];
				Assert.False(unload.Enabled);
				Tree(form).SelectedNode = Tree(form).Nodes[0];
				Assert.True(unload.Enabled);

				Tree(form).SelectedNode = LowerThird(form);
				// The other application changes the host's state directly. The client only learns
				// of it by polling, so its icons change later.
				using (NetRemoting.Form1 other = new NetRemoting.Form1())
				{
					// 001_NetRemoting's Connect unloads every scene, then makes its own the active one.
					other.Show();
					FormDriver.Click(other, "button_Connect");
				}
				// Waits until both icons have changed. Unload is then disabled for the
				// still-selected Lower_Third.
				Assert.True(FormDriver.PumpUntil(() => LowerThird(form).ImageIndex == 1 && Tree(form).Nodes[0].ImageIndex == 3));
				Assert.False(unload.Enabled);
			}
		}

		[Fact]
		public void UnloadAndUnloadAllReachTheHost()
		{
			using (RemoteClient.Form1 form = Open())
			{
				Render(form, LowerThird);

				int mark = host.Sync();
				FormDriver.Click(form, "btUnload");
				FormDriver.Click(form, "btUnloadall");

				// Unload names the selected scene. Unload all names none.
				Assert.Equal(new string[] { "unload /Demo/Lower_Third", "unload all" }, host.Lines(mark, 2));
			}
		}

		[Fact]
		public void SnapshotShowsTheHostsPictureOfTheActiveScene()
		{
			using (RemoteClient.Form1 form = Open())
			{
				Render(form, LowerThird);

				Bitmap bitmap = null;
				int mark = host.Sync();
				// The picture is copied while the dialog shows it: closing the dialog disposes it.
				FormDriver.Dialogs(() => FormDriver.Click(form, "btSnapshot"),
					dialog => bitmap = new Bitmap(FormDriver.Get<PictureBox>(dialog, "pictureBox1").Image));

				Assert.Equal(new string[] { "snapshot /Demo/Lower_Third" }, host.Lines(mark, 1));
				// The scan checks the top 40 rows for any pixel whose red channel is above 128.
				Assert.Equal(new Size(640, 480), bitmap.Size);
				bool drawn = false;
				for (int x = 0; x < bitmap.Width && !drawn; x++)
					for (int y = 0; y < 40 && !drawn; y++)
						drawn = bitmap.GetPixel(x, y).R > 128;
				Assert.True(drawn, "the scene's path is drawn");
			}
		}
	}
}
