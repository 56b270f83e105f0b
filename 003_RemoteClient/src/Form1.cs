/*
 * A Windows Forms client for a remote Ventuz instance. It connects to the address typed in the
 * text box and lists the existing scenes as a path tree. It loads and activates the selected scene
 * and puts its externals into a property grid and a column of generated buttons. A one-second
 * timer polls which scenes are loaded and which is active, and recolours the tree icons to match.
 * Scene event callbacks are queued under a lock and appended to the event box on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Resources;

using Ventuz.Kernel;

using Ventuz.Kernel.Remoting;



namespace RemoteClient {
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btConnect;
		private System.Windows.Forms.Button btRender;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Button btUnloadall;
		private System.Windows.Forms.Button btSend;
		private System.Windows.Forms.Panel bPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TreeView tree;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button btUnload;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.TextBox tbEvents;
		private System.Windows.Forms.Button btSnapshot;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Maps each full scene path to its leaf node. GetNode fills it, the timer reads it to set
		/// icons, and each connect attempt clears it.
		/// </summary>
		private System.Collections.Hashtable name2nodes = new Hashtable();
		private VentuzRemoteHelper ventuz;
		private Data data;
		private System.Timers.Timer timer1;
		private VentuzSceneHelper scene;
		/// <summary>
		/// Shared between scene_Callback and UpdateEvents. The queue object is also the lock that
		/// guards the queue and the flag.
		/// </summary>
		private int evCount = 0;
		private bool haveNewEvents = false;
		private System.Collections.Generic.Queue < string > eventQ = new Queue<string>();

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.btConnect = new System.Windows.Forms.Button();
			this.btRender = new System.Windows.Forms.Button();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.btUnloadall = new System.Windows.Forms.Button();
			this.btSend = new System.Windows.Forms.Button();
			this.bPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tree = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btUnload = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.timer1 = new System.Timers.Timer();
			this.panel4 = new System.Windows.Forms.Panel();
			this.tbEvents = new System.Windows.Forms.TextBox();
			this.btSnapshot = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// btConnect
			// 
			this.btConnect.Location = new System.Drawing.Point(8, 8);
			this.btConnect.Name = "btConnect";
			this.btConnect.TabIndex = 0;
			this.btConnect.Text = "connect";
			this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
			// 
			// btRender
			// 
			this.btRender.Enabled = false;
			this.btRender.Location = new System.Drawing.Point(88, 8);
			this.btRender.Name = "btRender";
			this.btRender.TabIndex = 2;
			this.btRender.Text = "render";
			this.btRender.Click += new System.EventHandler(this.btRender_Click);
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.HelpVisible = false;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(5, 5);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(238, 252);
			this.propertyGrid1.TabIndex = 3;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ToolbarVisible = false;
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.propertyGrid1.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid1_SelectedObjectsChanged);
			// 
			// btUnloadall
			// 
			this.btUnloadall.Enabled = false;
			this.btUnloadall.Location = new System.Drawing.Point(248, 8);
			this.btUnloadall.Name = "btUnloadall";
			this.btUnloadall.TabIndex = 2;
			this.btUnloadall.Text = "unload all";
			this.btUnloadall.Click += new System.EventHandler(this.btUnloadall_Click);
			// 
			// btSend
			// 
			this.btSend.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btSend.Enabled = false;
			this.btSend.Location = new System.Drawing.Point(5, 257);
			this.btSend.Name = "btSend";
			this.btSend.Size = new System.Drawing.Size(238, 32);
			this.btSend.TabIndex = 4;
			this.btSend.Text = "send";
			this.btSend.Click += new System.EventHandler(this.btSend_Click);
			// 
			// bPanel
			// 
			this.bPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.bPanel.Location = new System.Drawing.Point(592, 0);
			this.bPanel.Name = "bPanel";
			this.bPanel.Size = new System.Drawing.Size(96, 326);
			this.bPanel.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.tree);
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.DockPadding.All = 5;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(344, 326);
			this.panel1.TabIndex = 6;
			// 
			// tree
			// 
			this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tree.ImageList = this.imageList1;
			this.tree.Location = new System.Drawing.Point(5, 25);
			this.tree.Name = "tree";
			this.tree.Size = new System.Drawing.Size(334, 256);
			this.tree.TabIndex = 8;
			this.tree.DoubleClick += new System.EventHandler(this.tree_DoubleClick);
			this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// textBox1
			// 
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBox1.Location = new System.Drawing.Point(5, 5);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(334, 20);
			this.textBox1.TabIndex = 4;
			this.textBox1.Text = "127.0.0.1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btRender);
			this.panel2.Controls.Add(this.btUnloadall);
			this.panel2.Controls.Add(this.btConnect);
			this.panel2.Controls.Add(this.btUnload);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(5, 281);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(334, 40);
			this.panel2.TabIndex = 3;
			// 
			// btUnload
			// 
			this.btUnload.Enabled = false;
			this.btUnload.Location = new System.Drawing.Point(168, 8);
			this.btUnload.Name = "btUnload";
			this.btUnload.TabIndex = 2;
			this.btUnload.Text = "unload";
			this.btUnload.Click += new System.EventHandler(this.btUnload_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.propertyGrid1);
			this.panel3.Controls.Add(this.btSend);
			this.panel3.Controls.Add(this.btSnapshot);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.DockPadding.All = 5;
			this.panel3.Location = new System.Drawing.Point(344, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(248, 326);
			this.panel3.TabIndex = 7;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.tbEvents);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 326);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(688, 72);
			this.panel4.TabIndex = 8;
			// 
			// tbEvents
			// 
			this.tbEvents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbEvents.Location = new System.Drawing.Point(0, 0);
			this.tbEvents.Multiline = true;
			this.tbEvents.Name = "tbEvents";
			this.tbEvents.ReadOnly = true;
			this.tbEvents.Size = new System.Drawing.Size(688, 72);
			this.tbEvents.TabIndex = 0;
			this.tbEvents.Text = "";
			// 
			// btSnapshot
			// 
			this.btSnapshot.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btSnapshot.Location = new System.Drawing.Point(5, 289);
			this.btSnapshot.Name = "btSnapshot";
			this.btSnapshot.Size = new System.Drawing.Size(238, 32);
			this.btSnapshot.TabIndex = 5;
			this.btSnapshot.Text = "snapshot";
			this.btSnapshot.Click += new System.EventHandler(this.btSnapshot_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 398);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.bPanel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel4);
			this.Name = "Remote Client";
			this.Text = "Remote Client";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try
			{
				throw new Exception();
			}
			catch {}

			Application.Run(new Form1());
		}

		private void btConnect_Click(object sender, System.EventArgs e)
		{
			// Connects at most once: the button is disabled after success; a failed connect clears
			// the helper, so that connect can be tried again.
			if (ventuz == null)
			{
				try
				{
					// The catch also calls EndUpdate, so a failed connect does not leave the tree
					// suspended from drawing.
					tree.BeginUpdate();
					tree.Nodes.Clear();
					name2nodes.Clear();
					tbEvents.Text = "";

					ventuz = new VentuzRemoteHelper(textBox1.Text);

					btConnect.Enabled = false;
					// Once connected, the disabled connect button shows the server version with
					// four components.
					btConnect.Text = ventuz.Version.ToString(4);
					btUnloadall.Enabled = true;

					string [] sl = ventuz.Ventuz.GetExistingScenes();
					
					if (sl != null)
					{
						foreach(string _s in sl)
						{
							if (_s != null)
							{
								// For example, "/Scenes/Intro" splits into "", "Scenes" and
								// "Intro". The empty first token means the path began with a
								// slash, so GetNode starts at index 1 and builds a node "Scenes"
								// with a child "Intro". Paths without a leading slash are skipped.
								string[] tok = _s.Split('/');
								if (tok.Length >= 2 && tok[0] == "")
								{
									GetNode(tree.Nodes, tok, 1, _s);
								}
							}
						}
					}
					tree.EndUpdate();
				}
				catch (Exception ex)
				{
					tree.EndUpdate();
					ventuz = null;
					btConnect.Enabled = true;
					btConnect.Text = "connect";
					btUnloadall.Enabled = false;
					MessageBox.Show(this, ex.Message);
				}
			}

		}

		/// <summary>
		/// Recursively finds or creates one node per path token, reusing existing nodes, so scenes
		/// that share a folder share its nodes. Intermediate nodes get image 0. The last token's
		/// node gets image 1 (not loaded), the full path as Tag, and an entry in name2nodes. It
		/// returns null when index is already past the tokens.
		/// </summary>
		private TreeNode GetNode(TreeNodeCollection nodes, string[] tok, int index, string name)
		{
			if (nodes == null || tok == null || index >= tok.Length) return null;

			TreeNode tn = null;

			foreach(TreeNode n in nodes)
			{
				if (n.Text == tok[index])
				{
					tn = n;
					break;
				}
			}

			if (tn == null)
			{
                tn = new TreeNode(tok[index]);
				nodes.Add(tn);
			}

			index++;
			if (index < tok.Length)
			{
				tn.ImageIndex = 0;
				tn.SelectedImageIndex = 0;
				return GetNode(tn.Nodes, tok, index, name);
			}
			else
			{
				name2nodes[name] = tn;
				tn.SelectedImageIndex = 1;
				tn.ImageIndex = 1;
				tn.Tag = name;
				return tn;
			}
		}

		/// <summary>
		/// Render needs a leaf, meaning a node with a Tag. Unload needs an image above 1, which the
		/// timer sets only for loaded (2) or active (3) scenes. The timer calls this with null
		/// arguments, so the event data must not be used.
		/// </summary>
		private void tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			btRender.Enabled = tree.SelectedNode != null && tree.SelectedNode.Tag != null;
			btUnload.Enabled = tree.SelectedNode != null && tree.SelectedNode.ImageIndex > 1;
		}

		private void btRender_Click(object sender, System.EventArgs e)
		{
			if (ventuz == null || tree.SelectedNode == null || tree.SelectedNode.Tag == null) return;

			try
			{
                // The previous scene's subscriptions and callback are removed first, so its events
                // stop reaching the event box before the new scene is loaded.
                if (scene != null)
				{
					scene.UnsubscribeAllEvents();
					scene.Callback -= new VentuzEventHandler(scene_Callback);
					scene = null;
				}
				// Clearing the grid fires SelectedObjectsChanged, which disables send until new
				// data is shown.
				propertyGrid1.SelectedObject = null;

				string name = (string)tree.SelectedNode.Tag;
				scene = ventuz.LoadScene(name, Ventuz.Kernel.Remoting.LoadBehavior.Render | Ventuz.Kernel.Remoting.LoadBehavior.Silent);
				scene.Activate();
				// The callback is attached before SetButtonsAndEvents subscribes the scene's
				// events.
				scene.Callback += new VentuzEventHandler(scene_Callback);


				VExternalInfo [] ext = scene.GetExternals();
				
				data = new Data(scene, ext);
				propertyGrid1.SelectedObject = data;
				SetButtonsAndEvents(ext);

				// Refreshes the icons immediately instead of waiting for the next timer tick.
				timer1_Elapsed(this, null);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Render Failed");
			}
		}

		private void btUnload_Click(object sender, System.EventArgs e)
		{
			if (ventuz == null || tree.SelectedNode == null || tree.SelectedNode.ImageIndex <= 1) return;
			
			try
			{
				string name = (string)tree.SelectedNode.Tag;
				// LoadScene with the Unload flag returns a helper for the named scene, and
				// UnloadScene then removes that scene.
				VentuzSceneHelper h = ventuz.LoadScene(name, Ventuz.Kernel.Remoting.LoadBehavior.Unload | Ventuz.Kernel.Remoting.LoadBehavior.Silent);
				h.UnloadScene();
				
				timer1_Elapsed(this, null);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Unload Failed");
			}
		}

		/// <summary>
		/// Rebuilds the button column for the current scene. It uses the scene field, so that field
		/// must already hold the new scene.
		/// </summary>
		private void SetButtonsAndEvents(VExternalInfo[] ext)
		{
			// Disposing a control removes it from its parent's collection, which is why this loop
			// ends.
			while (bPanel.Controls.Count > 0) 
			{
				bPanel.Controls[0].Dispose();
			}

			if (ext != null)
			{
				// Buttons are 20 px high and stacked 24 px apart. With three button externals
				// their tops are at 5, 29 and 53.
				int y = 5;
				for(int i = 0; i < ext.Length; i++)
				{
					if (ext[i].Type == Ventuz.Kernel.Remoting.VExternalType.Button)
					{
						Button b = new Button();
						b.Location = new Point(5, y);
						b.Size = new Size(bPanel.Width-10, 20);
						b.Text = ext[i].Name;
						b.Click += new EventHandler(b_Click);
						b.Tag = ext[i];
						bPanel.Controls.Add(b);
						y += 24;
					}

					if (ext[i].Type == Ventuz.Kernel.Remoting.VExternalType.Event)
					{
						scene.SubscribeEvent(ext[i].Name);
					}
				}
			}
		}
		
		

		private void tree_DoubleClick(object sender, System.EventArgs e)
		{
			btRender_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// The icons are not refreshed here. The next timer tick updates them within a second.
		/// </summary>
		private void btUnloadall_Click(object sender, System.EventArgs e)
		{
			if (ventuz != null)
				ventuz.UnloadAll();
		}

		private void propertyGrid1_SelectedObjectsChanged(object sender, System.EventArgs e)
		{
			btSend.Enabled = propertyGrid1.SelectedObject != null;
		}

		private void btSend_Click(object sender, System.EventArgs e)
		{
			if (data != null)
				data.Send();
		}

		private void b_Click(object sender, System.EventArgs e)
		{
			if (scene == null) return;

			// The Tag holds the external set in SetButtonsAndEvents, and the call goes to the
			// scene that is current when the button is clicked.
			VExternalInfo ext = (VExternalInfo)((Control)sender).Tag;
			scene.InvokeMethod(ext.Name);
		}

		/// <summary>
		/// Because SynchronizingObject is this form, the handler runs on the UI thread, so it can
		/// change tree nodes directly. Any exception during a poll is swallowed, and the icons stay
		/// as they were.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (ventuz != null)
			{
				try
				{
					
					string _active;
					string [] _loaded = ventuz.GetLoadedScenes(out _active);

					IDictionaryEnumerator denum = name2nodes.GetEnumerator();
					while(denum.MoveNext())
					{						
						string name = (string)denum.Key;
						TreeNode tn = (TreeNode)denum.Value;

						// Only the map key is lowercased, so a match requires the loaded and
						// active names to come back in lowercase.
						name = name.ToLower();
						if (Array.IndexOf(_loaded, name) >= 0)
						{
							if (name == _active)
							{
								if (tn.ImageIndex != 3)
								{
									tn.SelectedImageIndex = 3;
									tn.ImageIndex = 3;
								}
							}
							else
							{
								if (tn.ImageIndex != 2)
								{
									tn.SelectedImageIndex = 2;
									tn.ImageIndex = 2;
								}
							}
						}
						else
						{
							if (tn.ImageIndex != 1)
							{
								tn.SelectedImageIndex = 1;
								tn.ImageIndex = 1;
								
							}
						}
					}
					// The selected scene's icon may have changed, and unload follows it.
					tree_AfterSelect(this, null);
				}
				catch
				{
				}
			}


		}

		/// <summary>
		/// Presents a scene's property externals to the PropertyGrid through a custom type
		/// descriptor. Edits in the grid are kept in the PD instances and reach the scene only when
		/// Send is called.
		/// </summary>
		private class Data : ICustomTypeDescriptor
		{
            //Local class to make it easier to set and store the data from scenes in Ventuz

            //Needed Variables:
			VExternalInfo [] ext;
			PropertyDescriptorCollection pdc;
			VentuzSceneHelper scene;

			AttributeCollection ac = new AttributeCollection(new Attribute[0]);


			public Data(VentuzSceneHelper scene, VExternalInfo[] ext)			{
                //The whole thing gets initialized as follows:
				this.scene = scene;
				this.ext = ext;

				pdc = new PropertyDescriptorCollection(null);

                //Collects the names of the properties to read
				ArrayList names = new ArrayList();
				for(int i = 0; i < this.ext.Length; i++)
				{
                    //We skip over all External types that do not have properties, like methods and events

					if (ext[i].Type != Ventuz.Kernel.Remoting.VExternalType.Button 
						&& ext[i].Type != Ventuz.Kernel.Remoting.VExternalType.Event)
					{
						Type pt = ext[i].GetPropertyType();
						if (pt != null)
						{
							pdc.Add(new PD(ext[i]));
							names.Add(ext[i].Name);
						}
					}
				}

				if (names.Count > 0)
				{
					// Each descriptor and its name are added in the same step, so pdc[i] and
					// names[i] line up. Values are therefore assigned by index. If fewer values
					// come back, the remaining descriptors keep their defaults.
					object[] _values = scene.GetProperties((string[])names.ToArray(typeof(string)));
					for(int i = 0; _values != null && i < _values.Length; i++)
					{
						((PD)pdc[i]).SetValueInternal(_values[i]);
					}				
				}
			}

			public void Send()//Sends the data
			{
				// Everything between BeginBatch and EndBatch is applied together; the catch shows
				// the error and lets EndBatch run even if SetProperties throws.
				scene.BeginBatch();
				try
				{
					string [] names = new string[pdc.Count];
					object[] values = new object[pdc.Count];

					for(int i = 0; i < pdc.Count; i++)
					{
						names[i] = pdc[i].Name;
						// PD ignores the component argument, so null is enough here.
						values[i] = pdc[i].GetValue(null);
					}
					//Sets them all at once
					scene.SetProperties(names, values);
					
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Send Failed");
				}
				scene.EndBatch();
				//This tells Ventuz that the object is done updating
			}

			#region ICustomTypeDescriptor Members
			public AttributeCollection GetAttributes()
			{
				return this.ac;
			}
			
			public string GetClassName()
			{
				return TypeDescriptor.GetClassName(this, true);
			}
			
			public string GetComponentName()
			{
				return "Data";
			}
			
			public TypeConverter GetConverter()
			{
				return TypeDescriptor.GetConverter(typeof(Data), true);
			}
			
			public EventDescriptor GetDefaultEvent()
			{
				return null;
			}
			
			public PropertyDescriptor GetDefaultProperty()
			{
				return null;
			}
			
			public object GetEditor(Type editorBaseType)
			{
				return TypeDescriptor.GetEditor(this, editorBaseType, true);
			}
			
			public EventDescriptorCollection GetEvents(Attribute[] attributes)
			{
				return new EventDescriptorCollection(new EventDescriptor[0]);
			}
			
			EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
			{
				return new EventDescriptorCollection(new EventDescriptor[0]);
			}
			
			/// <summary>
			/// The attribute filter is ignored, and the grid always sees the full set built in the
			/// constructor.
			/// </summary>
			public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				return this.pdc;
			}
			
			PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
			{
				return GetProperties(null);
			}
			
			public object GetPropertyOwner(PropertyDescriptor pd)
			{
				return this;
			}
			#endregion


            //Descriptor that holds the value of a single external property
			class PD : PropertyDescriptor
			{
				/// <summary>
				/// Holds one external's value locally. GetValue and SetValue only read and write
				/// this field.
				/// </summary>
				Type type;
				VExternalInfo ext;
				object value;

				public void SetValueInternal(object value)
				{
					this.value = value;
				}

				public PD(VExternalInfo ext) : base(ext.Name, null)
				{
					this.ext = ext;

					this.type = ext.GetPropertyType();
					// A double external is shown and edited as a float in the grid.
					if (type == typeof(double))		// we work with floats internally
						type = typeof(float);

					// For example, a float type starts at 0. A type without a parameterless
					// constructor, such as string, throws here, and its value stays null.
					try
					{
						this.value = Activator.CreateInstance(type);
					}
					catch(Exception)
					{
					}
				}

				public override bool CanResetValue(object component)
				{
					return false;
				}

				public override Type ComponentType
				{
					get { return typeof(Object); }
				}

				public override object GetValue(object component)
				{
					return this.value;
				}

				public override bool IsReadOnly
				{
					get { return false; }
				}

				public override Type PropertyType
				{
					get { return type; }
				}

				public override void ResetValue(object component)
				{
				}

				public override void SetValue(object component, object value)
				{
					this.value = value;
				}

				/// <summary>
				/// Returning false means the grid never shows a value as changed from its default.
				/// </summary>
				public override bool ShouldSerializeValue(object component)
				{
					return false;
				}
			}
		}

		private void btSnapshot_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (ventuz != null)
				{
					Image img = ventuz.Snapshot();
					if (img != null)
					{
						// The dialog is modal, so the image is disposed only after the form that
						// shows it has been closed and disposed.
						SnashotForm frm = new SnashotForm(img);
						frm.ShowDialog();
						frm.Dispose();
						img.Dispose();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Snapshot Failed");
			}
		}

		/// <summary>
		/// May run on a thread other than the UI thread. The line, for example "EVENT #3: name", is
		/// queued under the lock. Invoke then runs UpdateEvents on the UI thread and waits for it
		/// to finish.
		/// </summary>
		private void scene_Callback(object sender, string senderName)
		{
			lock(eventQ)
			{
				eventQ.Enqueue(
					string.Format("EVENT #{0}: {1}\r\n", ++evCount, senderName));
				haveNewEvents = true;
			}

			if (tbEvents.InvokeRequired)
			{
				tbEvents.Invoke(new UpdateEventText(UpdateEvents));
			}
			else
			{
				UpdateEvents();
			}
		}

		delegate void UpdateEventText();

		/// <summary>
		/// Drains every queued line into the text box. It then moves the caret to the end and
		/// scrolls there, so the newest event stays visible.
		/// </summary>
		private void UpdateEvents()
		{
			if (haveNewEvents)
			{
				lock(eventQ)
				{
					while(eventQ.Count > 0)
						tbEvents.Text += eventQ.Dequeue();

					tbEvents.SelectionStart = tbEvents.Text.Length;
					tbEvents.ScrollToCaret();
					tbEvents.Update();

					haveNewEvents = false;
				}
			}
		}

	}
}
