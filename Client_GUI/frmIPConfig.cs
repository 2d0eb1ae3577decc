/*
 * Lets the user mark which of this computer's addresses belong to the local network, and stores
 * the marked ones in LanIPList in config.xml. Load merges the host's DNS addresses with the saved
 * list and checks the saved entries. Save writes back only the checked entries as one comma-joined
 * string, then has the owning main form send "reloadconfig". Each handler opens and loads the
 * config file itself, so the two share nothing but the list box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using syrerio;

namespace Client_GUI
{
	/// <summary>
	/// Completes the setup of Standard IP detection: the addresses of this computer that are
	/// marked here are saved in LanIPList, and Standard detection leaves them out.
	/// </summary>
	public class frmIPConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblIPConfigInfo;
		private System.Windows.Forms.CheckedListBox lstLanIP;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmIPConfig()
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
			this.lblIPConfigInfo = new System.Windows.Forms.Label();
			this.lstLanIP = new System.Windows.Forms.CheckedListBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblIPConfigInfo.Location = new System.Drawing.Point(8, 8);
			this.lblIPConfigInfo.Name = "lblIPConfigInfo";
			this.lblIPConfigInfo.Size = new System.Drawing.Size(264, 44);
			this.lblIPConfigInfo.TabIndex = 0;
			this.lblIPConfigInfo.Text = "Mark the addresses of this computer that belong to the local network. Standard IP detection leaves them out.";
			this.lstLanIP.CheckOnClick = true;
			this.lstLanIP.Location = new System.Drawing.Point(8, 56);
			this.lstLanIP.Name = "lstLanIP";
			this.lstLanIP.Size = new System.Drawing.Size(264, 124);
			this.lstLanIP.TabIndex = 1;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(116, 188);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(196, 188);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 220);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.btnSave,
																		  this.lstLanIP,
																		  this.lblIPConfigInfo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmIPConfig";
			this.Text = "IP Detection Configuration";
			this.Load += new System.EventHandler(this.frmIPConfig_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists the host's addresses and those already in LanIPList, and marks the latter.
		/// </summary>
		private void frmIPConfig_Load(object sender, System.EventArgs e)
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load();
			// Splitting an empty LanIPList gives one empty string. The length check below skips
			// it, and it matches no listed address, so nothing gets checked.
			ArrayList oLanIPList = new ArrayList(oConfig.LanIPList.Split(','));

			foreach (System.Net.IPAddress oAddress in NetworkServices.GetAllIPFromDNS(NetworkServices.GetHostName()))
			{
				if (!lstLanIP.Items.Contains(oAddress.ToString()))
				{
					lstLanIP.Items.Add(oAddress.ToString());
				}
			}
			// Saved entries that the host no longer reports are still listed and checked, so the
			// next Save keeps them.
			foreach (string sAddress in oLanIPList)
			{
				if (sAddress.Length > 0 && !lstLanIP.Items.Contains(sAddress))
				{
					lstLanIP.Items.Add(sAddress);
				}
			}
			for (int i = 0; i < lstLanIP.Items.Count; i++)
			{
				lstLanIP.SetItemChecked(i, oLanIPList.Contains(lstLanIP.Items[i]));
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load();
			string[] sChecked = new string[lstLanIP.CheckedItems.Count];
			lstLanIP.CheckedItems.CopyTo(sChecked, 0);
			// Checked items A and B become "A,B". With nothing checked, the stored list is empty.
			oConfig.LanIPList = String.Join(",", sChecked);
			// The file is saved before the reload message goes out, so the reload sees the new
			// list. Owner must be a frmMain for the cast that follows.
			oConfig.Save();
			((frmMain)this.Owner).SendUDPMsg("reloadconfig");
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
