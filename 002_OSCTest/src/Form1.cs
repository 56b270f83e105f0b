/*
 * Sends OSC messages over UDP to the host and port entered in the form. The controls hold two
 * image names, four chart values with four titles, and crawl text. The Get… helpers turn each
 * group into an OscElement under one of the address constants, and the button handlers send
 * one-argument trigger messages. Every send goes through SendOSCBundle, which shares one UdpWriter
 * and rebuilds it only when the IP_or_Port_changed flag is set. With Auto-Update checked, each
 * edit sends only its own group.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ventuz.OSC;

namespace OSC_Test
{
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Address strings the elements are sent under; each constant names one kind of message.
		/// </summary>
		private const string OSC_Flip = "/Flip";
		private const string OSC_Images = "/Images";
		private const string OSC_Crawltext = "/Crawltext";
		private const string OSC_CrawlRestart = "/CrawlRestart";
		private const string OSC_CrawlPause = "/CrawlPause";
		private const string OSC_CrawlContinue = "/CrawlContinue";
		private const string OSC_Chartvalues = "/Chartvalues";
		private const string OSC_Charttitles = "/Charttitles";


		private System.Windows.Forms.Label IP_Label;
		private System.Windows.Forms.Label Port_label;
		private System.Windows.Forms.TextBox IP_TextBox;
		private System.Windows.Forms.NumericUpDown Port_UpDown;
		private System.Windows.Forms.Button Button_Send;
		private System.ComponentModel.Container components;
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
		private System.Windows.Forms.TextBox textBox_Title_4;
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
		private System.Windows.Forms.TextBox textBox_Crawltext;
				
		private UdpWriter udpWriter;
		/// <summary>
		/// Set by the IP and port handlers and after a failed send. Cleared only after a successful
		/// send of a non-null bundle.
		/// </summary>
		private bool IP_or_Port_changed=false;


		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Set some defaults for the data elements
			//

			comboBox_Images_1.SelectedIndex=0;
			// Setting SelectedIndex raises SelectedIndexChanged. Auto-Update is still unchecked at
			// this point, so nothing is sent before udpWriter is created below.
			comboBox_Images_2.SelectedIndex=1;

			// Port_UpDown.Value is a decimal, so it is cast to int. The designer limits it to
			// 1..10000.
			udpWriter = new UdpWriter(IP_TextBox.Text,(int)Port_UpDown.Value);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.Button_Send = new System.Windows.Forms.Button();
			this.IP_TextBox = new System.Windows.Forms.TextBox();
			this.Port_UpDown = new System.Windows.Forms.NumericUpDown();
			this.IP_Label = new System.Windows.Forms.Label();
			this.Port_label = new System.Windows.Forms.Label();
			this.groupBox_Adress = new System.Windows.Forms.GroupBox();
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
			((System.ComponentModel.ISupportInitialize)(this.Port_UpDown)).BeginInit();
			this.groupBox_Images.SuspendLayout();
			this.groupBox_Chart.SuspendLayout();
			this.groupBox_Crawl.SuspendLayout();
			this.SuspendLayout();
			// 
			// Button_Send
			// 
			this.Button_Send.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Button_Send.Location = new System.Drawing.Point(192, 504);
			this.Button_Send.Name = "Button_Send";
			this.Button_Send.Size = new System.Drawing.Size(128, 32);
			this.Button_Send.TabIndex = 1;
			this.Button_Send.Text = "Send Data";
			this.Button_Send.Click += new System.EventHandler(this.Button_Send_Click);
			// 
			// IP_TextBox
			// 
			this.IP_TextBox.Location = new System.Drawing.Point(96, 32);
			this.IP_TextBox.Name = "IP_TextBox";
			this.IP_TextBox.Size = new System.Drawing.Size(112, 20);
			this.IP_TextBox.TabIndex = 2;
			this.IP_TextBox.Text = "127.0.0.1";
			this.IP_TextBox.TextChanged += new System.EventHandler(this.IP_TextBox_TextChanged);
			// 
			// Port_UpDown
			// 
			this.Port_UpDown.Location = new System.Drawing.Point(256, 32);
			this.Port_UpDown.Maximum = new decimal(new int[] {
																  10000,
																  0,
																  0,
																  0});
			this.Port_UpDown.Minimum = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.Port_UpDown.Name = "Port_UpDown";
			this.Port_UpDown.Size = new System.Drawing.Size(56, 20);
			this.Port_UpDown.TabIndex = 3;
			this.Port_UpDown.Value = new decimal(new int[] {
															   7000,
															   0,
															   0,
															   0});
			this.Port_UpDown.ValueChanged += new System.EventHandler(this.Port_UpDown_ValueChanged);
			// 
			// IP_Label
			// 
			this.IP_Label.Location = new System.Drawing.Point(16, 32);
			this.IP_Label.Name = "IP_Label";
			this.IP_Label.Size = new System.Drawing.Size(64, 16);
			this.IP_Label.TabIndex = 4;
			this.IP_Label.Text = "IP-Adress:";
			// 
			// Port_label
			// 
			this.Port_label.Location = new System.Drawing.Point(216, 32);
			this.Port_label.Name = "Port_label";
			this.Port_label.Size = new System.Drawing.Size(32, 16);
			this.Port_label.TabIndex = 5;
			this.Port_label.Text = "Port:";
			// 
			// groupBox_Adress
			// 
			this.groupBox_Adress.Location = new System.Drawing.Point(8, 8);
			this.groupBox_Adress.Name = "groupBox_Adress";
			this.groupBox_Adress.Size = new System.Drawing.Size(312, 56);
			this.groupBox_Adress.TabIndex = 16;
			this.groupBox_Adress.TabStop = false;
			this.groupBox_Adress.Text = "Adress";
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
			this.groupBox_Images.Location = new System.Drawing.Point(8, 80);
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
			this.groupBox_Chart.Location = new System.Drawing.Point(8, 216);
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
			this.groupBox_Crawl.Location = new System.Drawing.Point(8, 392);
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
			this.checkBox_Autoupdate.Location = new System.Drawing.Point(8, 512);
			this.checkBox_Autoupdate.Name = "checkBox_Autoupdate";
			this.checkBox_Autoupdate.Size = new System.Drawing.Size(128, 16);
			this.checkBox_Autoupdate.TabIndex = 20;
			this.checkBox_Autoupdate.Text = "Auto-Update Data";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 550);
			this.Controls.Add(this.checkBox_Autoupdate);
			this.Controls.Add(this.groupBox_Crawl);
			this.Controls.Add(this.groupBox_Chart);
			this.Controls.Add(this.IP_TextBox);
			this.Controls.Add(this.Port_label);
			this.Controls.Add(this.Port_UpDown);
			this.Controls.Add(this.Button_Send);
			this.Controls.Add(this.IP_Label);
			this.Controls.Add(this.groupBox_Adress);
			this.Controls.Add(this.groupBox_Images);
			this.MaximumSize = new System.Drawing.Size(336, 584);
			this.MinimumSize = new System.Drawing.Size(336, 584);
			this.Name = "Form1";
			this.Text = "OSC Remoting 3";
			((System.ComponentModel.ISupportInitialize)(this.Port_UpDown)).EndInit();
			this.groupBox_Images.ResumeLayout(false);
			this.groupBox_Chart.ResumeLayout(false);
			this.groupBox_Crawl.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion

		/// <summary>
		/// Rebuilds the writer if needed, then sends. Any failure is reported in a message box and
		/// not rethrown, so the UI handlers never see exceptions.
		/// </summary>
		private void SendOSCBundle(OscBundle bundle)
		{
			bool success=false;
			// success gates the send, so a failed rebuild never falls back to the old writer.
			if(IP_or_Port_changed)
			{
				try
				{
					udpWriter = new UdpWriter(IP_TextBox.Text,(int)Port_UpDown.Value);
					success=true;
				}
				catch(Exception CreateExc)
				{
					// The flag stays true here, so the next send tries to build the writer again.
					MessageBox.Show(this,CreateExc.Message,"Error");
				}
			}
			else success=true;
			if(success) 
			{
				try
				{
					// A null bundle is skipped without a message, and the flag keeps its value.
					if(bundle!=null)
					{
						udpWriter.SendBundle(bundle);
						IP_or_Port_changed=false;
					}
				}
				catch(Exception SendExc)
				{
					MessageBox.Show(this,SendExc.Message,"Error");
					// Marking the address as changed forces a fresh UdpWriter on the next send.
					IP_or_Port_changed=true;
				}
			}
		}
		
		/// <summary>
		/// Gathers all four groups into one bundle for the Send button. GetChartValueElements
		/// returns null after showing its own error, and that null is passed to AddElement as is.
		/// </summary>
		private OscBundle CreateBundleFromDataElements()
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(GetImageElements());
			bundle.AddElement(GetChartValueElements());
			bundle.AddElement(GetChartTitleElements());
			bundle.AddElement(GetCrawltextElements());			

			return bundle;
		}
		
		private OscElement GetImageElements()
		{
			// Uses Text, so whatever string the combo box shows is sent, not an index.
			object[] args=new object[]{comboBox_Images_1.Text,comboBox_Images_2.Text};			
			return new OscElement(OSC_Images,args);
		}

		private OscElement GetChartValueElements()
		{
			// Convert.ToSingle parses with the current culture. An empty or non-numeric entry such
			// as "abc" throws, which lands in the catch below.
			object[] args=new object[4];
			try
			{
				args[0]=Convert.ToSingle(textBox_Value_1.Text);
				args[1]=Convert.ToSingle(textBox_Value_2.Text);
				args[2]=Convert.ToSingle(textBox_Value_3.Text);
				args[3]=Convert.ToSingle(textBox_Value_4.Text);
			}
			catch
			{
				// The error covers all four fields together: one bad entry returns null for the
				// whole element.
				MessageBox.Show(this,"All Chart Values must be of type Float!","Error");
				return null;
			}

			return new OscElement(OSC_Chartvalues,args);
		}

		private OscElement GetChartTitleElements()
		{
			object[] args=new object[4];
			// Titles are wrapped in OscUnicodeString rather than passed as plain strings.
			args[0]=new OscUnicodeString(textBox_Title_1.Text);
			args[1]=new OscUnicodeString(textBox_Title_2.Text);
			args[2]=new OscUnicodeString(textBox_Title_3.Text);
			args[3]=new OscUnicodeString(textBox_Title_4.Text);

			return new OscElement(OSC_Charttitles,args);
		}

		private OscElement GetCrawltextElements()
		{
			// The crawl text is passed as a single argument, not as an array.
			return new OscElement(OSC_Crawltext,textBox_Crawltext.Text);
		}

		private void AutoUpdateImageData()
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(GetImageElements());
			SendOSCBundle(bundle);
		}

		/// <summary>
		/// Values and titles always travel together. A change to any one of the eight fields
		/// resends all eight.
		/// </summary>
		private void AutoUpdateChartData()
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(GetChartValueElements());
			bundle.AddElement(GetChartTitleElements());			
			SendOSCBundle(bundle);
		}

		private void AutoUpdateCrawlData()
		{
			OscBundle bundle = new OscBundle();			
			bundle.AddElement(GetCrawltextElements());
			SendOSCBundle(bundle);
		}

		private void IP_TextBox_TextChanged(object sender, System.EventArgs e)
		{
			// This only marks the change. The writer is rebuilt lazily on the next send, so
			// half-typed addresses are never connected.
			IP_or_Port_changed=true;
		}

		private void Port_UpDown_ValueChanged(object sender, System.EventArgs e)
		{
			IP_or_Port_changed=true;
		}

		private void Button_Send_Click(object sender, System.EventArgs e)
		{
			OscBundle bundle=CreateBundleFromDataElements();
			SendOSCBundle(bundle);			
		}

		private void button_Flip_Click(object sender, System.EventArgs e)
		{
			OscBundle bundle = new OscBundle();
			// The Flip and crawl-control messages carry a constant int 1. Only the address differs
			// between these handlers.
			bundle.AddElement(new OscElement(OSC_Flip,new object[]{1}));
			SendOSCBundle(bundle);			
		}

		private void button_Restart_Click(object sender, System.EventArgs e)
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(new OscElement(OSC_CrawlRestart,new object[]{1}));
			SendOSCBundle(bundle);			
		}

		private void button_Pause_Click(object sender, System.EventArgs e)
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(new OscElement(OSC_CrawlPause,new object[]{1}));
			SendOSCBundle(bundle);				
		}

		private void button_Continue_Click(object sender, System.EventArgs e)
		{
			OscBundle bundle = new OscBundle();
			bundle.AddElement(new OscElement(OSC_CrawlContinue,new object[]{1}));
			SendOSCBundle(bundle);				
		}


		private void comboBox_Images_1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// TextChanged and SelectedIndexChanged fire on every edit, so typing "12" into a value
			// box sends two bundles. Clearing a value box sends "" and shows the float error.
			if(checkBox_Autoupdate.Checked) AutoUpdateImageData();
		}

		private void comboBox_Images_2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateImageData();
		}

		private void textBox_Value_1_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();
		}

		private void textBox_Value_2_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();
		}

		private void textBox_Value_3_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();
		}

		private void textBox_Value_4_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();
		}

		private void textBox_Title_1_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();		
		}

		private void textBox_Title_2_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();		
		}

		private void textBox_Title_3_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();		
		}

		private void textBox_Title_4_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateChartData();		
		}

		private void textBox_Crawltext_TextChanged(object sender, System.EventArgs e)
		{
			if(checkBox_Autoupdate.Checked) AutoUpdateCrawlData();		
		}




		/// <summary>
		/// Windows Forms needs the UI thread to run in a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}
	}
}
