/*
 * Shows the program's title and the assembly's version in a fixed dialog. frmAbout derives from
 * it, so any change here shows in both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Client_GUI
{
	/// <summary>
	/// The program's name and version, shown after a successful trial check with lblDaysLeft,
	/// which Main fills, and as the About box.
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSplashTitle;
		private System.Windows.Forms.Label lblSplashVersion;
		/// <summary>
		/// The designer gives this label no text, so it stays blank unless set from outside.
		/// </summary>
		public System.Windows.Forms.Label lblDaysLeft;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmSplash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			lblSplashVersion.Text = "Version " + typeof(frmSplash).Assembly.GetName().Version;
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
			this.lblSplashTitle = new System.Windows.Forms.Label();
			this.lblSplashVersion = new System.Windows.Forms.Label();
			this.lblDaysLeft = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblSplashTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSplashTitle.Location = new System.Drawing.Point(8, 16);
			this.lblSplashTitle.Name = "lblSplashTitle";
			this.lblSplashTitle.Size = new System.Drawing.Size(312, 24);
			this.lblSplashTitle.TabIndex = 0;
			this.lblSplashTitle.Text = "Dynamic DNS Client .NET Edition";
			this.lblSplashTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblSplashVersion.Location = new System.Drawing.Point(8, 48);
			this.lblSplashVersion.Name = "lblSplashVersion";
			this.lblSplashVersion.Size = new System.Drawing.Size(312, 16);
			this.lblSplashVersion.TabIndex = 1;
			this.lblSplashVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblDaysLeft.Location = new System.Drawing.Point(8, 72);
			this.lblDaysLeft.Name = "lblDaysLeft";
			this.lblDaysLeft.Size = new System.Drawing.Size(312, 16);
			this.lblDaysLeft.TabIndex = 2;
			this.lblDaysLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(126, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 136);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnOK,
																		  this.lblDaysLeft,
																		  this.lblSplashVersion,
																		  this.lblSplashTitle});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSplash";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dynamic DNS Client";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
