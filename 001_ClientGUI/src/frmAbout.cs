using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Client_GUI
{
	/// <summary>
	/// The program's name and version.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAboutTitle;
		private System.Windows.Forms.Label lblAboutVersion;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lblAboutVersion.Text = "Version " + typeof(frmAbout).Assembly.GetName().Version;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null) components.Dispose();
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
			this.lblAboutTitle = new System.Windows.Forms.Label();
			this.lblAboutVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblAboutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAboutTitle.Location = new System.Drawing.Point(8, 16);
			this.lblAboutTitle.Name = "lblAboutTitle";
			this.lblAboutTitle.Size = new System.Drawing.Size(312, 24);
			this.lblAboutTitle.TabIndex = 0;
			this.lblAboutTitle.Text = "Dynamic DNS Client .NET Edition";
			this.lblAboutTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblAboutVersion.Location = new System.Drawing.Point(8, 56);
			this.lblAboutVersion.Name = "lblAboutVersion";
			this.lblAboutVersion.Size = new System.Drawing.Size(312, 16);
			this.lblAboutVersion.TabIndex = 1;
			this.lblAboutVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(126, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 124);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.lblAboutVersion,
																		  this.lblAboutTitle});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
