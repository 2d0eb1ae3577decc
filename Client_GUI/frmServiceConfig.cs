/*
 * Creates or edits one service account entry in config.xml. On load it lists the *.Svc definition
 * files in the startup folder. When ServiceName is set, it selects that entry's definition, and
 * the resulting selection change runs ReloadProperties, which fills the property list with
 * Username, Password and each attribute of the definition, taking values from the stored entry in
 * edit mode. Double-clicking a row hands the list to frmServiceConfigUpdate. Save copies the rows
 * back into the entry, saves it, refreshes the owning frmMain and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Client_GUI
{
	public class frmServiceConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSaveService;
		private System.Windows.Forms.Label lblPlugInVersion;
		private System.Windows.Forms.CheckBox chkPluginActive;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ListView lstServiceConfig;
		private System.Windows.Forms.ColumnHeader colProperty;
		private System.Windows.Forms.ColumnHeader colValue;
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.TextBox txtServiceDesc;
		private System.Windows.Forms.ComboBox cboServices;
		/// <summary>
		/// When true, ReloadProperties fills values from the stored entry and the service choice is
		/// locked; when false the value cells start empty.
		/// </summary>
		public bool EditModeOn;
		/// <summary>
		/// Key of the entry in config.xml. It must be set before the form loads, since the load
		/// handler trims it; an empty value means a new entry, which Save gives a fresh GUID.
		/// </summary>
		public string ServiceName;
		/// <summary>
		/// Real password kept outside the list, whose Password row only shows a placeholder in edit
		/// mode; Save writes this field, not the row text.
		/// </summary>
		public string password="";
		private System.Windows.Forms.LinkLabel lblPlugInWeb;
		private System.Windows.Forms.GroupBox grpServiceInfo;
		private System.Windows.Forms.Label lblServiceConfigWeb;
		private System.Windows.Forms.Label lblServiceConfigVersion;
		private System.Windows.Forms.Label lblServiceConfigDesc;
		private System.Windows.Forms.Label lblServiceConfigService;
		private System.Windows.Forms.GroupBox grpConfig;
		private System.Windows.Forms.ToolTip toolTip1;
		public frmServiceConfig()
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
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmServiceConfig));
			this.grpServiceInfo = new System.Windows.Forms.GroupBox();
			this.lblPlugInWeb = new System.Windows.Forms.LinkLabel();
			this.chkPluginActive = new System.Windows.Forms.CheckBox();
			this.lblPlugInVersion = new System.Windows.Forms.Label();
			this.lblServiceConfigWeb = new System.Windows.Forms.Label();
			this.lblServiceConfigVersion = new System.Windows.Forms.Label();
			this.txtServiceDesc = new System.Windows.Forms.TextBox();
			this.cboServices = new System.Windows.Forms.ComboBox();
			this.lblServiceConfigDesc = new System.Windows.Forms.Label();
			this.lblServiceConfigService = new System.Windows.Forms.Label();
			this.grpConfig = new System.Windows.Forms.GroupBox();
			this.lstServiceConfig = new System.Windows.Forms.ListView();
			this.colProperty = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.btnSaveService = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.grpServiceInfo.SuspendLayout();
			this.grpConfig.SuspendLayout();
			this.SuspendLayout();
			this.grpServiceInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.lblPlugInWeb,
																						 this.chkPluginActive,
																						 this.lblPlugInVersion,
																						 this.lblServiceConfigWeb,
																						 this.lblServiceConfigVersion,
																						 this.txtServiceDesc,
																						 this.cboServices,
																						 this.lblServiceConfigDesc,
																						 this.lblServiceConfigService});
			this.grpServiceInfo.Location = new System.Drawing.Point(8, 8);
			this.grpServiceInfo.Name = "grpServiceInfo";
			this.grpServiceInfo.Size = new System.Drawing.Size(312, 128);
			this.grpServiceInfo.TabIndex = 0;
			this.grpServiceInfo.TabStop = false;
			this.grpServiceInfo.Text = "Service Information";
			this.lblPlugInWeb.Location = new System.Drawing.Point(48, 96);
			this.lblPlugInWeb.Name = "lblPlugInWeb";
			this.lblPlugInWeb.Size = new System.Drawing.Size(248, 23);
			this.lblPlugInWeb.TabIndex = 12;
			this.lblPlugInWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPlugInWeb_LinkClicked);
			this.chkPluginActive.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkPluginActive.Location = new System.Drawing.Point(240, 72);
			this.chkPluginActive.Name = "chkPluginActive";
			this.chkPluginActive.Size = new System.Drawing.Size(56, 16);
			this.chkPluginActive.TabIndex = 11;
			this.chkPluginActive.Text = "Active";
			this.toolTip1.SetToolTip(this.chkPluginActive, "Only active services will be updated when automatic or manual updates occur.");
			this.lblPlugInVersion.Location = new System.Drawing.Point(56, 72);
			this.lblPlugInVersion.Name = "lblPlugInVersion";
			this.lblPlugInVersion.Size = new System.Drawing.Size(88, 16);
			this.lblPlugInVersion.TabIndex = 8;
			this.lblServiceConfigWeb.Location = new System.Drawing.Point(8, 96);
			this.lblServiceConfigWeb.Name = "lblServiceConfigWeb";
			this.lblServiceConfigWeb.Size = new System.Drawing.Size(32, 16);
			this.lblServiceConfigWeb.TabIndex = 6;
			this.lblServiceConfigWeb.Text = "Web";
			this.lblServiceConfigVersion.Location = new System.Drawing.Point(8, 72);
			this.lblServiceConfigVersion.Name = "lblServiceConfigVersion";
			this.lblServiceConfigVersion.Size = new System.Drawing.Size(48, 16);
			this.lblServiceConfigVersion.TabIndex = 4;
			this.lblServiceConfigVersion.Text = "Version";
			this.txtServiceDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtServiceDesc.Location = new System.Drawing.Point(80, 40);
			this.txtServiceDesc.Name = "txtServiceDesc";
			this.txtServiceDesc.Size = new System.Drawing.Size(216, 20);
			this.txtServiceDesc.TabIndex = 3;
			this.txtServiceDesc.Text = "";
			this.toolTip1.SetToolTip(this.txtServiceDesc, "Enter a description for this service.");
			this.cboServices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboServices.Location = new System.Drawing.Point(80, 16);
			this.cboServices.Name = "cboServices";
			this.cboServices.Size = new System.Drawing.Size(216, 21);
			this.cboServices.TabIndex = 2;
			this.toolTip1.SetToolTip(this.cboServices, "Select the service you wish to configure.");
			this.cboServices.SelectedIndexChanged += new System.EventHandler(this.cboServices_SelectedIndexChanged);
			this.lblServiceConfigDesc.Location = new System.Drawing.Point(8, 40);
			this.lblServiceConfigDesc.Name = "lblServiceConfigDesc";
			this.lblServiceConfigDesc.Size = new System.Drawing.Size(64, 16);
			this.lblServiceConfigDesc.TabIndex = 1;
			this.lblServiceConfigDesc.Text = "Description";
			this.lblServiceConfigService.Location = new System.Drawing.Point(8, 16);
			this.lblServiceConfigService.Name = "lblServiceConfigService";
			this.lblServiceConfigService.Size = new System.Drawing.Size(48, 16);
			this.lblServiceConfigService.TabIndex = 0;
			this.lblServiceConfigService.Text = "Service";
			this.grpConfig.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lstServiceConfig});
			this.grpConfig.Location = new System.Drawing.Point(8, 144);
			this.grpConfig.Name = "grpConfig";
			this.grpConfig.Size = new System.Drawing.Size(312, 200);
			this.grpConfig.TabIndex = 1;
			this.grpConfig.TabStop = false;
			this.grpConfig.Text = "Configuration";
			this.lstServiceConfig.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.colProperty,
																								this.colValue});
			this.lstServiceConfig.FullRowSelect = true;
			this.lstServiceConfig.GridLines = true;
			this.lstServiceConfig.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstServiceConfig.Location = new System.Drawing.Point(8, 16);
			this.lstServiceConfig.MultiSelect = false;
			this.lstServiceConfig.Name = "lstServiceConfig";
			this.lstServiceConfig.Size = new System.Drawing.Size(296, 176);
			this.lstServiceConfig.TabIndex = 0;
			this.lstServiceConfig.View = System.Windows.Forms.View.Details;
			this.lstServiceConfig.DoubleClick += new System.EventHandler(this.lstServiceConfig_DoubleClick);
			this.colProperty.Text = "Property";
			this.colProperty.Width = 145;
			this.colValue.Text = "Value";
			this.colValue.Width = 146;
			this.btnSaveService.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveService.Location = new System.Drawing.Point(168, 352);
			this.btnSaveService.Name = "btnSaveService";
			this.btnSaveService.TabIndex = 2;
			this.btnSaveService.Text = "Save";
			this.btnSaveService.Click += new System.EventHandler(this.btnSaveService_Click);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(248, 352);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 382);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnClose,
																		  this.btnSaveService,
																		  this.grpConfig,
																		  this.grpServiceInfo});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmServiceConfig";
			this.Text = "Service Configuration";
			this.Load += new System.EventHandler(this.frmServiceConfig_Load);
			this.grpServiceInfo.ResumeLayout(false);
			this.grpConfig.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void LoadBranding()
		{
			System.Xml.XmlDocument		xmlSkin = new System.Xml.XmlDocument();
			System.Xml.XmlNode			xmlNode;

			xmlSkin.Load(Application.StartupPath + "\\syrerioGUI.xml");
			
			// Text
			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6title");
			if(xmlNode!=null) this.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1");
			if(xmlNode!=null) this.grpServiceInfo.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1l1");
			if(xmlNode!=null) this.lblServiceConfigService.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1l2");
			if(xmlNode!=null) this.lblServiceConfigDesc.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1l3");
			if(xmlNode!=null) this.lblServiceConfigVersion.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1l4");
			if(xmlNode!=null) this.lblServiceConfigWeb.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p1l5");
			if(xmlNode!=null) this.chkPluginActive.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p2");
			if(xmlNode!=null) this.grpConfig.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p2c1");
			if(xmlNode!=null) this.lstServiceConfig.Columns[0].Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6p2c2");
			if(xmlNode!=null) this.lstServiceConfig.Columns[1].Text = xmlNode.InnerText;
			
			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6b1");
			if(xmlNode!=null) this.btnSaveService.Text = xmlNode.InnerText;

			xmlNode = xmlSkin.SelectSingleNode("/gui/text/t6b2");
			if(xmlNode!=null) this.btnClose.Text = xmlNode.InnerText;
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmServiceConfig_Load(object sender, System.EventArgs e)
		{
			string[] services;
			
			LoadBranding();
			// Fill cboServices with the service definition files found in the startup folder
			services = System.IO.Directory.GetFiles(Application.StartupPath+"\\","*.Svc");
			for(int i=0;i<services.Length;i++)
			{
				cboServices.Items.Add(System.IO.Path.GetFileName(services[i]));
			}

			if(this.ServiceName.Trim().Length>0)
			{
				syrerio.ServiceConfig		_serviceConfig = new syrerio.ServiceConfig(Application.StartupPath + "\\config.xml");
				int							i;

				_serviceConfig.Load(this.ServiceName);
				i=cboServices.Items.IndexOf(_serviceConfig.fileName);
				if(i>=0) 
				{
					// Setting SelectedIndex raises SelectedIndexChanged, so this line is what
					// loads the property list for an existing entry.
					cboServices.SelectedIndex=i;
				}
				else
				{
					// The entry names a definition file that is not among the *.Svc files found,
					// so loading stops with an exception instead of showing an unrelated
					// definition.
					throw new Exception("Could not locate " + Application.StartupPath + "\\" + _serviceConfig.fileName); 
				}
				if(this.EditModeOn)
				{
					cboServices.Enabled=false;
				}
				else
				{
					cboServices.Enabled=true;
				}

			}
		}

		/// <summary>
		/// Rebuilds the property list from scratch: row 0 is Username, row 1 is Password, then one
		/// row per definition attribute in definition order; Save relies on these first-column
		/// names. The parameter shadows the field of the same name.
		/// </summary>
		public void ReloadProperties(bool EditModeOn)
		{
			syrerio.ServiceDefinition	_serviceDef = new syrerio.ServiceDefinition(cboServices.SelectedItem.ToString());
				
			_serviceDef.Load();
			syrerio.ServiceConfig	_serviceConfig = new syrerio.ServiceConfig(Application.StartupPath + "\\config.xml");
			if(EditModeOn) _serviceConfig.Load(this.ServiceName);
				
			lstServiceConfig.Items.Clear();
				
			lblPlugInVersion.Text = _serviceDef.Version;
			lblPlugInWeb.Text = _serviceDef.Web;

			syrerio._Attribute		_attrib;

			// Add Username to the list
			ListViewItem		item = new ListViewItem();
			item.SubItems[0].Text = "Username";
			item.SubItems.Add("");
			if(EditModeOn) 
			{
				item.SubItems[1].Text = _serviceConfig.username.ToString();
			}
			lstServiceConfig.Items.Add(item);
			
			// Add Password to the list
			item = new ListViewItem();
			item.SubItems[0].Text = "Password";
			item.SubItems.Add("");
			if(EditModeOn) 
			{
				item.SubItems[1].Text = "{Encrypted}";
				password = _serviceConfig.password.ToString();
			}
			lstServiceConfig.Items.Add(item);

			if(EditModeOn) 
			{
				chkPluginActive.Checked = _serviceConfig.active;
			}
			 
			// Add remaining properties to the list
			for(int i=0; i<_serviceDef.ServiceAttributes.Count; i++)
			{
				item = new ListViewItem();
				item.SubItems[0].Text = _serviceDef.ServiceAttributes[i].Name;
				item.SubItems.Add("");
				if(EditModeOn) 
				{
					_attrib = _serviceConfig.Attributes.FindByName(_serviceDef.ServiceAttributes[i].Name);
					// A result with a null name means the stored entry has no value for this
					// attribute, so the value cell stays empty.
					if(_attrib.name!=null) 
					{
						item.SubItems[1].Text = _attrib.value.ToString();
					}
				}
				lstServiceConfig.Items.Add(item);
			}			
		}

		private void cboServices_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ReloadProperties(EditModeOn);						
		}

		private void btnSaveService_Click(object sender, System.EventArgs e)
		{
			// Both checks run before config.xml is opened, so a rejected save changes nothing.
			if(txtServiceDesc.Text.Trim().Length==0)
			{
				MessageBox.Show("You must enter a description to save this configuration.");
				return;
			}
			if(cboServices.Text.Trim().Length==0)
			{
				MessageBox.Show("You must select a service prior to saving this configuration.");
				return;
			}
			syrerio.ServiceConfig		_Svc = new syrerio.ServiceConfig(Application.StartupPath + "\\config.xml");
			if(ServiceName.Length==0)
			{
				ServiceName = System.Guid.NewGuid().ToString();
			}
			_Svc.Load(ServiceName);
			_Svc.active=this.chkPluginActive.Checked;
			_Svc.description = this.txtServiceDesc.Text;
			_Svc.fileName = this.cboServices.Text;

			syrerio._Attribute	_Attrib;
			for(int i=0; i<lstServiceConfig.Items.Count; i++)
			{
				// Rows are matched by first-column text, case-insensitively, so a definition
				// attribute named Username or Password would be treated as one of those fixed
				// rows.
				if(lstServiceConfig.Items[i].Text.ToLower()=="username") 
				{
					_Svc.username = this.lstServiceConfig.Items[i].SubItems[1].Text;
				} else if(lstServiceConfig.Items[i].Text.ToLower()=="password")
				{
					_Svc.password = this.password;
				} else 
				{
					// Fetch existing attribute (if configured) OR create a new blank one
					_Attrib = _Svc.Attributes.FindByName(lstServiceConfig.Items[i].Text);


					// An attribute already in the entry is updated in place; otherwise the
					// returned value is filled in and appended.
					if(_Attrib.name!=null)
					{
						_Attrib.value = lstServiceConfig.Items[i].SubItems[1].Text;
					}
					else
					{
						//Error or Not Match, add as new. Error for updates, not match for new svc
						_Attrib.name = this.lstServiceConfig.Items[i].SubItems[0].Text;
						_Attrib.value = this.lstServiceConfig.Items[i].SubItems[1].Text;
						_Svc.Attributes.Add(_Attrib);
					}
				}
			}
			// After saving, the owner is cast to frmMain to reload its account list, so this form
			// must be shown with a frmMain as its Owner.
			_Svc.Save();
			((frmMain)this.Owner).LoadAccounts();
			this.Close();
		}

		private void lstServiceConfig_DoubleClick(object sender, System.EventArgs e)
		{
			// Nothing happens when no row is selected. The editor opens modeless and receives the
			// list itself and the row index, along with the attribute name and definition file.
			if(lstServiceConfig.SelectedIndices.Count<1) return;
			frmServiceConfigUpdate frm = new frmServiceConfigUpdate();
			frm.sAttribute = lstServiceConfig.SelectedItems[0].Text;
			frm.sServiceDefFile = cboServices.SelectedItem.ToString();
			frm.PropertyList = lstServiceConfig;
			frm.PropertyIndex = lstServiceConfig.SelectedIndices[0];
			frm.Owner = this;
			frm.Show();
		}

		private void lblPlugInWeb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link text is passed as the argument to IExplore; the LinkClicked arguments are
			// not used.
			System.Diagnostics.Process.Start("IExplore",lblPlugInWeb.Text);
		}
	}
}
