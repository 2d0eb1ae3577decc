/*
 * Edits one event entry kept in events.xml in the application's startup folder. An entry has an
 * enabled flag, a trigger type and one action: email, FTP upload or running a program, chosen by
 * the selected tab. To edit an existing entry the caller first invokes EditEvent, which stores the
 * entry's ID in the form's Tag, loads the entry and fills every field; for a new entry the form is
 * shown without it, so Tag stays null. Saving reads Tag back, copies the controls into a
 * syrerio.Event, saves it and closes the form. Combo and tab indexes are the only link to the enum
 * values, so the mappings in both methods must stay in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Client_GUI
{
	/// <summary>
	/// Summary description for frmEventEditor.
	/// </summary>
	public class frmEventEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblEventType;
		private System.Windows.Forms.ComboBox cboEventType;
		private System.Windows.Forms.Label lblEventEmailFrom;
		private System.Windows.Forms.TextBox txtEventEmailFrom;
		private System.Windows.Forms.TextBox txtEventEmailTo;
		private System.Windows.Forms.Label lblEventEmailTo;
		private System.Windows.Forms.TextBox txtEventEmailSubject;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblEventEmailBody;
		private System.Windows.Forms.Button btnEventSave;
		private System.Windows.Forms.Button btnEventCancel;
		private System.Windows.Forms.Label lblEventFTPFilename;
		private System.Windows.Forms.TextBox txtEventFTPPassword;
		private System.Windows.Forms.Label lblEventFTPPassword;
		private System.Windows.Forms.TextBox txtEventFTPUsername;
		private System.Windows.Forms.Label lblEventFTPUsername;
		private System.Windows.Forms.TextBox txtEventFTPServer;
		private System.Windows.Forms.Label lblEventFTPAddress;
		private System.Windows.Forms.TextBox txtEventFTPFile;
		private System.Windows.Forms.Button btnEventFTPFileBrowse;
		private System.Windows.Forms.TabPage tbEmail;
		private System.Windows.Forms.TabPage tbFTP;
		private System.Windows.Forms.TabPage tbProgram;
		private System.Windows.Forms.TextBox txtEventEmailBody;
		private System.Windows.Forms.Label lblEventProgramName;
		private System.Windows.Forms.Button btnEventProgramFileBrowse;
		private System.Windows.Forms.Label lblEventProgramArguments;
		private System.Windows.Forms.TextBox txtEventProgramArguments;
		private System.Windows.Forms.TextBox txtEventProgramFile;
		private System.Windows.Forms.CheckBox chkEventEnabled;
		private System.Windows.Forms.Label lblEventFTPRemoteFile;
		private System.Windows.Forms.TextBox txtEventFTPRemoteFile;
		/// <summary>
		/// The selected page decides the action written on save, and EditEvent selects the page
		/// that matches a loaded action.
		/// </summary>
		private System.Windows.Forms.TabControl tbEventsControl;
		private System.Windows.Forms.TextBox txtSMTPServer;
		private System.Windows.Forms.TextBox txtSMTPUserName;
		private System.Windows.Forms.TextBox txtSMTPPassword;
		private System.Windows.Forms.Label lblEventSMTPServer;
		private System.Windows.Forms.Label lblEventSMTPUserName;
		private System.Windows.Forms.Label lblEventSMTPPassword;
		/// <summary>
		/// Created with components as its container, so Dispose releases it through components.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only builds the controls; nothing is loaded, so a new event shows the designer's default
		/// texts and no type is selected in cboEventType.
		/// </summary>
		public frmEventEditor()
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
			// The container is released only on explicit disposal; base.Dispose then handles the
			// form's own controls.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmEventEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkEventEnabled = new System.Windows.Forms.CheckBox();
			this.tbEventsControl = new System.Windows.Forms.TabControl();
			this.tbEmail = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.lblEventSMTPPassword = new System.Windows.Forms.Label();
			this.lblEventSMTPUserName = new System.Windows.Forms.Label();
			this.lblEventSMTPServer = new System.Windows.Forms.Label();
			this.txtSMTPPassword = new System.Windows.Forms.TextBox();
			this.txtSMTPUserName = new System.Windows.Forms.TextBox();
			this.txtSMTPServer = new System.Windows.Forms.TextBox();
			this.txtEventEmailBody = new System.Windows.Forms.TextBox();
			this.lblEventEmailFrom = new System.Windows.Forms.Label();
			this.txtEventEmailFrom = new System.Windows.Forms.TextBox();
			this.lblEventEmailTo = new System.Windows.Forms.Label();
			this.txtEventEmailTo = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtEventEmailSubject = new System.Windows.Forms.TextBox();
			this.lblEventEmailBody = new System.Windows.Forms.Label();
			this.tbFTP = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.lblEventFTPRemoteFile = new System.Windows.Forms.Label();
			this.txtEventFTPRemoteFile = new System.Windows.Forms.TextBox();
			this.lblEventFTPAddress = new System.Windows.Forms.Label();
			this.txtEventFTPServer = new System.Windows.Forms.TextBox();
			this.lblEventFTPUsername = new System.Windows.Forms.Label();
			this.txtEventFTPUsername = new System.Windows.Forms.TextBox();
			this.lblEventFTPPassword = new System.Windows.Forms.Label();
			this.txtEventFTPPassword = new System.Windows.Forms.TextBox();
			this.lblEventFTPFilename = new System.Windows.Forms.Label();
			this.btnEventFTPFileBrowse = new System.Windows.Forms.Button();
			this.txtEventFTPFile = new System.Windows.Forms.TextBox();
			this.tbProgram = new System.Windows.Forms.TabPage();
			this.txtEventProgramArguments = new System.Windows.Forms.TextBox();
			this.lblEventProgramArguments = new System.Windows.Forms.Label();
			this.btnEventProgramFileBrowse = new System.Windows.Forms.Button();
			this.txtEventProgramFile = new System.Windows.Forms.TextBox();
			this.lblEventProgramName = new System.Windows.Forms.Label();
			this.cboEventType = new System.Windows.Forms.ComboBox();
			this.lblEventType = new System.Windows.Forms.Label();
			this.btnEventSave = new System.Windows.Forms.Button();
			this.btnEventCancel = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.tbEventsControl.SuspendLayout();
			this.tbEmail.SuspendLayout();
			this.tbFTP.SuspendLayout();
			this.tbProgram.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkEventEnabled);
			this.groupBox1.Controls.Add(this.tbEventsControl);
			this.groupBox1.Controls.Add(this.cboEventType);
			this.groupBox1.Controls.Add(this.lblEventType);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 440);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Event";
			// 
			// chkEventEnabled
			// 
			this.chkEventEnabled.Location = new System.Drawing.Point(16, 16);
			this.chkEventEnabled.Name = "chkEventEnabled";
			this.chkEventEnabled.Size = new System.Drawing.Size(72, 24);
			this.chkEventEnabled.TabIndex = 5;
			this.chkEventEnabled.Text = "Enabled";
			this.toolTip1.SetToolTip(this.chkEventEnabled, "Enables the current system event.");
			// 
			// tbEventsControl
			// 
			this.tbEventsControl.Controls.Add(this.tbEmail);
			this.tbEventsControl.Controls.Add(this.tbFTP);
			this.tbEventsControl.Controls.Add(this.tbProgram);
			this.tbEventsControl.Location = new System.Drawing.Point(8, 96);
			this.tbEventsControl.Name = "tbEventsControl";
			this.tbEventsControl.SelectedIndex = 0;
			this.tbEventsControl.Size = new System.Drawing.Size(296, 336);
			this.tbEventsControl.TabIndex = 4;
			// 
			// tbEmail
			// 
			this.tbEmail.BackColor = System.Drawing.SystemColors.Window;
			this.tbEmail.Controls.Add(this.label3);
			this.tbEmail.Controls.Add(this.lblEventSMTPPassword);
			this.tbEmail.Controls.Add(this.lblEventSMTPUserName);
			this.tbEmail.Controls.Add(this.lblEventSMTPServer);
			this.tbEmail.Controls.Add(this.txtSMTPPassword);
			this.tbEmail.Controls.Add(this.txtSMTPUserName);
			this.tbEmail.Controls.Add(this.txtSMTPServer);
			this.tbEmail.Controls.Add(this.txtEventEmailBody);
			this.tbEmail.Controls.Add(this.lblEventEmailFrom);
			this.tbEmail.Controls.Add(this.txtEventEmailFrom);
			this.tbEmail.Controls.Add(this.lblEventEmailTo);
			this.tbEmail.Controls.Add(this.txtEventEmailTo);
			this.tbEmail.Controls.Add(this.label1);
			this.tbEmail.Controls.Add(this.txtEventEmailSubject);
			this.tbEmail.Controls.Add(this.lblEventEmailBody);
			this.tbEmail.Location = new System.Drawing.Point(4, 22);
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(288, 310);
			this.tbEmail.TabIndex = 0;
			this.tbEmail.Text = "Email";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 224);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(272, 56);
			this.label3.TabIndex = 15;
			this.label3.Text = "You may use the [ip]  and [services] tag inside of the email body and they will be replaced with the current system IP and status of the configured services.   The [services] tag will be empty for IP Change events.";
			// 
			// lblEventSMTPPassword
			// 
			this.lblEventSMTPPassword.Location = new System.Drawing.Point(8, 264);
			this.lblEventSMTPPassword.Name = "lblEventSMTPPassword";
			this.lblEventSMTPPassword.Size = new System.Drawing.Size(100, 16);
			this.lblEventSMTPPassword.TabIndex = 14;
			this.lblEventSMTPPassword.Text = "SMTP Password";
			this.lblEventSMTPPassword.Visible = false;
			// 
			// lblEventSMTPUserName
			// 
			this.lblEventSMTPUserName.Location = new System.Drawing.Point(8, 232);
			this.lblEventSMTPUserName.Name = "lblEventSMTPUserName";
			this.lblEventSMTPUserName.Size = new System.Drawing.Size(96, 16);
			this.lblEventSMTPUserName.TabIndex = 13;
			this.lblEventSMTPUserName.Text = "SMTP Username";
			this.lblEventSMTPUserName.Visible = false;
			// 
			// lblEventSMTPServer
			// 
			this.lblEventSMTPServer.Location = new System.Drawing.Point(8, 200);
			this.lblEventSMTPServer.Name = "lblEventSMTPServer";
			this.lblEventSMTPServer.Size = new System.Drawing.Size(72, 16);
			this.lblEventSMTPServer.TabIndex = 12;
			this.lblEventSMTPServer.Text = "SMTP Server";
			// 
			// txtSMTPPassword
			// 
			this.txtSMTPPassword.Location = new System.Drawing.Point(120, 264);
			this.txtSMTPPassword.Name = "txtSMTPPassword";
			this.txtSMTPPassword.PasswordChar = '*';
			this.txtSMTPPassword.Size = new System.Drawing.Size(160, 20);
			this.txtSMTPPassword.TabIndex = 11;
			this.txtSMTPPassword.Text = "";
			this.toolTip1.SetToolTip(this.txtSMTPPassword, "Password used when logging into the SMTP server.");
			this.txtSMTPPassword.Visible = false;
			// 
			// txtSMTPUserName
			// 
			this.txtSMTPUserName.Location = new System.Drawing.Point(120, 232);
			this.txtSMTPUserName.Name = "txtSMTPUserName";
			this.txtSMTPUserName.Size = new System.Drawing.Size(160, 20);
			this.txtSMTPUserName.TabIndex = 10;
			this.txtSMTPUserName.Text = "";
			this.toolTip1.SetToolTip(this.txtSMTPUserName, "Username for logging into the SMTP server.");
			this.txtSMTPUserName.Visible = false;
			// 
			// txtSMTPServer
			// 
			this.txtSMTPServer.Location = new System.Drawing.Point(80, 200);
			this.txtSMTPServer.Name = "txtSMTPServer";
			this.txtSMTPServer.Size = new System.Drawing.Size(200, 20);
			this.txtSMTPServer.TabIndex = 9;
			this.txtSMTPServer.Text = "";
			this.toolTip1.SetToolTip(this.txtSMTPServer, "Name of the SMTP server to use for sending email.");
			// 
			// txtEventEmailBody
			// 
			this.txtEventEmailBody.Location = new System.Drawing.Point(8, 128);
			this.txtEventEmailBody.Multiline = true;
			this.txtEventEmailBody.Name = "txtEventEmailBody";
			this.txtEventEmailBody.Size = new System.Drawing.Size(272, 64);
			this.txtEventEmailBody.TabIndex = 8;
			this.txtEventEmailBody.Text = "";
			this.toolTip1.SetToolTip(this.txtEventEmailBody, "Body of the email.  You can use special placeholders in the body which will be re" +
				"placed with the correct values.");
			// 
			// lblEventEmailFrom
			// 
			this.lblEventEmailFrom.Location = new System.Drawing.Point(8, 16);
			this.lblEventEmailFrom.Name = "lblEventEmailFrom";
			this.lblEventEmailFrom.Size = new System.Drawing.Size(112, 16);
			this.lblEventEmailFrom.TabIndex = 0;
			this.lblEventEmailFrom.Text = "Email From Address";
			// 
			// txtEventEmailFrom
			// 
			this.txtEventEmailFrom.Location = new System.Drawing.Point(120, 8);
			this.txtEventEmailFrom.Name = "txtEventEmailFrom";
			this.txtEventEmailFrom.Size = new System.Drawing.Size(160, 20);
			this.txtEventEmailFrom.TabIndex = 1;
			this.txtEventEmailFrom.Text = "user@somewhere.com";
			this.toolTip1.SetToolTip(this.txtEventEmailFrom, "Email will be sent with this address in the \"From\" field.");
			// 
			// lblEventEmailTo
			// 
			this.lblEventEmailTo.Location = new System.Drawing.Point(8, 40);
			this.lblEventEmailTo.Name = "lblEventEmailTo";
			this.lblEventEmailTo.Size = new System.Drawing.Size(112, 16);
			this.lblEventEmailTo.TabIndex = 2;
			this.lblEventEmailTo.Text = "Email To Address";
			// 
			// txtEventEmailTo
			// 
			this.txtEventEmailTo.Location = new System.Drawing.Point(120, 40);
			this.txtEventEmailTo.Name = "txtEventEmailTo";
			this.txtEventEmailTo.Size = new System.Drawing.Size(160, 20);
			this.txtEventEmailTo.TabIndex = 3;
			this.txtEventEmailTo.Text = "user@somewhere.com";
			this.toolTip1.SetToolTip(this.txtEventEmailTo, "Email will be sent to this address.");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 72);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Email Subject";
			// 
			// txtEventEmailSubject
			// 
			this.txtEventEmailSubject.Location = new System.Drawing.Point(120, 72);
			this.txtEventEmailSubject.Name = "txtEventEmailSubject";
			this.txtEventEmailSubject.Size = new System.Drawing.Size(160, 20);
			this.txtEventEmailSubject.TabIndex = 5;
			this.txtEventEmailSubject.Text = "Dynamic DNS Client Alert";
			this.toolTip1.SetToolTip(this.txtEventEmailSubject, "Subject of the email.");
			// 
			// lblEventEmailBody
			// 
			this.lblEventEmailBody.Location = new System.Drawing.Point(8, 104);
			this.lblEventEmailBody.Name = "lblEventEmailBody";
			this.lblEventEmailBody.Size = new System.Drawing.Size(80, 16);
			this.lblEventEmailBody.TabIndex = 7;
			this.lblEventEmailBody.Text = "Email Body:";
			// 
			// tbFTP
			// 
			this.tbFTP.BackColor = System.Drawing.SystemColors.Window;
			this.tbFTP.Controls.Add(this.label2);
			this.tbFTP.Controls.Add(this.lblEventFTPRemoteFile);
			this.tbFTP.Controls.Add(this.txtEventFTPRemoteFile);
			this.tbFTP.Controls.Add(this.lblEventFTPAddress);
			this.tbFTP.Controls.Add(this.txtEventFTPServer);
			this.tbFTP.Controls.Add(this.lblEventFTPUsername);
			this.tbFTP.Controls.Add(this.txtEventFTPUsername);
			this.tbFTP.Controls.Add(this.lblEventFTPPassword);
			this.tbFTP.Controls.Add(this.txtEventFTPPassword);
			this.tbFTP.Controls.Add(this.lblEventFTPFilename);
			this.tbFTP.Controls.Add(this.btnEventFTPFileBrowse);
			this.tbFTP.Controls.Add(this.txtEventFTPFile);
			this.tbFTP.Location = new System.Drawing.Point(4, 22);
			this.tbFTP.Name = "tbFTP";
			this.tbFTP.Size = new System.Drawing.Size(288, 310);
			this.tbFTP.TabIndex = 1;
			this.tbFTP.Text = "FTP";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(248, 88);
			this.label2.TabIndex = 12;
			this.label2.Text = "It is recommended that you only select text files for FTP.     You may place the " +
				"[ip] or the [services] tag inside of the text file and they will be replaced wit" +
				"h the current system IP and the state of the services.  The [services] tag will" +
				" be empty for IP change events.";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// lblEventFTPRemoteFile
			// 
			this.lblEventFTPRemoteFile.Location = new System.Drawing.Point(8, 152);
			this.lblEventFTPRemoteFile.Name = "lblEventFTPRemoteFile";
			this.lblEventFTPRemoteFile.Size = new System.Drawing.Size(80, 16);
			this.lblEventFTPRemoteFile.TabIndex = 10;
			this.lblEventFTPRemoteFile.Text = "Remote File:";
			// 
			// txtEventFTPRemoteFile
			// 
			this.txtEventFTPRemoteFile.Location = new System.Drawing.Point(8, 168);
			this.txtEventFTPRemoteFile.Name = "txtEventFTPRemoteFile";
			this.txtEventFTPRemoteFile.Size = new System.Drawing.Size(264, 20);
			this.txtEventFTPRemoteFile.TabIndex = 11;
			this.txtEventFTPRemoteFile.Text = "";
			// 
			// lblEventFTPAddress
			// 
			this.lblEventFTPAddress.Location = new System.Drawing.Point(8, 16);
			this.lblEventFTPAddress.Name = "lblEventFTPAddress";
			this.lblEventFTPAddress.Size = new System.Drawing.Size(112, 16);
			this.lblEventFTPAddress.TabIndex = 0;
			this.lblEventFTPAddress.Text = "FTP Server";
			// 
			// txtEventFTPServer
			// 
			this.txtEventFTPServer.Location = new System.Drawing.Point(120, 8);
			this.txtEventFTPServer.Name = "txtEventFTPServer";
			this.txtEventFTPServer.Size = new System.Drawing.Size(160, 20);
			this.txtEventFTPServer.TabIndex = 1;
			this.txtEventFTPServer.Text = "";
			// 
			// lblEventFTPUsername
			// 
			this.lblEventFTPUsername.Location = new System.Drawing.Point(8, 48);
			this.lblEventFTPUsername.Name = "lblEventFTPUsername";
			this.lblEventFTPUsername.Size = new System.Drawing.Size(112, 16);
			this.lblEventFTPUsername.TabIndex = 2;
			this.lblEventFTPUsername.Text = "FTP Username";
			// 
			// txtEventFTPUsername
			// 
			this.txtEventFTPUsername.Location = new System.Drawing.Point(120, 40);
			this.txtEventFTPUsername.Name = "txtEventFTPUsername";
			this.txtEventFTPUsername.Size = new System.Drawing.Size(160, 20);
			this.txtEventFTPUsername.TabIndex = 3;
			this.txtEventFTPUsername.Text = "anonymous";
			// 
			// lblEventFTPPassword
			// 
			this.lblEventFTPPassword.Location = new System.Drawing.Point(8, 80);
			this.lblEventFTPPassword.Name = "lblEventFTPPassword";
			this.lblEventFTPPassword.Size = new System.Drawing.Size(112, 16);
			this.lblEventFTPPassword.TabIndex = 4;
			this.lblEventFTPPassword.Text = "FTP Password";
			// 
			// txtEventFTPPassword
			// 
			this.txtEventFTPPassword.Location = new System.Drawing.Point(120, 72);
			this.txtEventFTPPassword.Name = "txtEventFTPPassword";
			this.txtEventFTPPassword.PasswordChar = '*';
			this.txtEventFTPPassword.Size = new System.Drawing.Size(160, 20);
			this.txtEventFTPPassword.TabIndex = 5;
			this.txtEventFTPPassword.Text = "user@nowhere.com";
			// 
			// lblEventFTPFilename
			// 
			this.lblEventFTPFilename.Location = new System.Drawing.Point(8, 104);
			this.lblEventFTPFilename.Name = "lblEventFTPFilename";
			this.lblEventFTPFilename.Size = new System.Drawing.Size(80, 16);
			this.lblEventFTPFilename.TabIndex = 7;
			this.lblEventFTPFilename.Text = "Local File:";
			// 
			// btnEventFTPFileBrowse
			// 
			this.btnEventFTPFileBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventFTPFileBrowse.Location = new System.Drawing.Point(248, 120);
			this.btnEventFTPFileBrowse.Name = "btnEventFTPFileBrowse";
			this.btnEventFTPFileBrowse.Size = new System.Drawing.Size(32, 23);
			this.btnEventFTPFileBrowse.TabIndex = 9;
			this.btnEventFTPFileBrowse.Text = "...";
			this.btnEventFTPFileBrowse.Click += new System.EventHandler(this.btnEventFTPFileBrowse_Click);
			// 
			// txtEventFTPFile
			// 
			this.txtEventFTPFile.Location = new System.Drawing.Point(8, 120);
			this.txtEventFTPFile.Name = "txtEventFTPFile";
			this.txtEventFTPFile.Size = new System.Drawing.Size(232, 20);
			this.txtEventFTPFile.TabIndex = 8;
			this.txtEventFTPFile.Text = "";
			// 
			// tbProgram
			// 
			this.tbProgram.BackColor = System.Drawing.SystemColors.Window;
			this.tbProgram.Controls.Add(this.txtEventProgramArguments);
			this.tbProgram.Controls.Add(this.lblEventProgramArguments);
			this.tbProgram.Controls.Add(this.btnEventProgramFileBrowse);
			this.tbProgram.Controls.Add(this.txtEventProgramFile);
			this.tbProgram.Controls.Add(this.lblEventProgramName);
			this.tbProgram.Location = new System.Drawing.Point(4, 22);
			this.tbProgram.Name = "tbProgram";
			this.tbProgram.Size = new System.Drawing.Size(288, 310);
			this.tbProgram.TabIndex = 2;
			this.tbProgram.Text = "Run Program";
			// 
			// txtEventProgramArguments
			// 
			this.txtEventProgramArguments.Location = new System.Drawing.Point(72, 64);
			this.txtEventProgramArguments.Name = "txtEventProgramArguments";
			this.txtEventProgramArguments.Size = new System.Drawing.Size(200, 20);
			this.txtEventProgramArguments.TabIndex = 4;
			this.txtEventProgramArguments.Text = "";
			// 
			// lblEventProgramArguments
			// 
			this.lblEventProgramArguments.Location = new System.Drawing.Point(8, 72);
			this.lblEventProgramArguments.Name = "lblEventProgramArguments";
			this.lblEventProgramArguments.Size = new System.Drawing.Size(64, 16);
			this.lblEventProgramArguments.TabIndex = 3;
			this.lblEventProgramArguments.Text = "Arguments";
			// 
			// btnEventProgramFileBrowse
			// 
			this.btnEventProgramFileBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventProgramFileBrowse.Location = new System.Drawing.Point(240, 32);
			this.btnEventProgramFileBrowse.Name = "btnEventProgramFileBrowse";
			this.btnEventProgramFileBrowse.Size = new System.Drawing.Size(32, 23);
			this.btnEventProgramFileBrowse.TabIndex = 2;
			this.btnEventProgramFileBrowse.Text = "...";
			this.btnEventProgramFileBrowse.Click += new System.EventHandler(this.btnEventProgramFileBrowse_Click);
			// 
			// txtEventProgramFile
			// 
			this.txtEventProgramFile.Location = new System.Drawing.Point(8, 32);
			this.txtEventProgramFile.Name = "txtEventProgramFile";
			this.txtEventProgramFile.Size = new System.Drawing.Size(216, 20);
			this.txtEventProgramFile.TabIndex = 1;
			this.txtEventProgramFile.Text = "";
			// 
			// lblEventProgramName
			// 
			this.lblEventProgramName.Location = new System.Drawing.Point(8, 16);
			this.lblEventProgramName.Name = "lblEventProgramName";
			this.lblEventProgramName.Size = new System.Drawing.Size(72, 16);
			this.lblEventProgramName.TabIndex = 0;
			this.lblEventProgramName.Text = "Program:";
			// 
			// cboEventType
			// 
			this.cboEventType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEventType.Items.AddRange(new object[] {
															  "On Update",
															  "On Update Error",
															  "On IP Change"});
			this.cboEventType.Location = new System.Drawing.Point(64, 48);
			this.cboEventType.Name = "cboEventType";
			this.cboEventType.Size = new System.Drawing.Size(232, 21);
			this.cboEventType.TabIndex = 1;
			this.toolTip1.SetToolTip(this.cboEventType, "The type indicates when this event should execute.");
			this.cboEventType.SelectedIndexChanged += new System.EventHandler(this.cboEventType_SelectedIndexChanged);
			// 
			// lblEventType
			// 
			this.lblEventType.Location = new System.Drawing.Point(16, 48);
			this.lblEventType.Name = "lblEventType";
			this.lblEventType.Size = new System.Drawing.Size(48, 16);
			this.lblEventType.TabIndex = 0;
			this.lblEventType.Text = "Type";
			// 
			// btnEventSave
			// 
			this.btnEventSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventSave.Location = new System.Drawing.Point(8, 456);
			this.btnEventSave.Name = "btnEventSave";
			this.btnEventSave.TabIndex = 1;
			this.btnEventSave.Text = "Save";
			this.toolTip1.SetToolTip(this.btnEventSave, "Save the system event information.");
			this.btnEventSave.Click += new System.EventHandler(this.btnEventSave_Click);
			// 
			// btnEventCancel
			// 
			this.btnEventCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventCancel.Location = new System.Drawing.Point(232, 456);
			this.btnEventCancel.Name = "btnEventCancel";
			this.btnEventCancel.TabIndex = 2;
			this.btnEventCancel.Text = "Cancel";
			this.toolTip1.SetToolTip(this.btnEventCancel, "Closes the system event window without saving.");
			this.btnEventCancel.Click += new System.EventHandler(this.btnEventCancel_Click);
			// 
			// frmEventEditor
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 496);
			this.Controls.Add(this.btnEventCancel);
			this.Controls.Add(this.btnEventSave);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmEventEditor";
			this.Text = "Event Editor";
			this.Load += new System.EventHandler(this.frmEventEditor_Load);
			this.groupBox1.ResumeLayout(false);
			this.tbEventsControl.ResumeLayout(false);
			this.tbEmail.ResumeLayout(false);
			this.tbFTP.ResumeLayout(false);
			this.tbProgram.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes without touching events.xml, so any edits are discarded.
		/// </summary>
		private void btnEventCancel_Click(object sender, System.EventArgs e)
		{
			// Close the form
			this.Close();
		}

		private void btnEventSave_Click(object sender, System.EventArgs e)
		{
			// The path matches the one EditEvent loads from, so an edited entry is written back to
			// the same file.
			syrerio.Event objEvent = new syrerio.Event(Application.StartupPath + @"\events.xml");

			// See if the event ID is null
			if (this.Tag != null)
			{
				// Save the information using the ID that was in the control's tag
				objEvent.ID = this.Tag.ToString();
			}
			else
			{
				// Must be a new event
				objEvent.ID = System.Guid.NewGuid().ToString();
			}
			
			// Set stuff
			objEvent.Enabled = this.chkEventEnabled.Checked;

			// Determine update type
			switch(this.cboEventType.SelectedIndex)
			{
				// Combo items are "On Update", "On Update Error", "On IP Change" in that order, so
				// index 0 maps to OnUpdate and 1 to OnErrorUpdate, mirroring the reverse switch in
				// EditEvent.
				case 0 :
					objEvent.EventType = syrerio.Event.EventTypeEnum.OnUpdate;
					break;
				case 1 :
					objEvent.EventType = syrerio.Event.EventTypeEnum.OnErrorUpdate;
					break;
				// Also catches -1: if a new event's type was never picked, SelectedIndex is -1 and
				// the entry is saved as OnIPChange.
				default :
					objEvent.EventType = syrerio.Event.EventTypeEnum.OnIPChange;
					break;
			}

			// See which event tab page is selected
			if (this.tbEventsControl.SelectedIndex == 0)
			{
				// Must be the email tool
				objEvent.EventAction = syrerio.Event.EventActionEnum.email;

				// Save the email fields
				objEvent.SMTPServer = "futureuse";
				objEvent.SMTPUsername = "futureuse";
				objEvent.SMTPPassword = "futureuse";
				objEvent.EmailAddressFrom = this.txtEventEmailFrom.Text;
				objEvent.EmailAddressTo = this.txtEventEmailTo.Text;
				objEvent.EmailSubject = this.txtEventEmailSubject.Text;
				objEvent.EmailBody = this.txtEventEmailBody.Text;
				// txtSMTPUserName and txtSMTPPassword are invisible in the designer, so the values
				// here are those EditEvent loaded, or empty for a new event.
				objEvent.SMTPServer = this.txtSMTPServer.Text;
				objEvent.SMTPUsername = this.txtSMTPUserName.Text;
				objEvent.SMTPPassword = this.txtSMTPPassword.Text;
			}
			else if (this.tbEventsControl.SelectedIndex == 1)
			{
				// Must be the ftp tool
				objEvent.EventAction = syrerio.Event.EventActionEnum.ftp;

				// Save the ftp fields
				objEvent.FTPServer = this.txtEventFTPServer.Text;
				// For a new event these carry the designer defaults unless the user changed them,
				// e.g. the username "anonymous".
				objEvent.FTPUsername = this.txtEventFTPUsername.Text;
				objEvent.FTPPassword = this.txtEventFTPPassword.Text;
				objEvent.FTPFileName = this.txtEventFTPFile.Text;
				objEvent.FTPRemoteFileName = this.txtEventFTPRemoteFile.Text;
			}
			else if (this.tbEventsControl.SelectedIndex == 2)
			{
				// Tab indexes follow the order in which tbEventsControl's pages were added: 0
				// Email, 1 FTP, 2 Run Program. Only the fields on the selected tab are set on
				// objEvent.
				objEvent.EventAction = syrerio.Event.EventActionEnum.program;

				// Save the program fields
				objEvent.ProgramFileName = this.txtEventProgramFile.Text;
				objEvent.ProgramArguments = this.txtEventProgramArguments.Text;
			}
			
			// Save the event
			objEvent.Save();

			// Close the form
			this.Close();
		}

		private void cboEventType_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void cboEventAction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void frmEventEditor_Load(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Method to populate the controls for editing
		/// </summary>
		/// <param name="eventID">GUID of the event to edit</param>
		public void EditEvent(string eventID)
		{
			// Tag is set before Load and is what btnEventSave_Click reads, so calling this method
			// makes a later save reuse eventID instead of creating a new GUID entry.
			syrerio.Event e = new syrerio.Event(Application.StartupPath + @"\events.xml");

			// Set the event control's tag to the event ID
			this.Tag = eventID;

			// Load the event information from the file
			e.Load(eventID);

			// Start populating the fields
			this.chkEventEnabled.Checked = e.Enabled;

			// Set the event type
			switch (e.EventType)
			{
				// Reverse of the save mapping: any type other than the first two selects index 2.
				case syrerio.Event.EventTypeEnum.OnUpdate:
					this.cboEventType.SelectedIndex = 0;
					break;
				case syrerio.Event.EventTypeEnum.OnErrorUpdate:
					this.cboEventType.SelectedIndex = 1;
                    break;
				default :
					this.cboEventType.SelectedIndex = 2;
					break;
			}

			// Set the event action
			switch (e.EventAction)
			{
				// There is no default branch, so an action outside these three leaves the tab at
				// its current page, the designer's Email page, and a save would store it as email.
				case syrerio.Event.EventActionEnum.email:
					this.tbEventsControl.SelectedIndex = 0;
					break;
				case syrerio.Event.EventActionEnum.ftp:
					this.tbEventsControl.SelectedIndex = 1;
					break;
				case syrerio.Event.EventActionEnum.program:
					this.tbEventsControl.SelectedIndex = 2;
					break;
			}

			// Set SMTP values if they exist
			this.txtSMTPServer.Text = e.SMTPServer;
			// Fields for every action are filled whatever the action is, so switching tabs before
			// saving shows the loaded values for that action.
			this.txtSMTPUserName.Text = e.SMTPUsername;
			this.txtSMTPPassword.Text = e.SMTPPassword;

			// Set email values
			this.txtEventEmailBody.Text = e.EmailBody;
			this.txtEventEmailFrom.Text = e.EmailAddressFrom;
			this.txtEventEmailSubject.Text = e.EmailSubject;
			this.txtEventEmailTo.Text = e.EmailAddressTo;
			// Set FTP values
			this.txtEventFTPFile.Text = e.FTPFileName;
			this.txtEventFTPPassword.Text = e.FTPPassword;
			this.txtEventFTPRemoteFile.Text = e.FTPRemoteFileName;
			this.txtEventFTPServer.Text = e.FTPServer;
			this.txtEventFTPUsername.Text = e.FTPUsername;

			// Set program values
			this.txtEventProgramArguments.Text = e.ProgramArguments;
			this.txtEventProgramFile.Text = e.ProgramFileName;
		}

		private void btnSMTPServerInfo_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnEventFTPFileBrowse_Click(object sender, System.EventArgs e)
		{
			// openFileDialog1 is shared with the program browse button, so each handler sets the
			// options it needs before showing it; CheckFileExists makes the dialog refuse names of
			// files that do not exist.
			this.openFileDialog1.CheckFileExists = true;
			this.openFileDialog1.DereferenceLinks = true;
			this.openFileDialog1.Multiselect = false;
			this.openFileDialog1.Title = "Text file for FTP";
			// The file is taken only on OK, so Cancel leaves the current file unchanged.
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
				this.txtEventFTPFile.Text = this.openFileDialog1.FileName;
		}

		private void btnEventProgramFileBrowse_Click(object sender, System.EventArgs e)
		{
			// Same setup as the FTP browse handler; only an OK result copies the chosen path into
			// txtEventProgramFile, so Cancel keeps the current text.
			this.openFileDialog1.CheckFileExists = true;
			this.openFileDialog1.DereferenceLinks = true;
			this.openFileDialog1.Multiselect = false;
			this.openFileDialog1.Title = "Text file for FTP";
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
				this.txtEventProgramFile.Text = this.openFileDialog1.FileName;
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
