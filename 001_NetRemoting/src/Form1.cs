/*
 * A control panel that connects to a remote rendering host at a typed IP address, loads and
 * activates one scene there, and then pushes image, chart and crawl-text data into that scene.
 * Connect builds the VentuzRemoteHelper and the VentuzSceneHelper that every later call goes
 * through, and it subscribes two image events whose notifications reach scene_Callback. Send Data
 * sets all four data groups in one batch. When Auto-Update is checked, each edit resends only its
 * own group. The shared scene field stays null until Connect runs, and every sending path checks
 * it first, so editing before connecting sends nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ventuz.Kernel.Remoting;

namespace NetRemoting
{
	public class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// The constructor copies this into the read-only scene box, and Connect prefixes it with a
        /// slash, giving the load path "/Net_Remoting_1".
        /// </summary>
        private const string SceneName = "Net_Remoting_1";
        /// <summary>
        /// These paths name members inside the loaded scene: Flip and the crawl controls are
        /// invoked as methods, the image, chart and crawl-text paths are set as properties, and the
        /// two ImageLoaded paths are subscribed as events.
        /// </summary>
        private const string Ext_Flip = "/Next";

        private const string Ext_Image1 = "/Image1";
        private const string Ext_Image2 = "/Image2";
        private const string Ext_ImageLoaded1 = "/ImageLoaded1";
        private const string Ext_ImageLoaded2 = "/ImageLoaded2";

        private const string Ext_CrawlText = "/CrawlText";
        private const string Ext_CrawlRestart = "/CrawlRestart";
        private const string Ext_CrawlPause = "/CrawlPause";
        private const string Ext_CrawlContinue = "/CrawlContinue";

        private const string Ext_ChartValue1 = "/Value1";
        private const string Ext_ChartValue2 = "/Value2";
        private const string Ext_ChartValue3 = "/Value3";
        private const string Ext_ChartValue4 = "/Value4";
        private const string Ext_ChartTitle1 = "/Title1";
        private const string Ext_ChartTitle2 = "/Title2";
        private const string Ext_ChartTitle3 = "/Title3";
        private const string Ext_ChartTitle4 = "/Title4";

        private System.Windows.Forms.Label IP_Label;
		private System.Windows.Forms.TextBox IP_TextBox;
		private System.Windows.Forms.Button Button_Send;
		private System.ComponentModel.Container components = null;

        private System.Windows.Forms.Label label_Image_1;
        private System.Windows.Forms.ComboBox comboBox_Images_1;
        private System.Windows.Forms.ComboBox comboBox_Images_2;
        private System.Windows.Forms.Label label_Image_2;

        private System.Windows.Forms.Label label_Value_1;
        private System.Windows.Forms.Label label_Value_2;
        private System.Windows.Forms.Label label_Value_3;
        private System.Windows.Forms.Label label_Value_4;
        private System.Windows.Forms.TextBox textBox_Value_1;
        private System.Windows.Forms.TextBox textBox_Value_2;
        private System.Windows.Forms.TextBox textBox_Value_3;
        private System.Windows.Forms.TextBox textBox_Value_4;
        private System.Windows.Forms.Label label_Title_1;
        private System.Windows.Forms.Label label_Title_2;
        private System.Windows.Forms.Label label_Title_3;
        private System.Windows.Forms.Label label_Title_4;
        private System.Windows.Forms.TextBox textBox_Title_1;
        private System.Windows.Forms.TextBox textBox_Title_2;
        private System.Windows.Forms.TextBox textBox_Title_3;

        private System.Windows.Forms.GroupBox groupBox_Adress;
        private System.Windows.Forms.GroupBox groupBox_Images;
        private System.Windows.Forms.GroupBox groupBox_Chart;
        private System.Windows.Forms.GroupBox groupBox_Crawl;
        private System.Windows.Forms.Label label_Text;
        private System.Windows.Forms.Label label_Status_1;
        private System.Windows.Forms.Label label_Status_2;

        private System.Windows.Forms.Button button_Restart;
        private System.Windows.Forms.Button button_Pause;
        private System.Windows.Forms.Button button_Continue;
        private System.Windows.Forms.Button button_Flip;
        private System.Windows.Forms.CheckBox checkBox_Autoupdate;
        private System.Windows.Forms.TextBox textBox_Title_4;
        private System.Windows.Forms.TextBox textBox_Crawltext;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_Scene;
        private System.Windows.Forms.Button button_Connect;

        /// <summary>
        /// Both stay null until button_Connect_Click assigns them, so null means not connected.
        /// </summary>
        private VentuzRemoteHelper ventuz = null;
        private VentuzSceneHelper scene = null;




		/// <summary>
		/// Setting SelectedIndex raises SelectedIndexChanged, but Auto-Update starts unchecked, so
		/// nothing is sent during construction.
		/// </summary>
		public Form1()
		{
			InitializeComponent();

            // Index 0 and index 1 select "peppers.jpg" and "avocado.jpg", so the two images start
            // out different.
            comboBox_Images_1.SelectedIndex = 0;
            comboBox_Images_2.SelectedIndex = 1;
            textBox_Scene.Text = SceneName;
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
            // The callback is detached whether or not disposing is true, so the scene cannot call
            // back into a form that is being torn down. Unsubscribing fails once the host is gone;
            // the window closes all the same.
            if (scene != null)
            {
                try
                {
                    scene.UnsubscribeAllEvents();
                }
                catch
                {
                }
                scene.Callback -= new VentuzEventHandler(scene_Callback);
            }

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}	

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.Button_Send = new System.Windows.Forms.Button();
            this.IP_TextBox = new System.Windows.Forms.TextBox();
            this.IP_Label = new System.Windows.Forms.Label();
            this.groupBox_Adress = new System.Windows.Forms.GroupBox();
            this.button_Connect = new System.Windows.Forms.Button();
            this.textBox_Scene = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_Images = new System.Windows.Forms.GroupBox();
            this.label_Status_2 = new System.Windows.Forms.Label();
            this.label_Status_1 = new System.Windows.Forms.Label();
            this.button_Flip = new System.Windows.Forms.Button();
            this.comboBox_Images_2 = new System.Windows.Forms.ComboBox();
            this.label_Image_2 = new System.Windows.Forms.Label();
            this.comboBox_Images_1 = new System.Windows.Forms.ComboBox();
            this.label_Image_1 = new System.Windows.Forms.Label();
            this.groupBox_Chart = new System.Windows.Forms.GroupBox();
            this.textBox_Title_4 = new System.Windows.Forms.TextBox();
            this.textBox_Title_3 = new System.Windows.Forms.TextBox();
            this.textBox_Title_2 = new System.Windows.Forms.TextBox();
            this.textBox_Title_1 = new System.Windows.Forms.TextBox();
            this.label_Title_4 = new System.Windows.Forms.Label();
            this.label_Title_3 = new System.Windows.Forms.Label();
            this.label_Title_2 = new System.Windows.Forms.Label();
            this.label_Title_1 = new System.Windows.Forms.Label();
            this.textBox_Value_4 = new System.Windows.Forms.TextBox();
            this.textBox_Value_3 = new System.Windows.Forms.TextBox();
            this.textBox_Value_2 = new System.Windows.Forms.TextBox();
            this.textBox_Value_1 = new System.Windows.Forms.TextBox();
            this.label_Value_4 = new System.Windows.Forms.Label();
            this.label_Value_3 = new System.Windows.Forms.Label();
            this.label_Value_2 = new System.Windows.Forms.Label();
            this.label_Value_1 = new System.Windows.Forms.Label();
            this.groupBox_Crawl = new System.Windows.Forms.GroupBox();
            this.button_Continue = new System.Windows.Forms.Button();
            this.button_Pause = new System.Windows.Forms.Button();
            this.button_Restart = new System.Windows.Forms.Button();
            this.textBox_Crawltext = new System.Windows.Forms.TextBox();
            this.label_Text = new System.Windows.Forms.Label();
            this.checkBox_Autoupdate = new System.Windows.Forms.CheckBox();
            this.groupBox_Adress.SuspendLayout();
            this.groupBox_Images.SuspendLayout();
            this.groupBox_Chart.SuspendLayout();
            this.groupBox_Crawl.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button_Send
            // 
            this.Button_Send.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Send.Location = new System.Drawing.Point(192, 520);
            this.Button_Send.Name = "Button_Send";
            this.Button_Send.Size = new System.Drawing.Size(128, 32);
            this.Button_Send.TabIndex = 1;
            this.Button_Send.Text = "Send Data";
            this.Button_Send.Click += new System.EventHandler(this.Button_Send_Click);
            // 
            // IP_TextBox
            // 
            this.IP_TextBox.Location = new System.Drawing.Point(88, 32);
            this.IP_TextBox.Name = "IP_TextBox";
            this.IP_TextBox.Size = new System.Drawing.Size(120, 20);
            this.IP_TextBox.TabIndex = 2;
            this.IP_TextBox.Text = "127.0.0.1";
            // 
            // IP_Label
            // 
            this.IP_Label.Location = new System.Drawing.Point(16, 32);
            this.IP_Label.Name = "IP_Label";
            this.IP_Label.Size = new System.Drawing.Size(64, 16);
            this.IP_Label.TabIndex = 4;
            this.IP_Label.Text = "IP-Adress:";
            // 
            // groupBox_Adress
            // 
            this.groupBox_Adress.Controls.Add(this.button_Connect);
            this.groupBox_Adress.Controls.Add(this.textBox_Scene);
            this.groupBox_Adress.Controls.Add(this.label1);
            this.groupBox_Adress.Location = new System.Drawing.Point(8, 8);
            this.groupBox_Adress.Name = "groupBox_Adress";
            this.groupBox_Adress.Size = new System.Drawing.Size(312, 88);
            this.groupBox_Adress.TabIndex = 16;
            this.groupBox_Adress.TabStop = false;
            this.groupBox_Adress.Text = "Adress";
            // 
            // button_Connect
            // 
            this.button_Connect.Location = new System.Drawing.Point(224, 52);
            this.button_Connect.Name = "button_Connect";
            this.button_Connect.Size = new System.Drawing.Size(80, 24);
            this.button_Connect.TabIndex = 2;
            this.button_Connect.Text = "Connect";
            this.button_Connect.Click += new System.EventHandler(this.button_Connect_Click);
            // 
            // textBox_Scene
            // 
            this.textBox_Scene.Location = new System.Drawing.Point(80, 56);
            this.textBox_Scene.Name = "textBox_Scene";
            this.textBox_Scene.ReadOnly = true;
            this.textBox_Scene.Size = new System.Drawing.Size(120, 20);
            this.textBox_Scene.TabIndex = 1;
            this.textBox_Scene.Text = "Net_Remoting_3";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Scene:";
            // 
            // groupBox_Images
            // 
            this.groupBox_Images.Controls.Add(this.label_Status_2);
            this.groupBox_Images.Controls.Add(this.label_Status_1);
            this.groupBox_Images.Controls.Add(this.button_Flip);
            this.groupBox_Images.Controls.Add(this.comboBox_Images_2);
            this.groupBox_Images.Controls.Add(this.label_Image_2);
            this.groupBox_Images.Controls.Add(this.comboBox_Images_1);
            this.groupBox_Images.Controls.Add(this.label_Image_1);
            this.groupBox_Images.Location = new System.Drawing.Point(8, 104);
            this.groupBox_Images.Name = "groupBox_Images";
            this.groupBox_Images.Size = new System.Drawing.Size(312, 120);
            this.groupBox_Images.TabIndex = 17;
            this.groupBox_Images.TabStop = false;
            this.groupBox_Images.Text = "Images";
            // 
            // label_Status_2
            // 
            this.label_Status_2.Location = new System.Drawing.Point(224, 64);
            this.label_Status_2.Name = "label_Status_2";
            this.label_Status_2.Size = new System.Drawing.Size(80, 16);
            this.label_Status_2.TabIndex = 7;
            // 
            // label_Status_1
            // 
            this.label_Status_1.Location = new System.Drawing.Point(224, 32);
            this.label_Status_1.Name = "label_Status_1";
            this.label_Status_1.Size = new System.Drawing.Size(80, 16);
            this.label_Status_1.TabIndex = 6;
            // 
            // button_Flip
            // 
            this.button_Flip.Location = new System.Drawing.Point(224, 88);
            this.button_Flip.Name = "button_Flip";
            this.button_Flip.Size = new System.Drawing.Size(80, 24);
            this.button_Flip.TabIndex = 5;
            this.button_Flip.Text = "Flip";
            this.button_Flip.Click += new System.EventHandler(this.button_Flip_Click);
            // 
            // comboBox_Images_2
            // 
            this.comboBox_Images_2.Items.AddRange(new object[] {
            "peppers.jpg",
            "avocado.jpg",
            "tomatos.jpg",
            "banana.jpg"});
            this.comboBox_Images_2.Location = new System.Drawing.Point(72, 62);
            this.comboBox_Images_2.Name = "comboBox_Images_2";
            this.comboBox_Images_2.Size = new System.Drawing.Size(128, 21);
            this.comboBox_Images_2.TabIndex = 4;
            this.comboBox_Images_2.Text = "comboBox1";
            this.comboBox_Images_2.SelectedIndexChanged += new System.EventHandler(this.comboBox_Images_2_SelectedIndexChanged);
            // 
            // label_Image_2
            // 
            this.label_Image_2.Location = new System.Drawing.Point(16, 64);
            this.label_Image_2.Name = "label_Image_2";
            this.label_Image_2.Size = new System.Drawing.Size(48, 16);
            this.label_Image_2.TabIndex = 3;
            this.label_Image_2.Text = "Image 2:";
            // 
            // comboBox_Images_1
            // 
            this.comboBox_Images_1.Items.AddRange(new object[] {
            "peppers.jpg",
            "avocado.jpg",
            "tomatos.jpg",
            "banana.jpg"});
            this.comboBox_Images_1.Location = new System.Drawing.Point(72, 28);
            this.comboBox_Images_1.Name = "comboBox_Images_1";
            this.comboBox_Images_1.Size = new System.Drawing.Size(128, 21);
            this.comboBox_Images_1.TabIndex = 2;
            this.comboBox_Images_1.Text = "comboBox1";
            this.comboBox_Images_1.SelectedIndexChanged += new System.EventHandler(this.comboBox_Images_1_SelectedIndexChanged);
            // 
            // label_Image_1
            // 
            this.label_Image_1.Location = new System.Drawing.Point(16, 30);
            this.label_Image_1.Name = "label_Image_1";
            this.label_Image_1.Size = new System.Drawing.Size(48, 16);
            this.label_Image_1.TabIndex = 0;
            this.label_Image_1.Text = "Image 1:";
            // 
            // groupBox_Chart
            // 
            this.groupBox_Chart.Controls.Add(this.textBox_Title_4);
            this.groupBox_Chart.Controls.Add(this.textBox_Title_3);
            this.groupBox_Chart.Controls.Add(this.textBox_Title_2);
            this.groupBox_Chart.Controls.Add(this.textBox_Title_1);
            this.groupBox_Chart.Controls.Add(this.label_Title_4);
            this.groupBox_Chart.Controls.Add(this.label_Title_3);
            this.groupBox_Chart.Controls.Add(this.label_Title_2);
            this.groupBox_Chart.Controls.Add(this.label_Title_1);
            this.groupBox_Chart.Controls.Add(this.textBox_Value_4);
            this.groupBox_Chart.Controls.Add(this.textBox_Value_3);
            this.groupBox_Chart.Controls.Add(this.textBox_Value_2);
            this.groupBox_Chart.Controls.Add(this.textBox_Value_1);
            this.groupBox_Chart.Controls.Add(this.label_Value_4);
            this.groupBox_Chart.Controls.Add(this.label_Value_3);
            this.groupBox_Chart.Controls.Add(this.label_Value_2);
            this.groupBox_Chart.Controls.Add(this.label_Value_1);
            this.groupBox_Chart.Location = new System.Drawing.Point(8, 232);
            this.groupBox_Chart.Name = "groupBox_Chart";
            this.groupBox_Chart.Size = new System.Drawing.Size(312, 160);
            this.groupBox_Chart.TabIndex = 18;
            this.groupBox_Chart.TabStop = false;
            this.groupBox_Chart.Text = "Chart";
            // 
            // textBox_Title_4
            // 
            this.textBox_Title_4.Location = new System.Drawing.Point(176, 126);
            this.textBox_Title_4.Name = "textBox_Title_4";
            this.textBox_Title_4.Size = new System.Drawing.Size(126, 20);
            this.textBox_Title_4.TabIndex = 15;
            this.textBox_Title_4.Text = "Peppers";
            this.textBox_Title_4.TextChanged += new System.EventHandler(this.textBox_Title_4_TextChanged);
            // 
            // textBox_Title_3
            // 
            this.textBox_Title_3.Location = new System.Drawing.Point(176, 94);
            this.textBox_Title_3.Name = "textBox_Title_3";
            this.textBox_Title_3.Size = new System.Drawing.Size(126, 20);
            this.textBox_Title_3.TabIndex = 14;
            this.textBox_Title_3.Text = "Tomatos";
            this.textBox_Title_3.TextChanged += new System.EventHandler(this.textBox_Title_3_TextChanged);
            // 
            // textBox_Title_2
            // 
            this.textBox_Title_2.Location = new System.Drawing.Point(176, 62);
            this.textBox_Title_2.Name = "textBox_Title_2";
            this.textBox_Title_2.Size = new System.Drawing.Size(126, 20);
            this.textBox_Title_2.TabIndex = 13;
            this.textBox_Title_2.Text = "Bananas";
            this.textBox_Title_2.TextChanged += new System.EventHandler(this.textBox_Title_2_TextChanged);
            // 
            // textBox_Title_1
            // 
            this.textBox_Title_1.Location = new System.Drawing.Point(176, 30);
            this.textBox_Title_1.Name = "textBox_Title_1";
            this.textBox_Title_1.Size = new System.Drawing.Size(126, 20);
            this.textBox_Title_1.TabIndex = 12;
            this.textBox_Title_1.Text = "Avocados";
            this.textBox_Title_1.TextChanged += new System.EventHandler(this.textBox_Title_1_TextChanged);
            // 
            // label_Title_4
            // 
            this.label_Title_4.Location = new System.Drawing.Point(132, 128);
            this.label_Title_4.Name = "label_Title_4";
            this.label_Title_4.Size = new System.Drawing.Size(44, 16);
            this.label_Title_4.TabIndex = 11;
            this.label_Title_4.Text = "Title 4:";
            // 
            // label_Title_3
            // 
            this.label_Title_3.Location = new System.Drawing.Point(132, 96);
            this.label_Title_3.Name = "label_Title_3";
            this.label_Title_3.Size = new System.Drawing.Size(44, 16);
            this.label_Title_3.TabIndex = 10;
            this.label_Title_3.Text = "Title 3:";
            // 
            // label_Title_2
            // 
            this.label_Title_2.Location = new System.Drawing.Point(132, 64);
            this.label_Title_2.Name = "label_Title_2";
            this.label_Title_2.Size = new System.Drawing.Size(44, 16);
            this.label_Title_2.TabIndex = 9;
            this.label_Title_2.Text = "Title 2:";
            // 
            // label_Title_1
            // 
            this.label_Title_1.Location = new System.Drawing.Point(132, 32);
            this.label_Title_1.Name = "label_Title_1";
            this.label_Title_1.Size = new System.Drawing.Size(44, 16);
            this.label_Title_1.TabIndex = 8;
            this.label_Title_1.Text = "Title 1:";
            // 
            // textBox_Value_4
            // 
            this.textBox_Value_4.Location = new System.Drawing.Point(72, 126);
            this.textBox_Value_4.Name = "textBox_Value_4";
            this.textBox_Value_4.Size = new System.Drawing.Size(48, 20);
            this.textBox_Value_4.TabIndex = 7;
            this.textBox_Value_4.Text = "1";
            this.textBox_Value_4.TextChanged += new System.EventHandler(this.textBox_Value_4_TextChanged);
            // 
            // textBox_Value_3
            // 
            this.textBox_Value_3.Location = new System.Drawing.Point(72, 94);
            this.textBox_Value_3.Name = "textBox_Value_3";
            this.textBox_Value_3.Size = new System.Drawing.Size(48, 20);
            this.textBox_Value_3.TabIndex = 6;
            this.textBox_Value_3.Text = "1";
            this.textBox_Value_3.TextChanged += new System.EventHandler(this.textBox_Value_3_TextChanged);
            // 
            // textBox_Value_2
            // 
            this.textBox_Value_2.Location = new System.Drawing.Point(72, 62);
            this.textBox_Value_2.Name = "textBox_Value_2";
            this.textBox_Value_2.Size = new System.Drawing.Size(48, 20);
            this.textBox_Value_2.TabIndex = 5;
            this.textBox_Value_2.Text = "1";
            this.textBox_Value_2.TextChanged += new System.EventHandler(this.textBox_Value_2_TextChanged);
            // 
            // textBox_Value_1
            // 
            this.textBox_Value_1.Location = new System.Drawing.Point(72, 30);
            this.textBox_Value_1.Name = "textBox_Value_1";
            this.textBox_Value_1.Size = new System.Drawing.Size(48, 20);
            this.textBox_Value_1.TabIndex = 4;
            this.textBox_Value_1.Text = "1";
            this.textBox_Value_1.TextChanged += new System.EventHandler(this.textBox_Value_1_TextChanged);
            // 
            // label_Value_4
            // 
            this.label_Value_4.Location = new System.Drawing.Point(16, 128);
            this.label_Value_4.Name = "label_Value_4";
            this.label_Value_4.Size = new System.Drawing.Size(48, 16);
            this.label_Value_4.TabIndex = 3;
            this.label_Value_4.Text = "Value 4:";
            // 
            // label_Value_3
            // 
            this.label_Value_3.Location = new System.Drawing.Point(16, 96);
            this.label_Value_3.Name = "label_Value_3";
            this.label_Value_3.Size = new System.Drawing.Size(48, 16);
            this.label_Value_3.TabIndex = 2;
            this.label_Value_3.Text = "Value 3:";
            // 
            // label_Value_2
            // 
            this.label_Value_2.Location = new System.Drawing.Point(16, 64);
            this.label_Value_2.Name = "label_Value_2";
            this.label_Value_2.Size = new System.Drawing.Size(48, 16);
            this.label_Value_2.TabIndex = 1;
            this.label_Value_2.Text = "Value 2:";
            // 
            // label_Value_1
            // 
            this.label_Value_1.Location = new System.Drawing.Point(16, 32);
            this.label_Value_1.Name = "label_Value_1";
            this.label_Value_1.Size = new System.Drawing.Size(48, 16);
            this.label_Value_1.TabIndex = 0;
            this.label_Value_1.Text = "Value 1:";
            // 
            // groupBox_Crawl
            // 
            this.groupBox_Crawl.Controls.Add(this.button_Continue);
            this.groupBox_Crawl.Controls.Add(this.button_Pause);
            this.groupBox_Crawl.Controls.Add(this.button_Restart);
            this.groupBox_Crawl.Controls.Add(this.textBox_Crawltext);
            this.groupBox_Crawl.Controls.Add(this.label_Text);
            this.groupBox_Crawl.Location = new System.Drawing.Point(8, 400);
            this.groupBox_Crawl.Name = "groupBox_Crawl";
            this.groupBox_Crawl.Size = new System.Drawing.Size(312, 96);
            this.groupBox_Crawl.TabIndex = 19;
            this.groupBox_Crawl.TabStop = false;
            this.groupBox_Crawl.Text = "Crawl";
            // 
            // button_Continue
            // 
            this.button_Continue.Location = new System.Drawing.Point(240, 56);
            this.button_Continue.Name = "button_Continue";
            this.button_Continue.Size = new System.Drawing.Size(64, 24);
            this.button_Continue.TabIndex = 4;
            this.button_Continue.Text = "Continue";
            this.button_Continue.Click += new System.EventHandler(this.button_Continue_Click);
            // 
            // button_Pause
            // 
            this.button_Pause.Location = new System.Drawing.Point(128, 56);
            this.button_Pause.Name = "button_Pause";
            this.button_Pause.Size = new System.Drawing.Size(64, 24);
            this.button_Pause.TabIndex = 3;
            this.button_Pause.Text = "Pause";
            this.button_Pause.Click += new System.EventHandler(this.button_Pause_Click);
            // 
            // button_Restart
            // 
            this.button_Restart.Location = new System.Drawing.Point(16, 56);
            this.button_Restart.Name = "button_Restart";
            this.button_Restart.Size = new System.Drawing.Size(64, 24);
            this.button_Restart.TabIndex = 2;
            this.button_Restart.Text = "Restart";
            this.button_Restart.Click += new System.EventHandler(this.button_Restart_Click);
            // 
            // textBox_Crawltext
            // 
            this.textBox_Crawltext.Location = new System.Drawing.Point(72, 22);
            this.textBox_Crawltext.Name = "textBox_Crawltext";
            this.textBox_Crawltext.Size = new System.Drawing.Size(232, 20);
            this.textBox_Crawltext.TabIndex = 1;
            this.textBox_Crawltext.Text = "Text for the Crawl...";
            this.textBox_Crawltext.TextChanged += new System.EventHandler(this.textBox_Crawltext_TextChanged);
            // 
            // label_Text
            // 
            this.label_Text.Location = new System.Drawing.Point(16, 24);
            this.label_Text.Name = "label_Text";
            this.label_Text.Size = new System.Drawing.Size(32, 16);
            this.label_Text.TabIndex = 0;
            this.label_Text.Text = "Text:";
            // 
            // checkBox_Autoupdate
            // 
            this.checkBox_Autoupdate.Location = new System.Drawing.Point(8, 528);
            this.checkBox_Autoupdate.Name = "checkBox_Autoupdate";
            this.checkBox_Autoupdate.Size = new System.Drawing.Size(128, 16);
            this.checkBox_Autoupdate.TabIndex = 20;
            this.checkBox_Autoupdate.Text = "Auto-Update Data";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(328, 566);
            this.Controls.Add(this.checkBox_Autoupdate);
            this.Controls.Add(this.groupBox_Crawl);
            this.Controls.Add(this.groupBox_Chart);
            this.Controls.Add(this.IP_TextBox);
            this.Controls.Add(this.Button_Send);
            this.Controls.Add(this.IP_Label);
            this.Controls.Add(this.groupBox_Adress);
            this.Controls.Add(this.groupBox_Images);
            this.Name = "Form1";
            this.Text = "Net Remoting 1";
            this.groupBox_Adress.ResumeLayout(false);
            this.groupBox_Images.ResumeLayout(false);
            this.groupBox_Chart.ResumeLayout(false);
            this.groupBox_Crawl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Custom Methods

        /// <summary>
        /// Both combo-box texts go out in one call, so changing one image resends the other as
        /// well; the callers must ensure scene is not null.
        /// </summary>
        private void SetImageProperties()
        {
            scene.SetProperties(new string[] { Ext_Image1, Ext_Image2 }, new object[] { comboBox_Images_1.Text, comboBox_Images_2.Text });
        }
        /// <summary>
        /// The values are parsed before anything is sent, so if any box fails to parse, none of the
        /// four values reaches the scene.
        /// </summary>
        private void SetChartValueProperties()
        {
            object[] values = new object[4] { null, null, null, null };
            try
            {
                // Convert.ToSingle uses the current culture, so "2.5" becomes 2.5f, while an empty
                // box or "abc" throws and is handled by the catch below.
                values[0] = Convert.ToSingle(textBox_Value_1.Text);
                values[1] = Convert.ToSingle(textBox_Value_2.Text);
                values[2] = Convert.ToSingle(textBox_Value_3.Text);
                values[3] = Convert.ToSingle(textBox_Value_4.Text);
            }
            catch
            {
                // With Auto-Update on, any keystroke that leaves a box unparsable, such as
                // deleting its last digit, shows this message.
                MessageBox.Show(this, "All Chart Values must be of type Float!", "Error");
                return;
            }
            // The value at each array index is written to the path at the same index, so Value1
            // receives values[0].
            scene.SetProperties(new string[] { Ext_ChartValue1, Ext_ChartValue2, Ext_ChartValue3, Ext_ChartValue4 }, values);
        }
        private void SetChartTitleProperties()
        {
            scene.SetProperties(new string[] { Ext_ChartTitle1, Ext_ChartTitle2, Ext_ChartTitle3, Ext_ChartTitle4 }, new object[] { textBox_Title_1.Text, textBox_Title_2.Text, textBox_Title_3.Text, textBox_Title_4.Text });
        }
        /// <summary>
        /// Unlike the other setters, this one sets a single path with SetProperty.
        /// </summary>
        private void SetCrawlTextProperties()
        {
            scene.SetProperty(Ext_CrawlText, textBox_Crawltext.Text);
        }
        /// <summary>
        /// The null check makes auto-updates before Connect silently do nothing.
        /// </summary>
        private void AutoUpdateImageData()
        {
            if (scene != null)
            {
                SetImageProperties();
            }
        }
        /// <summary>
        /// Passing true resends all four values and false resends all four titles, so a single edit
        /// always refreshes its whole group.
        /// </summary>
        private void AutoUpdateChartData(bool values)
        {
            if (scene != null)
            {
                if (values)
                {
                    SetChartValueProperties();
                }
                else
                {
                    SetChartTitleProperties();
                }
            }
        }
        private void AutoUpdateCrawlData()
        {
            if (scene != null)
            {
                SetCrawlTextProperties();
            }
        }

        #endregion

		#region Event Handlers

        private void button_Connect_Click(object sender, System.EventArgs e)
        {
            // The address comes straight from the IP text box, which defaults to the local
            // machine.
            ventuz = new VentuzRemoteHelper(IP_TextBox.Text);

            // query ventuz machine and version
            var machineName = ventuz.MachineName;
            var version = ventuz.Version;

            // query existing scenes on ventuz
            ventuz.GetExistingScenes();

            // query scenes loaded on ventuz
            string autostartscene;
            // The scene name is read from its out parameter but not used by this method.
            ventuz.GetLoadedScenes(out autostartscene);

            // unload all scenes
            ventuz.UnloadAll();

            // open and activate a scene
            scene = ventuz.LoadScene("/" + textBox_Scene.Text, LoadBehavior.SetActiveScene);

            // subscribe to feedback events
            scene.Callback += new VentuzEventHandler(scene_Callback);
            // The callback is attached on the line above, so notifications for either path arrive
            // in scene_Callback.
            scene.SubscribeEvent(Ext_ImageLoaded1);
            scene.SubscribeEvent(Ext_ImageLoaded2);

            // activate scene
            scene.Activate();
        }
        /// <summary>
        /// Each setter runs inside BeginBatch and EndBatch, so the four groups reach the scene as a
        /// single send.
        /// </summary>
        private void Button_Send_Click(object sender, System.EventArgs e)
        {
            if (scene != null)
            {
                scene.BeginBatch();	// start grouping events to be sent all at once

                // set a property
                SetImageProperties();

                // set a property
                SetChartValueProperties();

                // set a property
                SetChartTitleProperties();

                // set a property
                SetCrawlTextProperties();

                // send the group
                scene.EndBatch();
            }
        }
        /// <summary>
        /// The method is invoked without arguments, and the form does not check for a result.
        /// </summary>
        private void button_Flip_Click(object sender, System.EventArgs e)
        {
            if (scene != null)
            {
                // invoke a method
                scene.InvokeMethod(Ext_Flip);
            }
        }
        /// <summary>
        /// Restart, Pause and Continue each invoke one crawl method path, and before Connect they
        /// do nothing.
        /// </summary>
        private void button_Restart_Click(object sender, System.EventArgs e)
        {
            if (scene != null)
            {
                scene.InvokeMethod(Ext_CrawlRestart);
            }
        }
        private void button_Pause_Click(object sender, System.EventArgs e)
        {
            if (scene != null)
            {
                scene.InvokeMethod(Ext_CrawlPause);
            }
        }
        private void button_Continue_Click(object sender, System.EventArgs e)
        {
            if (scene != null)
            {
                scene.InvokeMethod(Ext_CrawlContinue);
            }
        }

        /// <summary>
        /// Auto-Update is read on every change, so while it is unchecked, edits wait until Send
        /// Data is pressed.
        /// </summary>
        private void comboBox_Images_1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateImageData();
            }
        }

        private void comboBox_Images_2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateImageData();
            }
        }

        /// <summary>
        /// All four value boxes share this pattern and pass true, so they take the value path of
        /// AutoUpdateChartData.
        /// </summary>
        private void textBox_Value_1_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(true);
            }
        }

        private void textBox_Value_2_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(true);
            }
        }

        private void textBox_Value_3_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(true);
            }
        }

        private void textBox_Value_4_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(true);
            }
        }

        /// <summary>
        /// The title boxes pass false, so they take the title path and send no values.
        /// </summary>
        private void textBox_Title_1_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(false);
            }
        }

        private void textBox_Title_2_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(false);
            }
        }

        private void textBox_Title_3_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(false);
            }
        }

        private void textBox_Title_4_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateChartData(false);
            }
        }

        /// <summary>
        /// The crawl text is resent on every keystroke while Auto-Update is checked.
        /// </summary>
        private void textBox_Crawltext_TextChanged(object sender, System.EventArgs e)
        {
            if (checkBox_Autoupdate.Checked)
            {
                AutoUpdateCrawlData();
            }
        }

        /// <summary>
        /// The handler does not inspect senderName, so both subscribed image events are handled the
        /// same way.
        /// </summary>
        private void scene_Callback(object sender, string senderName)
        {
            // Update group box to enforce display
            groupBox_Images.Update();
        }
        #endregion
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
		static void Main() 
		{
			// The message loop runs until the form closes, and closing it runs Dispose, which
			// detaches the scene callback.
			Application.Run( new Form1());
		}
	}
}
