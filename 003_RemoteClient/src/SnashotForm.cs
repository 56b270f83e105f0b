using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RemoteClient
{
	/// <summary>
	/// Zusammenfassung für SnashotForm.
	/// </summary>
	public class SnashotForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// StretchImage scales the snapshot to the window size without keeping its aspect ratio.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shows a single snapshot image passed in by the caller, which opens this form as a modal
		/// dialog.
		/// </summary>
		public SnashotForm(Image img)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			pictureBox1.Image = img;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(472, 366);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// SnashotForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 366);
			this.Controls.Add(this.pictureBox1);
			this.Name = "SnashotForm";
			this.Text = "SnashotForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
