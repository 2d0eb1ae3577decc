/*
 * Collects the trial e-mail and code, prefilled from config.xml, and writes them back trimmed when
 * Register is clicked. A private flag records that Register ran, and the Closed handler reads it.
 * Any other way of closing (Cancel, Escape or the window's close box) therefore ends the process.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using syrerio;

namespace Client_GUI
{
	/// <summary>
	/// Asks for the trial e-mail and code and stores them in config.xml. Leaving the form without
	/// registering ends the program.
	/// </summary>
	public class frmTrialReg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTrialInfo;
		private System.Windows.Forms.Label lblTrialEmail;
		private System.Windows.Forms.Label lblTrialCode;
		private System.Windows.Forms.TextBox txtTrialEmail;
		private System.Windows.Forms.TextBox txtTrialCode;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Only btnRegister_Click sets this, and it must do so before calling Close.
		/// </summary>
		private bool bRegistered = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmTrialReg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.lblTrialInfo = new System.Windows.Forms.Label();
			this.lblTrialEmail = new System.Windows.Forms.Label();
			this.lblTrialCode = new System.Windows.Forms.Label();
			this.txtTrialEmail = new System.Windows.Forms.TextBox();
			this.txtTrialCode = new System.Windows.Forms.TextBox();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblTrialInfo.Location = new System.Drawing.Point(8, 8);
			this.lblTrialInfo.Name = "lblTrialInfo";
			this.lblTrialInfo.Size = new System.Drawing.Size(312, 32);
			this.lblTrialInfo.TabIndex = 0;
			this.lblTrialInfo.Text = "Enter the e-mail address and the code of your trial registration.";
			this.lblTrialEmail.Location = new System.Drawing.Point(8, 48);
			this.lblTrialEmail.Name = "lblTrialEmail";
			this.lblTrialEmail.Size = new System.Drawing.Size(72, 16);
			this.lblTrialEmail.TabIndex = 1;
			this.lblTrialEmail.Text = "E-mail";
			this.txtTrialEmail.Location = new System.Drawing.Point(88, 48);
			this.txtTrialEmail.Name = "txtTrialEmail";
			this.txtTrialEmail.Size = new System.Drawing.Size(232, 20);
			this.txtTrialEmail.TabIndex = 2;
			this.txtTrialEmail.Text = "";
			this.lblTrialCode.Location = new System.Drawing.Point(8, 76);
			this.lblTrialCode.Name = "lblTrialCode";
			this.lblTrialCode.Size = new System.Drawing.Size(72, 16);
			this.lblTrialCode.TabIndex = 3;
			this.lblTrialCode.Text = "Trial code";
			this.txtTrialCode.Location = new System.Drawing.Point(88, 76);
			this.txtTrialCode.Name = "txtTrialCode";
			this.txtTrialCode.Size = new System.Drawing.Size(232, 20);
			this.txtTrialCode.TabIndex = 4;
			this.txtTrialCode.Text = "";
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRegister.Location = new System.Drawing.Point(164, 108);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.TabIndex = 5;
			this.btnRegister.Text = "Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(244, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnRegister;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 140);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnCancel,
																		  this.btnRegister,
																		  this.txtTrialCode,
																		  this.txtTrialEmail,
																		  this.lblTrialCode,
																		  this.lblTrialEmail,
																		  this.lblTrialInfo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTrialReg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dynamic DNS Client Trial Registration";
			this.Load += new System.EventHandler(this.frmTrialReg_Load);
			this.Closed += new System.EventHandler(this.frmTrialReg_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmTrialReg_Load(object sender, System.EventArgs e)
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load();
			txtTrialEmail.Text = oConfig.TrialEmail;
			txtTrialCode.Text = oConfig.TrialCode;
		}

		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load();
			// Leading and trailing spaces are dropped, so " abc " is stored as "abc".
			oConfig.TrialEmail = txtTrialEmail.Text.Trim();
			oConfig.TrialCode = txtTrialCode.Text.Trim();
			oConfig.Save();
			// Set before Close, because Close raises Closed, whose handler exits the program while
			// this is still false.
			bRegistered = true;
			this.Close();
		}

		/// <summary>
		/// Escape also lands here, since this button is the form's CancelButton.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Main keeps asking until the trial check passes, so leaving without registering must end
		/// the program here.
		/// </summary>
		private void frmTrialReg_Closed(object sender, System.EventArgs e)
		{
			if (bRegistered == false)
			{
				Environment.Exit(0);
			}
		}
	}
}
