/*
 * Shows a read-only, scrollable text report in a small window. The designer code builds a
 * multiline text box, public so the caller can fill it, and a Close button. When the form loads,
 * LoadBranding replaces the window title and the button caption with text read from syrerioGUI.xml
 * in the startup folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Client_GUI
{
	public class frmReport : System.Windows.Forms.Form
	{
		public System.Windows.Forms.TextBox	txtReport;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmReport()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmReport));
			this.txtReport = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right));
			this.txtReport.BackColor = System.Drawing.Color.White;
			this.txtReport.Location = new System.Drawing.Point(8, 8);
			this.txtReport.Multiline = true;
			this.txtReport.Name = "txtReport";
			this.txtReport.ReadOnly = true;
			this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtReport.Size = new System.Drawing.Size(272, 96);
			this.txtReport.TabIndex = 0;
			this.txtReport.Text = "";
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(296, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 110);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.txtReport});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmReport";
			this.Text = "Service Report";
			this.Load += new System.EventHandler(this.frmReport_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void LoadBranding()
		{
			System.Xml.XmlDocument		xmlSkin = new System.Xml.XmlDocument();
			System.Xml.XmlNode			xmlNode;

			// XmlDocument.Load throws if syrerioGUI.xml is missing or is not well-formed XML.
			xmlSkin.Load(Application.StartupPath + "\\syrerioGUI.xml");
			
			// Text
			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t8title");
			// Each override is optional: a missing node leaves the designer caption in place, so
			// the XML needs only the entries it wants to change.
			if(xmlNode!=null) this.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t8b1");
			if(xmlNode!=null) this.btnClose.Text = xmlNode.InnerText;
		}

		private void frmReport_Load(object sender, System.EventArgs e)
		{
			LoadBranding();
		}
	}
}
