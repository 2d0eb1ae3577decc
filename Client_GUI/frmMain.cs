namespace Client_GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Net;
	using syrerio;
	using udp_easy_socket;

	/// <summary>
	/// Main window. Its state is spread across its controls, the two UDP endpoints and the config
	/// files in the startup folder; most handlers reread a file instead of caching it.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tbStatus;
		private System.Windows.Forms.TabPage tbAccounts;
		private System.Windows.Forms.TabPage tbPreferences;
		private System.Windows.Forms.TabPage tbLogging;
		private System.Windows.Forms.GroupBox grpAccountList;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colActive;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.GroupBox grpSystem;
		private System.Windows.Forms.ListView lstServiceStatus;
		private System.Windows.Forms.ColumnHeader colStatusName;
		private System.Windows.Forms.ColumnHeader colStatusStatus;
		private System.Windows.Forms.ColumnHeader colStatusLastUpdate;
		private System.Windows.Forms.ColumnHeader colStatusLastIP;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView lstAccounts;
		private System.Windows.Forms.Label lblHostName;
		private System.Windows.Forms.Label lblIP;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnOnline;
		private System.Windows.Forms.Button btnOffline;
		private System.Windows.Forms.Button btnClearLog;
		private System.Windows.Forms.TextBox txtSystemLog;
		private System.Windows.Forms.RadioButton rdoDetectStandard;
		private RadioButton rdoDetectWeb;
		private TextBox txtWebDetectURL;
		private TextBox txtDetectRate;
		private Label label2;
		private TabPage tbService;
		private TextBox txtAutoRefreshDays;
		private TextBox txtOfflineIP;
		/// <summary>
		/// Its ServiceName is set during InitializeComponent only when the platform is not Unix, so
		/// on Unix the start, stop and status calls run without a service name.
		/// </summary>
		private System.ServiceProcess.ServiceController serviceController1;
		private System.Windows.Forms.Label lblServiceStatus;
		private System.Windows.Forms.Button btnStartService;
		private System.Windows.Forms.Button btnStopService;
		private System.Windows.Forms.Button btnPrefSave;
		private System.Windows.Forms.Button btnIPConfig;
		private System.Windows.Forms.ContextMenu mnuService;
		private System.Windows.Forms.MenuItem mnuReport;
		private System.Windows.Forms.MenuItem mnuOnline;
		private System.Windows.Forms.MenuItem mnuOffline;
		private System.Windows.Forms.MenuItem mnuForcedOnline;
		private System.Windows.Forms.MenuItem mnuForcedOffline;
		/// <summary>
		/// Shown only while the form is minimized to the tray; RestoreWindow hides it again.
		/// </summary>
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenu mnuNotify;
		private System.Windows.Forms.MenuItem mnuStatus;
		private System.Windows.Forms.MenuItem mnuAccounts;
		private System.Windows.Forms.MenuItem mnuPreferences;
		private System.Windows.Forms.MenuItem menuLogging;
		private System.Windows.Forms.MenuItem menuService;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuDYNDNSLABEL;
		private System.Windows.Forms.MenuItem mnuCurrentIP;
		private System.Windows.Forms.TextBox txtBgFontSize;
		private System.Windows.Forms.TextBox txtBGImage;
		private System.Windows.Forms.Button btnImageBrowse;
		private System.Windows.Forms.CheckBox chkEnableBackground;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.Button btnFontcolor;
		private System.Windows.Forms.Button btnBackgroundColor;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox txtFailedRetry;
		private System.Windows.Forms.GroupBox grpStatus;
		private System.Windows.Forms.GroupBox grpIPDetection;
		private System.Windows.Forms.GroupBox grpServiceUpdates;
		private System.Windows.Forms.GroupBox grpBackground;
		private System.Windows.Forms.GroupBox grpSystemLog;
		private System.Windows.Forms.Label lblServiceServiceStatus;
		private System.Windows.Forms.Label lblStatusIPAddress;
		private System.Windows.Forms.Label lblStatusLastAction;
		private System.Windows.Forms.Label lblStatusComputerName;
		private System.Windows.Forms.Label lblPrefOfflineIP;
		private System.Windows.Forms.Label lblPrefDetectRate;
		private System.Windows.Forms.Label lblPrefFailedRetryRate;
		private System.Windows.Forms.Label lblPrefAutoRefreshDays;
		private System.Windows.Forms.Label lblPrefBGColor;
		private System.Windows.Forms.Label lblPrefFontColor;
		private System.Windows.Forms.Label lblPrefBGImage;
		private System.Windows.Forms.Label lblPrefFontSize;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.TabPage tbEvents;
		private System.Windows.Forms.ListView lstEvents;
		private System.Windows.Forms.Button btnAddEvent;
		private System.Windows.Forms.Button btnEventEdit;
		private System.Windows.Forms.Button btnEventDelete;
		private System.Windows.Forms.ColumnHeader colEventType;
		private System.Windows.Forms.ColumnHeader colEventAction;
		private System.Windows.Forms.ColumnHeader colEventEnabled;
		private System.Windows.Forms.GroupBox grpEvents;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private udp_easy_socket.Socket_Server UDPsrv = new udp_easy_socket.Socket_Server("127.0.0.1" , 6768); 
		private udp_easy_socket.Socket_Data UDPClnt = new udp_easy_socket.Socket_Data("127.0.0.1" , 6767);
		/// <summary>
		/// Prefix put on every outgoing command. Split on '~', field 0 is the tag that
		/// server_data_arrival also checks for, fields 1 and 2 are the reply host and port, and
		/// field 3 is the command. For example, "status" goes out as
		/// "dyndnswinUDP~localhost~6768~status".
		/// </summary>
		private string sPreUDPData = "dyndnswinUDP~localhost~6768~"; 
		/// <summary>
		/// Built when the form is constructed, from config.xml and the startup folder. Load later
		/// assigns the same folder to ServicesPath, and frmMain_Closed closes it.
		/// </summary>
		public syrerioWin oDW = new syrerioWin(Application.StartupPath + "\\config.xml", Application.StartupPath + @"\");

		public frmMain()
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
			// Only the designer container is disposed here; the UDP endpoints and oDW are closed
			// in frmMain_Closed.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tbStatus = new System.Windows.Forms.TabPage();
			this.grpStatus = new System.Windows.Forms.GroupBox();
			this.lstServiceStatus = new System.Windows.Forms.ListView();
			this.colStatusStatus = new System.Windows.Forms.ColumnHeader();
			this.colStatusName = new System.Windows.Forms.ColumnHeader();
			this.colStatusLastUpdate = new System.Windows.Forms.ColumnHeader();
			this.colStatusLastIP = new System.Windows.Forms.ColumnHeader();
			this.mnuService = new System.Windows.Forms.ContextMenu();
			this.mnuReport = new System.Windows.Forms.MenuItem();
			this.mnuOnline = new System.Windows.Forms.MenuItem();
			this.mnuOffline = new System.Windows.Forms.MenuItem();
			this.mnuForcedOnline = new System.Windows.Forms.MenuItem();
			this.mnuForcedOffline = new System.Windows.Forms.MenuItem();
			this.grpSystem = new System.Windows.Forms.GroupBox();
			this.lblStatusIPAddress = new System.Windows.Forms.Label();
			this.lblStatusLastAction = new System.Windows.Forms.Label();
			this.lblStatusComputerName = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblIP = new System.Windows.Forms.Label();
			this.lblHostName = new System.Windows.Forms.Label();
			this.tbAccounts = new System.Windows.Forms.TabPage();
			this.grpAccountList = new System.Windows.Forms.GroupBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lstAccounts = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colActive = new System.Windows.Forms.ColumnHeader();
			this.tbPreferences = new System.Windows.Forms.TabPage();
			this.grpBackground = new System.Windows.Forms.GroupBox();
			this.lblPrefBGColor = new System.Windows.Forms.Label();
			this.lblPrefFontColor = new System.Windows.Forms.Label();
			this.btnBackgroundColor = new System.Windows.Forms.Button();
			this.btnFontcolor = new System.Windows.Forms.Button();
			this.btnImageBrowse = new System.Windows.Forms.Button();
			this.txtBGImage = new System.Windows.Forms.TextBox();
			this.lblPrefBGImage = new System.Windows.Forms.Label();
			this.txtBgFontSize = new System.Windows.Forms.TextBox();
			this.lblPrefFontSize = new System.Windows.Forms.Label();
			this.chkEnableBackground = new System.Windows.Forms.CheckBox();
			this.btnPrefSave = new System.Windows.Forms.Button();
			this.grpServiceUpdates = new System.Windows.Forms.GroupBox();
			this.txtFailedRetry = new System.Windows.Forms.TextBox();
			this.lblPrefFailedRetryRate = new System.Windows.Forms.Label();
			this.txtAutoRefreshDays = new System.Windows.Forms.TextBox();
			this.lblPrefAutoRefreshDays = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.grpIPDetection = new System.Windows.Forms.GroupBox();
			this.lblPrefOfflineIP = new System.Windows.Forms.Label();
			this.txtDetectRate = new System.Windows.Forms.TextBox();
			this.lblPrefDetectRate = new System.Windows.Forms.Label();
			this.btnIPConfig = new System.Windows.Forms.Button();
			this.txtWebDetectURL = new System.Windows.Forms.TextBox();
			this.rdoDetectWeb = new System.Windows.Forms.RadioButton();
			this.rdoDetectStandard = new System.Windows.Forms.RadioButton();
			this.txtOfflineIP = new System.Windows.Forms.TextBox();
			this.tbEvents = new System.Windows.Forms.TabPage();
			this.grpEvents = new System.Windows.Forms.GroupBox();
			this.btnEventDelete = new System.Windows.Forms.Button();
			this.btnEventEdit = new System.Windows.Forms.Button();
			this.btnAddEvent = new System.Windows.Forms.Button();
			this.lstEvents = new System.Windows.Forms.ListView();
			this.colEventType = new System.Windows.Forms.ColumnHeader();
			this.colEventAction = new System.Windows.Forms.ColumnHeader();
			this.colEventEnabled = new System.Windows.Forms.ColumnHeader();
			this.tbLogging = new System.Windows.Forms.TabPage();
			this.btnClearLog = new System.Windows.Forms.Button();
			this.grpSystemLog = new System.Windows.Forms.GroupBox();
			this.txtSystemLog = new System.Windows.Forms.TextBox();
			this.tbService = new System.Windows.Forms.TabPage();
			this.btnStopService = new System.Windows.Forms.Button();
			this.btnStartService = new System.Windows.Forms.Button();
			this.lblServiceStatus = new System.Windows.Forms.Label();
			this.lblServiceServiceStatus = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnAbout = new System.Windows.Forms.Button();
			this.btnOnline = new System.Windows.Forms.Button();
			this.btnOffline = new System.Windows.Forms.Button();
			this.serviceController1 = new System.ServiceProcess.ServiceController();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.mnuNotify = new System.Windows.Forms.ContextMenu();
			this.mnuDYNDNSLABEL = new System.Windows.Forms.MenuItem();
			this.mnuCurrentIP = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuStatus = new System.Windows.Forms.MenuItem();
			this.mnuAccounts = new System.Windows.Forms.MenuItem();
			this.mnuPreferences = new System.Windows.Forms.MenuItem();
			this.menuLogging = new System.Windows.Forms.MenuItem();
			this.menuService = new System.Windows.Forms.MenuItem();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tbStatus.SuspendLayout();
			this.grpStatus.SuspendLayout();
			this.grpSystem.SuspendLayout();
			this.tbAccounts.SuspendLayout();
			this.grpAccountList.SuspendLayout();
			this.tbPreferences.SuspendLayout();
			this.grpBackground.SuspendLayout();
			this.grpServiceUpdates.SuspendLayout();
			this.grpIPDetection.SuspendLayout();
			this.tbEvents.SuspendLayout();
			this.grpEvents.SuspendLayout();
			this.tbLogging.SuspendLayout();
			this.grpSystemLog.SuspendLayout();
			this.tbService.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tabControl1.Controls.Add(this.tbStatus);
			this.tabControl1.Controls.Add(this.tbAccounts);
			this.tabControl1.Controls.Add(this.tbPreferences);
			this.tabControl1.Controls.Add(this.tbEvents);
			this.tabControl1.Controls.Add(this.tbLogging);
			this.tabControl1.Controls.Add(this.tbService);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(368, 376);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tbStatus
			// 
			this.tbStatus.BackColor = System.Drawing.SystemColors.Window;
			this.tbStatus.Controls.Add(this.grpStatus);
			this.tbStatus.Controls.Add(this.grpSystem);
			this.tbStatus.Location = new System.Drawing.Point(4, 22);
			this.tbStatus.Name = "tbStatus";
			this.tbStatus.Size = new System.Drawing.Size(360, 350);
			this.tbStatus.TabIndex = 0;
			this.tbStatus.Text = "Status";
			// 
			// grpStatus
			// 
			this.grpStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpStatus.Controls.Add(this.lstServiceStatus);
			this.grpStatus.Location = new System.Drawing.Point(8, 80);
			this.grpStatus.Name = "grpStatus";
			this.grpStatus.Size = new System.Drawing.Size(344, 264);
			this.grpStatus.TabIndex = 1;
			this.grpStatus.TabStop = false;
			this.grpStatus.Text = "Status";
			// 
			// lstServiceStatus
			// 
			this.lstServiceStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstServiceStatus.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.colStatusStatus,
																								this.colStatusName,
																								this.colStatusLastUpdate,
																								this.colStatusLastIP});
			this.lstServiceStatus.ContextMenu = this.mnuService;
			this.lstServiceStatus.FullRowSelect = true;
			this.lstServiceStatus.Location = new System.Drawing.Point(8, 16);
			this.lstServiceStatus.Name = "lstServiceStatus";
			this.lstServiceStatus.Size = new System.Drawing.Size(328, 240);
			this.lstServiceStatus.TabIndex = 0;
			this.lstServiceStatus.View = System.Windows.Forms.View.Details;
			this.lstServiceStatus.DoubleClick += new System.EventHandler(this.lstServiceStatus_DoubleClick);
			// 
			// colStatusStatus
			// 
			this.colStatusStatus.Text = "Status";
			this.colStatusStatus.Width = 50;
			// 
			// colStatusName
			// 
			this.colStatusName.Text = "Name";
			this.colStatusName.Width = 96;
			// 
			// colStatusLastUpdate
			// 
			this.colStatusLastUpdate.Text = "LastUpdate";
			this.colStatusLastUpdate.Width = 91;
			// 
			// colStatusLastIP
			// 
			this.colStatusLastIP.Text = "Last IP";
			this.colStatusLastIP.Width = 87;
			// 
			// mnuService
			// 
			this.mnuService.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuReport,
																					   this.mnuOnline,
																					   this.mnuOffline,
																					   this.mnuForcedOnline,
																					   this.mnuForcedOffline});
			this.mnuService.Popup += new System.EventHandler(this.mnuService_Popup);
			// 
			// mnuReport
			// 
			this.mnuReport.Index = 0;
			this.mnuReport.Text = "Report";
			this.mnuReport.Click += new System.EventHandler(this.mnuReport_Click);
			// 
			// mnuOnline
			// 
			this.mnuOnline.Index = 1;
			this.mnuOnline.Text = "Online";
			this.mnuOnline.Click += new System.EventHandler(this.mnuOnline_Click);
			// 
			// mnuOffline
			// 
			this.mnuOffline.Index = 2;
			this.mnuOffline.Text = "Offline";
			this.mnuOffline.Click += new System.EventHandler(this.mnuOffline_Click);
			// 
			// mnuForcedOnline
			// 
			this.mnuForcedOnline.Index = 3;
			this.mnuForcedOnline.Text = "Forced Online";
			this.mnuForcedOnline.Click += new System.EventHandler(this.mnuForcedOnline_Click);
			// 
			// mnuForcedOffline
			// 
			this.mnuForcedOffline.Index = 4;
			this.mnuForcedOffline.Text = "Forced Offline";
			this.mnuForcedOffline.Click += new System.EventHandler(this.mnuForcedOffline_Click);
			// 
			// grpSystem
			// 
			this.grpSystem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSystem.Controls.Add(this.lblStatusIPAddress);
			this.grpSystem.Controls.Add(this.lblStatusLastAction);
			this.grpSystem.Controls.Add(this.lblStatusComputerName);
			this.grpSystem.Controls.Add(this.lblStatus);
			this.grpSystem.Controls.Add(this.lblIP);
			this.grpSystem.Controls.Add(this.lblHostName);
			this.grpSystem.Location = new System.Drawing.Point(8, 8);
			this.grpSystem.Name = "grpSystem";
			this.grpSystem.Size = new System.Drawing.Size(344, 56);
			this.grpSystem.TabIndex = 0;
			this.grpSystem.TabStop = false;
			this.grpSystem.Text = "System Information";
			// 
			// lblStatusIPAddress
			// 
			this.lblStatusIPAddress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblStatusIPAddress.Location = new System.Drawing.Point(264, 16);
			this.lblStatusIPAddress.Name = "lblStatusIPAddress";
			this.lblStatusIPAddress.Size = new System.Drawing.Size(64, 16);
			this.lblStatusIPAddress.TabIndex = 5;
			this.lblStatusIPAddress.Text = "IP Address";
			this.lblStatusIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblStatusLastAction
			// 
			this.lblStatusLastAction.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblStatusLastAction.Location = new System.Drawing.Point(144, 16);
			this.lblStatusLastAction.Name = "lblStatusLastAction";
			this.lblStatusLastAction.Size = new System.Drawing.Size(72, 16);
			this.lblStatusLastAction.TabIndex = 4;
			this.lblStatusLastAction.Text = "Last Action";
			this.lblStatusLastAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStatusComputerName
			// 
			this.lblStatusComputerName.Location = new System.Drawing.Point(16, 16);
			this.lblStatusComputerName.Name = "lblStatusComputerName";
			this.lblStatusComputerName.Size = new System.Drawing.Size(96, 16);
			this.lblStatusComputerName.TabIndex = 3;
			this.lblStatusComputerName.Text = "Computer Name";
			this.lblStatusComputerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblStatus.ForeColor = System.Drawing.Color.Red;
			this.lblStatus.Location = new System.Drawing.Point(136, 32);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(72, 16);
			this.lblStatus.TabIndex = 2;
			this.lblStatus.Text = "Offline";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblIP
			// 
			this.lblIP.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.lblIP.Location = new System.Drawing.Point(232, 32);
			this.lblIP.Name = "lblIP";
			this.lblIP.Size = new System.Drawing.Size(96, 16);
			this.lblIP.TabIndex = 1;
			this.lblIP.Text = "127.0.0.1";
			this.lblIP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblHostName
			// 
			this.lblHostName.Location = new System.Drawing.Point(16, 32);
			this.lblHostName.Name = "lblHostName";
			this.lblHostName.Size = new System.Drawing.Size(120, 16);
			this.lblHostName.TabIndex = 0;
			this.lblHostName.Text = "HostName";
			// 
			// tbAccounts
			// 
			this.tbAccounts.BackColor = System.Drawing.SystemColors.Window;
			this.tbAccounts.Controls.Add(this.grpAccountList);
			this.tbAccounts.Location = new System.Drawing.Point(4, 22);
			this.tbAccounts.Name = "tbAccounts";
			this.tbAccounts.Size = new System.Drawing.Size(360, 350);
			this.tbAccounts.TabIndex = 1;
			this.tbAccounts.Text = "Accounts";
			// 
			// grpAccountList
			// 
			this.grpAccountList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpAccountList.Controls.Add(this.btnDelete);
			this.grpAccountList.Controls.Add(this.btnEdit);
			this.grpAccountList.Controls.Add(this.btnAdd);
			this.grpAccountList.Controls.Add(this.lstAccounts);
			this.grpAccountList.Location = new System.Drawing.Point(8, 16);
			this.grpAccountList.Name = "grpAccountList";
			this.grpAccountList.Size = new System.Drawing.Size(344, 320);
			this.grpAccountList.TabIndex = 0;
			this.grpAccountList.TabStop = false;
			this.grpAccountList.Text = "Account List";
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location = new System.Drawing.Point(263, 96);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 7;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEdit.Location = new System.Drawing.Point(264, 64);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.TabIndex = 6;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(264, 32);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.TabIndex = 5;
			this.btnAdd.Text = "Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lstAccounts
			// 
			this.lstAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.colName,
																						  this.colActive});
			this.lstAccounts.HideSelection = false;
			this.lstAccounts.Location = new System.Drawing.Point(8, 24);
			this.lstAccounts.Name = "lstAccounts";
			this.lstAccounts.Size = new System.Drawing.Size(248, 280);
			this.lstAccounts.TabIndex = 4;
			this.lstAccounts.View = System.Windows.Forms.View.Details;
			this.lstAccounts.DoubleClick += new System.EventHandler(this.lstAccounts_DoubleClick);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 165;
			// 
			// colActive
			// 
			this.colActive.Text = "Active";
			this.colActive.Width = 71;
			// 
			// tbPreferences
			// 
			this.tbPreferences.BackColor = System.Drawing.SystemColors.Window;
			this.tbPreferences.Controls.Add(this.grpBackground);
			this.tbPreferences.Controls.Add(this.btnPrefSave);
			this.tbPreferences.Controls.Add(this.grpServiceUpdates);
			this.tbPreferences.Controls.Add(this.grpIPDetection);
			this.tbPreferences.Location = new System.Drawing.Point(4, 22);
			this.tbPreferences.Name = "tbPreferences";
			this.tbPreferences.Size = new System.Drawing.Size(360, 350);
			this.tbPreferences.TabIndex = 2;
			this.tbPreferences.Text = "Preferences";
			// 
			// grpBackground
			// 
			this.grpBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpBackground.Controls.Add(this.lblPrefBGColor);
			this.grpBackground.Controls.Add(this.lblPrefFontColor);
			this.grpBackground.Controls.Add(this.btnBackgroundColor);
			this.grpBackground.Controls.Add(this.btnFontcolor);
			this.grpBackground.Controls.Add(this.btnImageBrowse);
			this.grpBackground.Controls.Add(this.txtBGImage);
			this.grpBackground.Controls.Add(this.lblPrefBGImage);
			this.grpBackground.Controls.Add(this.txtBgFontSize);
			this.grpBackground.Controls.Add(this.lblPrefFontSize);
			this.grpBackground.Controls.Add(this.chkEnableBackground);
			this.grpBackground.Location = new System.Drawing.Point(8, 184);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(336, 128);
			this.grpBackground.TabIndex = 4;
			this.grpBackground.TabStop = false;
			this.grpBackground.Text = "Background";
			// 
			// lblPrefBGColor
			// 
			this.lblPrefBGColor.Location = new System.Drawing.Point(176, 40);
			this.lblPrefBGColor.Name = "lblPrefBGColor";
			this.lblPrefBGColor.Size = new System.Drawing.Size(104, 16);
			this.lblPrefBGColor.TabIndex = 13;
			this.lblPrefBGColor.Text = "Background Color:";
			this.toolTip1.SetToolTip(this.lblPrefBGColor, "Color of the desktop background.");
			// 
			// lblPrefFontColor
			// 
			this.lblPrefFontColor.Location = new System.Drawing.Point(8, 40);
			this.lblPrefFontColor.Name = "lblPrefFontColor";
			this.lblPrefFontColor.Size = new System.Drawing.Size(64, 16);
			this.lblPrefFontColor.TabIndex = 12;
			this.lblPrefFontColor.Text = "Font Color:";
			this.toolTip1.SetToolTip(this.lblPrefFontColor, "Color of the font used for displaying the current system IP on the background.");
			// 
			// btnBackgroundColor
			// 
			this.btnBackgroundColor.Location = new System.Drawing.Point(176, 56);
			this.btnBackgroundColor.Name = "btnBackgroundColor";
			this.btnBackgroundColor.Size = new System.Drawing.Size(112, 24);
			this.btnBackgroundColor.TabIndex = 11;
			this.btnBackgroundColor.Click += new System.EventHandler(this.btnBackgroundColor_Click);
			// 
			// btnFontcolor
			// 
			this.btnFontcolor.Location = new System.Drawing.Point(8, 56);
			this.btnFontcolor.Name = "btnFontcolor";
			this.btnFontcolor.Size = new System.Drawing.Size(112, 24);
			this.btnFontcolor.TabIndex = 10;
			this.btnFontcolor.Click += new System.EventHandler(this.btnFontcolor_Click);
			// 
			// btnImageBrowse
			// 
			this.btnImageBrowse.BackColor = System.Drawing.SystemColors.Control;
			this.btnImageBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnImageBrowse.Location = new System.Drawing.Point(296, 96);
			this.btnImageBrowse.Name = "btnImageBrowse";
			this.btnImageBrowse.Size = new System.Drawing.Size(32, 16);
			this.btnImageBrowse.TabIndex = 9;
			this.btnImageBrowse.Text = "...";
			this.toolTip1.SetToolTip(this.btnImageBrowse, "Select a background image.");
			this.btnImageBrowse.Click += new System.EventHandler(this.btnImageBrowse_Click);
			// 
			// txtBGImage
			// 
			this.txtBGImage.Location = new System.Drawing.Point(88, 96);
			this.txtBGImage.Name = "txtBGImage";
			this.txtBGImage.Size = new System.Drawing.Size(200, 20);
			this.txtBGImage.TabIndex = 6;
			this.txtBGImage.Text = "";
			this.toolTip1.SetToolTip(this.txtBGImage, "Image to use for the desktop background.");
			// 
			// lblPrefBGImage
			// 
			this.lblPrefBGImage.Location = new System.Drawing.Point(8, 88);
			this.lblPrefBGImage.Name = "lblPrefBGImage";
			this.lblPrefBGImage.Size = new System.Drawing.Size(80, 32);
			this.lblPrefBGImage.TabIndex = 5;
			this.lblPrefBGImage.Text = "Background Image";
			// 
			// txtBgFontSize
			// 
			this.txtBgFontSize.Location = new System.Drawing.Point(264, 16);
			this.txtBgFontSize.Name = "txtBgFontSize";
			this.txtBgFontSize.Size = new System.Drawing.Size(24, 20);
			this.txtBgFontSize.TabIndex = 2;
			this.txtBgFontSize.Text = "12";
			this.toolTip1.SetToolTip(this.txtBgFontSize, "Size of the font to use on the background for displaying the current system IP a" +
				"ddress.");
			// 
			// lblPrefFontSize
			// 
			this.lblPrefFontSize.Location = new System.Drawing.Point(200, 16);
			this.lblPrefFontSize.Name = "lblPrefFontSize";
			this.lblPrefFontSize.Size = new System.Drawing.Size(56, 16);
			this.lblPrefFontSize.TabIndex = 1;
			this.lblPrefFontSize.Text = "Font Size";
			// 
			// chkEnableBackground
			// 
			this.chkEnableBackground.Location = new System.Drawing.Point(8, 16);
			this.chkEnableBackground.Name = "chkEnableBackground";
			this.chkEnableBackground.Size = new System.Drawing.Size(128, 16);
			this.chkEnableBackground.TabIndex = 0;
			this.chkEnableBackground.Text = "Enable background";
			this.toolTip1.SetToolTip(this.chkEnableBackground, @"If this option is enabled it will automatically replace your desktop background with a custom one that includes your systems current IP address.");
			// 
			// btnPrefSave
			// 
			this.btnPrefSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnPrefSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPrefSave.Location = new System.Drawing.Point(272, 320);
			this.btnPrefSave.Name = "btnPrefSave";
			this.btnPrefSave.TabIndex = 3;
			this.btnPrefSave.Text = "Save";
			this.toolTip1.SetToolTip(this.btnPrefSave, "Save your changes.");
			this.btnPrefSave.Click += new System.EventHandler(this.btnPrefSave_Click);
			// 
			// grpServiceUpdates
			// 
			this.grpServiceUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpServiceUpdates.Controls.Add(this.txtFailedRetry);
			this.grpServiceUpdates.Controls.Add(this.lblPrefFailedRetryRate);
			this.grpServiceUpdates.Controls.Add(this.txtAutoRefreshDays);
			this.grpServiceUpdates.Controls.Add(this.lblPrefAutoRefreshDays);
			this.grpServiceUpdates.Controls.Add(this.label2);
			this.grpServiceUpdates.Location = new System.Drawing.Point(8, 120);
			this.grpServiceUpdates.Name = "grpServiceUpdates";
			this.grpServiceUpdates.Size = new System.Drawing.Size(336, 56);
			this.grpServiceUpdates.TabIndex = 1;
			this.grpServiceUpdates.TabStop = false;
			this.grpServiceUpdates.Text = "Service Updates";
			// 
			// txtFailedRetry
			// 
			this.txtFailedRetry.Location = new System.Drawing.Point(296, 24);
			this.txtFailedRetry.Name = "txtFailedRetry";
			this.txtFailedRetry.Size = new System.Drawing.Size(24, 20);
			this.txtFailedRetry.TabIndex = 9;
			this.txtFailedRetry.Text = "120";
			this.toolTip1.SetToolTip(this.txtFailedRetry, @"The failed retry rate is in seconds.  It indicates how frequently a failed service update should be retried.  Some service errors require that the client never automatically retry.  In those cases this value is ignored. ");
			// 
			// lblPrefFailedRetryRate
			// 
			this.lblPrefFailedRetryRate.Location = new System.Drawing.Point(192, 24);
			this.lblPrefFailedRetryRate.Name = "lblPrefFailedRetryRate";
			this.lblPrefFailedRetryRate.Size = new System.Drawing.Size(96, 16);
			this.lblPrefFailedRetryRate.TabIndex = 8;
			this.lblPrefFailedRetryRate.Text = "Failed Retry Rate";
			// 
			// txtAutoRefreshDays
			// 
			this.txtAutoRefreshDays.Location = new System.Drawing.Point(112, 24);
			this.txtAutoRefreshDays.Name = "txtAutoRefreshDays";
			this.txtAutoRefreshDays.Size = new System.Drawing.Size(24, 20);
			this.txtAutoRefreshDays.TabIndex = 7;
			this.txtAutoRefreshDays.Text = "28";
			this.toolTip1.SetToolTip(this.txtAutoRefreshDays, @"Indicates the number of days to wait before automatically refreshing your IP address for the service.   The auto refresh is useful for systems that have semi-static IP address.   Most services will automatically delete any accounts that have not been updated in 30 days.  This prevents an account from being deleted do to a semi-static IP that has not changed in the past 30 days.");
			// 
			// lblPrefAutoRefreshDays
			// 
			this.lblPrefAutoRefreshDays.Location = new System.Drawing.Point(8, 24);
			this.lblPrefAutoRefreshDays.Name = "lblPrefAutoRefreshDays";
			this.lblPrefAutoRefreshDays.Size = new System.Drawing.Size(104, 16);
			this.lblPrefAutoRefreshDays.TabIndex = 1;
			this.lblPrefAutoRefreshDays.Text = "Auto Refresh Days";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Failed Retry Rate";
			this.label2.Visible = false;
			// 
			// grpIPDetection
			// 
			this.grpIPDetection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpIPDetection.Controls.Add(this.lblPrefOfflineIP);
			this.grpIPDetection.Controls.Add(this.txtDetectRate);
			this.grpIPDetection.Controls.Add(this.lblPrefDetectRate);
			this.grpIPDetection.Controls.Add(this.btnIPConfig);
			this.grpIPDetection.Controls.Add(this.txtWebDetectURL);
			this.grpIPDetection.Controls.Add(this.rdoDetectWeb);
			this.grpIPDetection.Controls.Add(this.rdoDetectStandard);
			this.grpIPDetection.Controls.Add(this.txtOfflineIP);
			this.grpIPDetection.Location = new System.Drawing.Point(8, 8);
			this.grpIPDetection.Name = "grpIPDetection";
			this.grpIPDetection.Size = new System.Drawing.Size(336, 104);
			this.grpIPDetection.TabIndex = 0;
			this.grpIPDetection.TabStop = false;
			this.grpIPDetection.Text = "IP Detection";
			// 
			// lblPrefOfflineIP
			// 
			this.lblPrefOfflineIP.Location = new System.Drawing.Point(136, 72);
			this.lblPrefOfflineIP.Name = "lblPrefOfflineIP";
			this.lblPrefOfflineIP.Size = new System.Drawing.Size(56, 16);
			this.lblPrefOfflineIP.TabIndex = 10;
			this.lblPrefOfflineIP.Text = "Offline IP";
			// 
			// txtDetectRate
			// 
			this.txtDetectRate.Location = new System.Drawing.Point(80, 72);
			this.txtDetectRate.Name = "txtDetectRate";
			this.txtDetectRate.Size = new System.Drawing.Size(24, 20);
			this.txtDetectRate.TabIndex = 5;
			this.txtDetectRate.Text = "60";
			this.toolTip1.SetToolTip(this.txtDetectRate, "The detect rate is in seconds.  It determines the frequency for detecting IP addr" +
				"ess changes.");
			// 
			// lblPrefDetectRate
			// 
			this.lblPrefDetectRate.Location = new System.Drawing.Point(8, 72);
			this.lblPrefDetectRate.Name = "lblPrefDetectRate";
			this.lblPrefDetectRate.Size = new System.Drawing.Size(64, 16);
			this.lblPrefDetectRate.TabIndex = 4;
			this.lblPrefDetectRate.Text = "Detect Rate";
			// 
			// btnIPConfig
			// 
			this.btnIPConfig.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnIPConfig.Location = new System.Drawing.Point(96, 16);
			this.btnIPConfig.Name = "btnIPConfig";
			this.btnIPConfig.TabIndex = 3;
			this.btnIPConfig.Text = "Configure";
			this.btnIPConfig.Click += new System.EventHandler(this.btnIPConfig_Click);
			// 
			// txtWebDetectURL
			// 
			this.txtWebDetectURL.Location = new System.Drawing.Point(96, 40);
			this.txtWebDetectURL.Name = "txtWebDetectURL";
			this.txtWebDetectURL.Size = new System.Drawing.Size(224, 20);
			this.txtWebDetectURL.TabIndex = 2;
			this.txtWebDetectURL.Text = "http://someplace.com";
			this.toolTip1.SetToolTip(this.txtWebDetectURL, "URL to the web based IP detection script.");
			// 
			// rdoDetectWeb
			// 
			this.rdoDetectWeb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoDetectWeb.Location = new System.Drawing.Point(8, 40);
			this.rdoDetectWeb.Name = "rdoDetectWeb";
			this.rdoDetectWeb.Size = new System.Drawing.Size(64, 24);
			this.rdoDetectWeb.TabIndex = 1;
			this.rdoDetectWeb.Text = "Web";
			this.toolTip1.SetToolTip(this.rdoDetectWeb, "Web based IP Detection.  Use this if your computer is behind a router.");
			// 
			// rdoDetectStandard
			// 
			this.rdoDetectStandard.Checked = true;
			this.rdoDetectStandard.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rdoDetectStandard.Location = new System.Drawing.Point(8, 16);
			this.rdoDetectStandard.Name = "rdoDetectStandard";
			this.rdoDetectStandard.Size = new System.Drawing.Size(72, 24);
			this.rdoDetectStandard.TabIndex = 0;
			this.rdoDetectStandard.TabStop = true;
			this.rdoDetectStandard.Text = "Standard";
			this.toolTip1.SetToolTip(this.rdoDetectStandard, "Standard IP Detection.  Click on the \"configure\" button to complete the setup fo" +
				"r this option.");
			// 
			// txtOfflineIP
			// 
			this.txtOfflineIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOfflineIP.Location = new System.Drawing.Point(192, 72);
			this.txtOfflineIP.Name = "txtOfflineIP";
			this.txtOfflineIP.Size = new System.Drawing.Size(128, 20);
			this.txtOfflineIP.TabIndex = 9;
			this.txtOfflineIP.Text = "127.0.0.1";
			this.toolTip1.SetToolTip(this.txtOfflineIP, "Indicates the IP address to send when you click on the \"offline\" button.");
			// 
			// tbEvents
			// 
			this.tbEvents.BackColor = System.Drawing.SystemColors.Window;
			this.tbEvents.Controls.Add(this.grpEvents);
			this.tbEvents.Location = new System.Drawing.Point(4, 22);
			this.tbEvents.Name = "tbEvents";
			this.tbEvents.Size = new System.Drawing.Size(360, 350);
			this.tbEvents.TabIndex = 5;
			this.tbEvents.Text = "Events";
			// 
			// grpEvents
			// 
			this.grpEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpEvents.BackColor = System.Drawing.SystemColors.Window;
			this.grpEvents.Controls.Add(this.label1);
			this.grpEvents.Controls.Add(this.btnEventDelete);
			this.grpEvents.Controls.Add(this.btnEventEdit);
			this.grpEvents.Controls.Add(this.btnAddEvent);
			this.grpEvents.Controls.Add(this.lstEvents);
			this.grpEvents.Location = new System.Drawing.Point(8, 8);
			this.grpEvents.Name = "grpEvents";
			this.grpEvents.Size = new System.Drawing.Size(344, 336);
			this.grpEvents.TabIndex = 0;
			this.grpEvents.TabStop = false;
			this.grpEvents.Text = "Events";
			// 
			// btnEventDelete
			// 
			this.btnEventDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnEventDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventDelete.Location = new System.Drawing.Point(256, 288);
			this.btnEventDelete.Name = "btnEventDelete";
			this.btnEventDelete.TabIndex = 6;
			this.btnEventDelete.Text = "Delete";
			this.toolTip1.SetToolTip(this.btnEventDelete, "Delete the selected system event.");
			this.btnEventDelete.Click += new System.EventHandler(this.btnEventDelete_Click);
			// 
			// btnEventEdit
			// 
			this.btnEventEdit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnEventEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEventEdit.Location = new System.Drawing.Point(136, 288);
			this.btnEventEdit.Name = "btnEventEdit";
			this.btnEventEdit.TabIndex = 5;
			this.btnEventEdit.Text = "Edit";
			this.toolTip1.SetToolTip(this.btnEventEdit, "Edit the selected system event.");
			this.btnEventEdit.Click += new System.EventHandler(this.btnEventEdit_Click);
			// 
			// btnAddEvent
			// 
			this.btnAddEvent.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnAddEvent.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAddEvent.Location = new System.Drawing.Point(16, 288);
			this.btnAddEvent.Name = "btnAddEvent";
			this.btnAddEvent.TabIndex = 4;
			this.btnAddEvent.Text = "Add";
			this.toolTip1.SetToolTip(this.btnAddEvent, "Add a system event.");
			this.btnAddEvent.Click += new System.EventHandler(this.btnAddEvent_Click);
			// 
			// lstEvents
			// 
			this.lstEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.colEventType,
																						this.colEventAction,
																						this.colEventEnabled});
			this.lstEvents.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstEvents.Location = new System.Drawing.Point(16, 80);
			this.lstEvents.Name = "lstEvents";
			this.lstEvents.Size = new System.Drawing.Size(312, 192);
			this.lstEvents.TabIndex = 0;
			this.lstEvents.View = System.Windows.Forms.View.Details;
			this.lstEvents.DoubleClick += new System.EventHandler(this.lstEvents_DoubleClick);
			// 
			// colEventType
			// 
			this.colEventType.Text = "Type";
			// 
			// colEventAction
			// 
			this.colEventAction.Text = "Action";
			// 
			// colEventEnabled
			// 
			this.colEventEnabled.Text = "Enabled";
			this.colEventEnabled.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbLogging
			// 
			this.tbLogging.BackColor = System.Drawing.SystemColors.Window;
			this.tbLogging.Controls.Add(this.btnClearLog);
			this.tbLogging.Controls.Add(this.grpSystemLog);
			this.tbLogging.Location = new System.Drawing.Point(4, 22);
			this.tbLogging.Name = "tbLogging";
			this.tbLogging.Size = new System.Drawing.Size(360, 350);
			this.tbLogging.TabIndex = 3;
			this.tbLogging.Text = "Logging";
			// 
			// btnClearLog
			// 
			this.btnClearLog.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClearLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClearLog.Location = new System.Drawing.Point(264, 312);
			this.btnClearLog.Name = "btnClearLog";
			this.btnClearLog.TabIndex = 1;
			this.btnClearLog.Text = "Clear Log";
			this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
			// 
			// grpSystemLog
			// 
			this.grpSystemLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSystemLog.Controls.Add(this.txtSystemLog);
			this.grpSystemLog.Location = new System.Drawing.Point(16, 16);
			this.grpSystemLog.Name = "grpSystemLog";
			this.grpSystemLog.Size = new System.Drawing.Size(328, 288);
			this.grpSystemLog.TabIndex = 0;
			this.grpSystemLog.TabStop = false;
			this.grpSystemLog.Text = "System Log";
			// 
			// txtSystemLog
			// 
			this.txtSystemLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSystemLog.BackColor = System.Drawing.Color.White;
			this.txtSystemLog.Location = new System.Drawing.Point(8, 24);
			this.txtSystemLog.Multiline = true;
			this.txtSystemLog.Name = "txtSystemLog";
			this.txtSystemLog.ReadOnly = true;
			this.txtSystemLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtSystemLog.Size = new System.Drawing.Size(312, 256);
			this.txtSystemLog.TabIndex = 0;
			this.txtSystemLog.Text = "";
			this.txtSystemLog.WordWrap = false;
			// 
			// tbService
			// 
			this.tbService.BackColor = System.Drawing.SystemColors.Window;
			this.tbService.Controls.Add(this.btnStopService);
			this.tbService.Controls.Add(this.btnStartService);
			this.tbService.Controls.Add(this.lblServiceStatus);
			this.tbService.Controls.Add(this.lblServiceServiceStatus);
			this.tbService.Location = new System.Drawing.Point(4, 22);
			this.tbService.Name = "tbService";
			this.tbService.Size = new System.Drawing.Size(360, 350);
			this.tbService.TabIndex = 4;
			this.tbService.Text = "Service";
			// 
			// btnStopService
			// 
			this.btnStopService.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnStopService.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStopService.Location = new System.Drawing.Point(264, 48);
			this.btnStopService.Name = "btnStopService";
			this.btnStopService.TabIndex = 3;
			this.btnStopService.Text = "Stop";
			this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
			// 
			// btnStartService
			// 
			this.btnStartService.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnStartService.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnStartService.Location = new System.Drawing.Point(264, 16);
			this.btnStartService.Name = "btnStartService";
			this.btnStartService.TabIndex = 2;
			this.btnStartService.Text = "Start";
			this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
			// 
			// lblServiceStatus
			// 
			this.lblServiceStatus.Location = new System.Drawing.Point(24, 32);
			this.lblServiceStatus.Name = "lblServiceStatus";
			this.lblServiceStatus.Size = new System.Drawing.Size(224, 72);
			this.lblServiceStatus.TabIndex = 1;
			this.lblServiceStatus.Text = "Unknown";
			// 
			// lblServiceServiceStatus
			// 
			this.lblServiceServiceStatus.Location = new System.Drawing.Point(16, 16);
			this.lblServiceServiceStatus.Name = "lblServiceServiceStatus";
			this.lblServiceServiceStatus.Size = new System.Drawing.Size(80, 16);
			this.lblServiceServiceStatus.TabIndex = 0;
			this.lblServiceServiceStatus.Text = "Service Status:";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(296, 392);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.toolTip1.SetToolTip(this.btnClose, "Closes the application.");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAbout.Location = new System.Drawing.Point(208, 392);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.TabIndex = 2;
			this.btnAbout.Text = "About";
			this.toolTip1.SetToolTip(this.btnAbout, "Displays the \"About\" information for this application.");
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// btnOnline
			// 
			this.btnOnline.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOnline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOnline.Location = new System.Drawing.Point(16, 392);
			this.btnOnline.Name = "btnOnline";
			this.btnOnline.TabIndex = 3;
			this.btnOnline.Text = "Online";
			this.toolTip1.SetToolTip(this.btnOnline, "Update all services with the current IP address.");
			this.btnOnline.Click += new System.EventHandler(this.btnOnline_Click);
			// 
			// btnOffline
			// 
			this.btnOffline.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnOffline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOffline.Location = new System.Drawing.Point(104, 392);
			this.btnOffline.Name = "btnOffline";
			this.btnOffline.TabIndex = 4;
			this.btnOffline.Text = "Offline";
			this.toolTip1.SetToolTip(this.btnOffline, "Update all services with the configured offline IP address.");
			this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
			// 
			// serviceController1
			// 
			if (System.Environment.OSVersion.Platform != System.PlatformID.Unix)
				this.serviceController1.ServiceName = "syrerioWin";
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenu = this.mnuNotify;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "Dynamic DNS Client";
			this.notifyIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDown);
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			// 
			// mnuNotify
			// 
			this.mnuNotify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuDYNDNSLABEL,
																					  this.mnuCurrentIP,
																					  this.menuItem1,
																					  this.mnuStatus,
																					  this.mnuAccounts,
																					  this.mnuPreferences,
																					  this.menuLogging,
																					  this.menuService});
			// 
			// mnuDYNDNSLABEL
			// 
			this.mnuDYNDNSLABEL.Index = 0;
			this.mnuDYNDNSLABEL.Text = "Dynamic DNS Client";
			// 
			// mnuCurrentIP
			// 
			this.mnuCurrentIP.Index = 1;
			this.mnuCurrentIP.Text = "IP Address";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// mnuStatus
			// 
			this.mnuStatus.Index = 3;
			this.mnuStatus.Text = "Status";
			this.mnuStatus.Click += new System.EventHandler(this.mnuStatus_Click);
			// 
			// mnuAccounts
			// 
			this.mnuAccounts.Index = 4;
			this.mnuAccounts.Text = "Accounts";
			this.mnuAccounts.Click += new System.EventHandler(this.mnuAccounts_Click);
			// 
			// mnuPreferences
			// 
			this.mnuPreferences.Index = 5;
			this.mnuPreferences.Text = "Preferences";
			this.mnuPreferences.Click += new System.EventHandler(this.mnuPreferences_Click);
			// 
			// menuLogging
			// 
			this.menuLogging.Index = 6;
			this.menuLogging.Text = "Logging";
			this.menuLogging.Click += new System.EventHandler(this.menuLogging_Click);
			// 
			// menuService
			// 
			this.menuService.Index = 7;
			this.menuService.Text = "Service";
			this.menuService.Click += new System.EventHandler(this.menuService_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 56);
			this.label1.TabIndex = 7;
			this.label1.Text = "With events you can create custom actions such as send an email, FTP a file or ru" +
				"n a program when specific events occur.   You can specify actions for the change" +
				" IP, successful update and failed update events.";
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(384, 422);
			this.Controls.Add(this.btnOffline);
			this.Controls.Add(this.btnOnline);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmMain";
			this.Text = "Dynamic DNS Client For Windows .NET";
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Closed += new System.EventHandler(this.frmMain_Closed);
			this.tabControl1.ResumeLayout(false);
			this.tbStatus.ResumeLayout(false);
			this.grpStatus.ResumeLayout(false);
			this.grpSystem.ResumeLayout(false);
			this.tbAccounts.ResumeLayout(false);
			this.grpAccountList.ResumeLayout(false);
			this.tbPreferences.ResumeLayout(false);
			this.grpBackground.ResumeLayout(false);
			this.grpServiceUpdates.ResumeLayout(false);
			this.grpIPDetection.ResumeLayout(false);
			this.tbEvents.ResumeLayout(false);
			this.grpEvents.ResumeLayout(false);
			this.tbLogging.ResumeLayout(false);
			this.grpSystemLog.ResumeLayout(false);
			this.tbService.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
		
			// Trial gate. This runs before any window exists; frmMain is created only after a
			// positive day count.
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");

			oConfig.Load();
			// A blank email or code means the user has not registered yet, so the registration
			// form is shown first and the config is reloaded to pick up what it saved.
			if (oConfig.TrialEmail.Trim().Length == 0 || oConfig.TrialCode.Trim().Length == 0)
			{
				frmTrialReg oReg = new frmTrialReg();
				oReg.ShowDialog();
				oConfig.Load();
			}

			// Starting at -1 forces at least one validation pass. The loop exits only when
			// DaysLeft is above zero, so a result of 0 validates again without showing any dialog.
			int iDays = -1;
			while (iDays <= 0) 
			{
				draravo.com.norberia.www.ValidationResult vr = new draravo.com.norberia.www.ValidationResult();
				vr = syrerio.Utils.TrialRegDays(oConfig.TrialEmail, oConfig.TrialCode);
				iDays = vr.DaysLeft;
				// A negative count shows the message from the validator, reopens registration,
				// reloads the config and validates again within the same pass.
				if (iDays < 0)
				{
					MessageBox.Show(vr.Message, "Dynamic DNS Client .NET Edition Trial");
					frmTrialReg oReg = new frmTrialReg();
					oReg.ShowDialog();
					oConfig.Load();
					vr = syrerio.Utils.TrialRegDays(oConfig.TrialEmail, oConfig.TrialCode);
					iDays = vr.DaysLeft;
				}
			}

			frmSplash oSplash = new frmSplash();
			// With DaysLeft 12 this reads "You have 12 day(s) left in your trial."; the splash is
			// modal, so the main form starts only after it closes.
			oSplash.lblDaysLeft.Text = "You have " + iDays.ToString() + " day(s) left in your trial.";
			oSplash.ShowDialog();
			Application.Run(new frmMain());
		}

		/// <summary>
		/// Replaces visible texts with entries from syrerioGUI.xml, and a missing node keeps the
		/// designer text. Keys follow the pattern tN for a tab, pN for a group, lN for a label, bN
		/// for a button, cN for a column and mN for a context-menu item. Tabs and columns are
		/// addressed by index, so reordering them in the designer changes which text each one
		/// receives.
		/// </summary>
		private void LoadBranding() 
		{
			// XmlDocument.Load throws on a missing or malformed syrerioGUI.xml, and nothing here
			// catches it, so the exception reaches frmMain_Load.
			System.Xml.XmlDocument objDoc = new System.Xml.XmlDocument();
			objDoc.Load(Application.StartupPath +"\\syrerioGUI.xml");
			
			System.Xml.XmlNode oNode = objDoc.SelectSingleNode("/gui/text/title");

			if (oNode != null)
			{
				this.Text = oNode.InnerText;
			}
			
			oNode = objDoc.SelectSingleNode("/gui/text/b1");
			if (oNode != null)
			{
				btnOnline.Text = oNode.InnerText;
			}
			
			oNode = objDoc.SelectSingleNode("/gui/text/b2");
			if (oNode != null)
			{
				btnOffline.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/b3");
			if (oNode != null)
			{
				btnAbout.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/b4");
			if (oNode != null)
			{
				btnClose.Text = oNode.InnerText;
			}
		
			// TabPages[n] is read after Load has removed the Service tab, so each index refers to
			// the tab order at that moment.
			oNode = objDoc.SelectSingleNode("/gui/text/t1");
			if (oNode != null)
			{
				tabControl1.TabPages[0].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p1");
			if (oNode != null)
			{
				grpSystem.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p1l1");
			if (oNode != null)
			{
				lblStatusComputerName.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p1l2");
			if (oNode != null)
			{
				lblStatusLastAction.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p1l3");
			if (oNode != null)
			{
				lblStatusIPAddress.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2");
			if (oNode != null)
			{
				grpStatus.Text = oNode.InnerText;
			}

			// Column indices follow the AddRange order in InitializeComponent: Status, Name,
			// LastUpdate, Last IP.
			oNode = objDoc.SelectSingleNode("/gui/text/t1p2c1");
			if (oNode != null)
			{
				lstServiceStatus.Columns[0].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2c2");
			if (oNode != null)
			{
				lstServiceStatus.Columns[1].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2c3");
			if (oNode != null)
			{
				lstServiceStatus.Columns[2].Text = oNode.InnerText;
			}
				
			oNode = objDoc.SelectSingleNode("/gui/text/t1p2c4");
			if (oNode != null)
			{
				lstServiceStatus.Columns[3].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2m1");
			if (oNode != null)
			{
				mnuReport.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2m2");
			if (oNode != null)
			{
				mnuOnline.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2m3");
			if (oNode != null)
			{
				mnuOffline.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2m4");
			if (oNode != null)
			{
				mnuForcedOnline.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t1p2m5");
			if (oNode != null)
			{
				mnuForcedOffline.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2");
			if (oNode != null)
			{
				tabControl1.TabPages[1].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2p1");
			if (oNode != null)
			{
				grpAccountList.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2b1");
			if (oNode != null)
			{
				btnAdd.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2b2");
			if (oNode != null)
			{
				btnEdit.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2b3");
			if (oNode != null)
			{
				btnDelete.Text = oNode.InnerText;
			}

			// Column 0 is the account description and column 1 is the active flag, as filled in by
			// LoadAccounts.
			oNode = objDoc.SelectSingleNode("/gui/text/t2p1c1");
			if (oNode != null)
			{
				lstAccounts.Columns[0].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t2p1c2");
			if (oNode != null)
			{
				lstAccounts.Columns[1].Text = oNode.InnerText;			
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3");
			if (oNode != null)
			{
				tabControl1.TabPages[2].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3b1");
			if (oNode != null)
			{
				btnPrefSave.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1");
			if (oNode != null)
			{
				grpIPDetection.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1l1");
			if (oNode != null)
			{
				rdoDetectStandard.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1l2");
			if (oNode != null)
			{
				rdoDetectWeb.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1l3");
			if (oNode != null)
			{
				lblPrefDetectRate.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1l4");
			if (oNode != null)
			{
				lblPrefOfflineIP.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p1b1");
			if (oNode != null)
			{
				btnIPConfig.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p2");
			if (oNode != null)
			{
				grpServiceUpdates.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p2l1");
			if (oNode != null)
			{
				lblPrefAutoRefreshDays.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p2l2");
			if (oNode != null)
			{
				lblPrefFailedRetryRate.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3");
			if (oNode != null)
			{
				grpBackground.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3l1");
			if (oNode != null)
			{
				chkEnableBackground.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3l2");
			if (oNode != null)
			{
				lblPrefFontSize.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3l3");
			if (oNode != null)
			{
				lblPrefFontColor.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3l4");
			if (oNode != null)
			{
				lblPrefBGColor.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t3p3l5");
			if (oNode != null)
			{
				lblPrefBGImage.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t4");
			if (oNode != null)
			{
				tabControl1.TabPages[3].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t4b1");
			if (oNode != null)
			{
				btnClearLog.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t4p1");
			if (oNode != null)
			{
				grpSystemLog.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t5");
			if (oNode != null)
			{
				tabControl1.TabPages[4].Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t5l1");
			if (oNode != null)
			{
				lblServiceServiceStatus.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t5b1");
			if (oNode != null)
			{
				btnStartService.Text = oNode.InnerText;
			}

			oNode = objDoc.SelectSingleNode("/gui/text/t5b2");
			if (oNode != null)
			{
				btnStopService.Text = oNode.InnerText;
			}
		}


		/// <summary>
		/// Refreshes the selected tab from disk or from the other process, so the user sees current
		/// data each time a tab is opened. The indices follow the tab order at runtime; after Load
		/// removes the Service tab, index 3 is Events and index 4 is Logging.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabControl oControl = (TabControl)sender;
			
			int index = oControl.SelectedIndex;
			switch(index)
			{
				case 0:
					LoadActiveServicesStatus();
					break;
				case 1:
					LoadAccounts();
					break;
				case 2:
					LoadPreferences();
					break;
				case 3:
					LoadEvents();
					break;
				case 4:
					LoadLog();
					break;
				case 5:
					GetServiceStatus();
					break;
				default:
					break;
			}
			return;
		}
		/// <summary>
		/// Replaces the whole text box with the current log. A read error goes to the console and
		/// leaves the previous text in place.
		/// </summary>
		public void LoadLog()
		{
			try
			{
				txtSystemLog.Text = Utils.ReadLog();
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("Error reading log: " + ex.ToString() );
			}
		}

		private void GetServiceStatus()
		{
			try 
			{
				// ServiceController caches the status it last read, so Refresh is needed before
				// Status reports the current state. An exception, such as no service by that name,
				// shows its message in the label.
				serviceController1.Refresh();
				lblServiceStatus.Text = serviceController1.Status.ToString();
			}
			catch (Exception ex)
			{
				lblServiceStatus.Text = ex.Message;
			}
		}
		
		/// <summary>
		/// Copies config.xml into the Preferences controls. Any value that is not the STANDARD
		/// detect method selects the Web option.
		/// </summary>
		private void LoadPreferences()
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load();
			if (oConfig.IPDetectMethod == AppConfig.IPDetectMethodTypes.STANDARD)
			{
				rdoDetectStandard.Checked = true;
			}
			else
			{
				rdoDetectWeb.Checked = true;
			}
			txtWebDetectURL.Text = oConfig.WebDetectURL;
			txtDetectRate.Text = oConfig.IPDetectRate.ToString();
			txtFailedRetry.Text = oConfig.FailedRetryRate.ToString();
			txtAutoRefreshDays.Text = oConfig.autoDNSRefreshDays.ToString();
			txtOfflineIP.Text = oConfig.OfflineIP;
			
			chkEnableBackground.Checked = oConfig.EnableBackground;
			txtBgFontSize.Text = oConfig.FontSize.ToString();
			txtBGImage.Text = oConfig.BackgroundImage;
			// Colors are stored as decimal ARGB integers. Opaque white, for example, is stored as
			// "-1", and FromArgb(-1) rebuilds it; btnPrefSave writes them back with ToArgb.
			btnBackgroundColor.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(oConfig.BackgroundColor));
			btnFontcolor.BackColor = System.Drawing.Color.FromArgb(Int32.Parse(oConfig.FontColor));
		}

		private void btnPrefSave_Click(object sender, System.EventArgs e)
		{
			AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
			// Loading first keeps any config fields this form does not edit, so Save writes them
			// back unchanged.
			oConfig.Load();
			// Non-numeric entries are replaced before parsing: auto-refresh days become 0, detect
			// rate 300, font size 12 and failed retry 120. The form shows the replacement value.
			if (syrerioWin.IsNumeric(txtAutoRefreshDays.Text) == false)
			{
				txtAutoRefreshDays.Text = "0";
			}
			oConfig.autoDNSRefreshDays = Int32.Parse(txtAutoRefreshDays.Text);
			if (rdoDetectStandard.Checked == true)
			{
				oConfig.IPDetectMethod = AppConfig.IPDetectMethodTypes.STANDARD;
			}
			else
			{
				oConfig.IPDetectMethod = AppConfig.IPDetectMethodTypes.WEB;
			}

			if (syrerioWin.IsNumeric(txtDetectRate.Text) == false)
			{
				txtDetectRate.Text = "300";
			}
			oConfig.IPDetectRate = Int32.Parse(txtDetectRate.Text);
			oConfig.OfflineIP = txtOfflineIP.Text;
			oConfig.WebDetectURL = txtWebDetectURL.Text;
			oConfig.EnableBackground = chkEnableBackground.Checked;
			if (syrerioWin.IsNumeric(txtBgFontSize.Text) == false)
			{
				txtBgFontSize.Text = "12";
			}
			oConfig.FontSize = Int32.Parse(txtBgFontSize.Text);
			oConfig.FontColor = btnFontcolor.BackColor.ToArgb().ToString();
			oConfig.BackgroundColor = btnBackgroundColor.BackColor.ToArgb().ToString();
			oConfig.BackgroundImage = txtBGImage.Text;

			if (syrerioWin.IsNumeric(txtFailedRetry.Text) == false)
			{
				txtFailedRetry.Text = "120";
			}
			oConfig.FailedRetryRate = Int32.Parse(txtFailedRetry.Text);

			// The other process is told to reread config.xml only after the file is saved; if the
			// order were reversed it could read the old values.
			oConfig.Save();
			SendUDPMsg("reloadconfig");
		}
		/// <summary>
		/// Reads the service entries straight from config.xml. Each row shows the description and
		/// the active flag, and Tag holds the service name, which Edit and Delete use as the key.
		/// </summary>
		public void LoadAccounts()
		{
			lstAccounts.Items.Clear();
			System.Xml.XmlDocument objDoc = new System.Xml.XmlDocument();
			objDoc.Load(Application.StartupPath +"\\config.xml");
			System.Xml.XmlNodeList nodeList = objDoc.SelectNodes("/config/services/service");
			for (int i = 0; i < nodeList.Count; i++)
			{
				// SelectSingleNode returns null when a service lacks this child, and InnerText on
				// that null throws, so every service entry needs description, active and name
				// elements.
				System.Xml.XmlNode node = nodeList[i].SelectSingleNode("description");
				ListViewItem item = new ListViewItem();
				item.SubItems[0].Text = node.InnerText;
				node = nodeList[i].SelectSingleNode("active");
				item.SubItems.Add(node.InnerText);

				node = nodeList[i].SelectSingleNode("name");
				item.Tag = node.InnerText;
				lstAccounts.Items.Add(item);
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();			
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// An empty ServiceName opens the editor in add mode. The dialog is modeless, so the
			// list is not refreshed here.
			frmServiceConfig frmAdd = new frmServiceConfig();
			frmAdd.ServiceName = "";
			frmAdd.Owner = this;
			frmAdd.Show();
		}

		private void lstAccounts_DoubleClick(object sender, System.EventArgs e)
		{
			EditAccount();
		}
		/// <summary>
		/// Opens the editor for the first selected account, keyed by the name in Tag. btnEdit
		/// checks the selection before calling this; the double-click path does not.
		/// </summary>
		private void EditAccount()
		{
			frmServiceConfig frmEdit = new frmServiceConfig();
			frmEdit.EditModeOn = true;
			frmEdit.txtServiceDesc.Text = lstAccounts.SelectedItems[0].SubItems[0].Text;
			frmEdit.ServiceName = lstAccounts.SelectedItems[0].Tag.ToString();
			frmEdit.Show();
			frmEdit.ReloadProperties(true);
			frmEdit.Owner = this;
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// Mono raises Load again when the tray code recreates the window; it has run already.
			if (!tabControl1.TabPages.Contains(tbService)) return;
			//udp
			this.add_UDPServerEvents();
			oDW.ServicesPath = Application.StartupPath + @"\";
			
			//Services
			tabControl1.TabPages.RemoveAt(5);
			mnuNotify.MenuItems.RemoveAt(7);
			System.OperatingSystem osInfo = System.Environment.OSVersion;
			Version version= osInfo.Version;
			Console.WriteLine(osInfo.Platform.ToString());
			Console.WriteLine("Ver: " + version.Major.ToString() + "." +
				version.Minor.ToString() + "." + version.Revision.ToString());
			//Windows 2000
			if (osInfo.Platform == PlatformID.Win32NT && 
				version.Major == 5 && version.Minor == 0 )
			{
				tbStatus.BackColor = this.BackColor;
				tbEvents.BackColor = this.BackColor;
				tbLogging.BackColor = this.BackColor;
				tbPreferences.BackColor = this.BackColor;
				tbService.BackColor = this.BackColor;
				tbAccounts.BackColor = this.BackColor;
			}
			// If the index is already 0, SelectedIndexChanged does not fire, which is why the
			// status view is loaded explicitly at the end of this method.
			tabControl1.SelectedIndex = 0;
			// Clearing the IP label means the first "ip" reply always differs from it (unless that
			// reply carries an empty IP), so server_data_arrival redraws the wallpaper once at
			// startup when that option is on.
			lblIP.Text = "";
			lblHostName.Text = "";
			LoadBranding();
			LoadActiveServicesStatus();

		}

		/// <summary>
		/// Asks the other process for host, IP and status, then rebuilds the list from config.xml
		/// without waiting for the replies; the replies update the labels later through
		/// server_data_arrival.
		/// </summary>
		private void LoadActiveServicesStatus()
		{
			
			SendUDPMsg("sendhost");
			SendUDPMsg("sendip");
			SendUDPMsg("status");
			// Starts green and turns red only when an active service reports "failed" (compared
			// trimmed and in lower case). With no active services the icon stays green.
			bool bGreen = true;
			ServiceConfigs oConfigs = new ServiceConfigs(Application.StartupPath + "\\config.xml");
			lstServiceStatus.Items.Clear();
			for (int i = 0; i < oConfigs.Count; i++)
			{
				if (oConfigs[i].active == true) 
				{
					if (oConfigs[i].status.Trim().ToLower() == "failed")
					{
						bGreen = false;
					}

					ListViewItem oItem = lstServiceStatus.Items.Add(oConfigs[i].status);
					// Tag holds the service name, which the report and context-menu handlers read
					// back.
					oItem.Tag = oConfigs[i].name;
					oItem.SubItems.Add(oConfigs[i].description);
					oItem.SubItems.Add(oConfigs[i].lastUpdate.ToString());
					oItem.SubItems.Add(oConfigs[i].lastIP);
				}
			}

			if (bGreen == true)
			{
				// The icon files are loaded from the startup folder on every refresh; a missing
				// file makes the Icon constructor throw.
				Icon oIcon = new Icon(Application.StartupPath + "\\green.ico");
				this.Icon = oIcon;
				notifyIcon1.Icon = oIcon;
			}
			else
			{
				Icon oIcon = new Icon(Application.StartupPath + "\\red.ico");
				this.Icon = oIcon;
				notifyIcon1.Icon = oIcon;
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (lstAccounts.SelectedIndices.Count > 0) 
			{
				EditAccount();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			string sServiceName;
			if (lstAccounts.SelectedItems.Count > 0) 
			{
				sServiceName = lstAccounts.SelectedItems[0].Tag.ToString();
				syrerio.ServiceConfig oConfig = new ServiceConfig(Application.StartupPath + "\\config.xml");
				// The list is rebuilt only when Delete reports success; otherwise it is left as it
				// was.
				if (oConfig.Delete(sServiceName) == true)
				{
					LoadAccounts();			
				}
			}
		}

		private void btnStartService_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Start returns without waiting for the service to reach the running state, so
				// "Started" means the request was accepted. Stop below works the same way.
				serviceController1.Start();
				lblServiceStatus.Text = "Started";
            }
			catch (Exception ex)
			{
				lblServiceStatus.Text = ex.Message;
			}
		
		}

		private void btnStopService_Click(object sender, System.EventArgs e)
		{
			try 
			{
				serviceController1.Stop();
				lblServiceStatus.Text = "Stopped";
			}
			catch (Exception ex)
			{
				lblServiceStatus.Text = ex.Message;
			}
		
		}

		private void btnIPConfig_Click(object sender, System.EventArgs e)
		{
			frmIPConfig frmConfig = new frmIPConfig();
			frmConfig.Owner = this;
			frmConfig.Show();
		}

		private void mnuStatus_Popup(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Shows the stored last report for the service in the first selected row, looked up by the
		/// name in Tag. The report box is made read-only and its selection is cleared before the
		/// modal dialog opens.
		/// </summary>
		private void lstServiceStatus_DoubleClick(object sender, System.EventArgs e)
		{
			frmReport oReport = new frmReport();
			oReport.txtReport.ReadOnly = true;

			syrerio.ServiceConfig oConfig = new syrerio.ServiceConfig(Application.StartupPath + "\\config.xml");
			oConfig.Load(lstServiceStatus.SelectedItems[0].Tag.ToString() );
			oReport.txtReport.Text = oConfig.lastReport;

			oReport.txtReport.SelectionLength = 0;
			oReport.ShowDialog();
		}

		private void  btnAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout oAbout = new frmAbout();
			oAbout.ShowDialog();
		}

		/// <summary>
		/// Any socket error logs the message and restarts the listener, so one bad receive does not
		/// end UDP handling for the session.
		/// </summary>
		private void server_error(Socket_Server s, EventArgs_Exception e)
		{
			Console.WriteLine("Client UDP Error: " + e.exception.Message);
			//stop & restart
			s.restart_server();
		}
		private void server_data_arrival(Socket_Server s, EventArgs_ReceiveDataSocketUDP e)
		{
			string strMsg = System.Text.Encoding.Default.GetString(e.buffer,0,e.buffer_size);
			string[] param = strMsg.Split('~');
			Console.WriteLine("server UDP MSG :" + strMsg);
			if (param.Length < 4) 
			{
				Console.WriteLine("Invalid UDP Packet found");
				return;
			}
			
			// Packets on this port that lack the tag are dropped, so other traffic cannot change
			// the display.
			if (param[0] != "dyndnswinUDP") 
			{
				Console.WriteLine("Non-dyndnswin UDP Packet found... ignoring");
				return;
			}
			Console.WriteLine("Client UDP MSG :" + param[3]);

			switch (param[3])
			{
				case "ip":
					if (param.Length < 5)
					{
						Console.WriteLine("Invalid UDP Packet found");
						break;
					}
					// Wallpaper work runs only when the IP changes. For example, a reply with the
					// same IP as the label skips the config load and only resets the label and
					// tray text.
					if (lblIP.Text != param[4])
					{
						AppConfig oConfig = new AppConfig(Application.StartupPath + "\\config.xml");
						oConfig.Load();
						if (oConfig.EnableBackground == true)
						{
							string sBGImage;
							// A blank image path is passed on as null rather than as an empty
							// string.
							if (oConfig.BackgroundImage.Trim().Length == 0)
							{
								sBGImage = null;
							}
							else
							{
								sBGImage = oConfig.BackgroundImage;
							}
							GraphicTools.SetCustomWallPaper(sBGImage, System.Drawing.Color.FromArgb(Int32.Parse(oConfig.BackgroundColor)) , System.Drawing.Color.FromArgb(Int32.Parse(oConfig.FontColor))
								, oConfig.FontSize, lblHostName.Text, param[4] );
						}
					}

					lblIP.Text = param[4];
					// The tray tooltip shows the IP until the next minimize, when frmMain_Resize
					// resets it to the product text.
					notifyIcon1.Text = param[4].Trim();
					break;
				case "hostname":
					if (param.Length < 5)
					{
						Console.WriteLine("Invalid UDP Packet found");
						break;
					}
					lblHostName.Text = param[4];
					break;
				// Sent by the other process after it updates services. The status list and the log
				// are reread here because their data lives in files that process writes.
				case "servicesupdated":
					LoadActiveServicesStatus();
					LoadLog();
					break;
				case "status":
					if (param.Length < 5)
					{
						Console.WriteLine("Invalid UDP Packet found");
						break;
					}
					lblStatus.Text = param[4];
					break;
				case "logupdated":
					LoadLog();
					break;
				default:
					break;
			}
		}
		private void server_started(Socket_Server s, System.EventArgs e)
		{
			Console.WriteLine("UDP Server Started");
		}
		private void server_stopped(Socket_Server s, System.EventArgs e)
		{
			Console.WriteLine("CLIENT UDP Server Stopped");
		}
		/// <summary>
		/// Adds the prefix, then sends only the last non-empty line. For "online" the split gives
		/// one part, so the whole prefixed string is sent; for text ending in "\r\n" the empty
		/// parts after the break are skipped. Text before an inner line break is dropped, so every
		/// command here is one line.
		/// </summary>
		public void SendUDPMsg(string Message)
		{
			Message = sPreUDPData + Message;
			string[] strMessages = Message.Split("\r\n".ToCharArray());
			string strMessage = "";
			for (int i = (strMessages.Length - 1); i >=0 ; i-- )
			{
				strMessage = strMessages[i];
				if (strMessage.Length > 0 ) 
				{
					break;
				}
			} 
			UDPClnt.send(strMessage);
		}

		private void frmMain_Closed(object sender, System.EventArgs e)
		{
			// Closes the listener first, so no reply handler runs after oDW is closed.
			UDPsrv.close_server();
			oDW.Close();
		}

		private void btnOnline_Click(object sender, System.EventArgs e)
		{
			SendUDPMsg("online");
		}

		private void btnOffline_Click(object sender, System.EventArgs e)
		{
			SendUDPMsg("offline");
		}

		private void mnuReport_Click(object sender, System.EventArgs e)
		{
			if (lstServiceStatus.SelectedItems.Count > 0) 
			{
				frmReport oReport = new frmReport();
				oReport.txtReport.ReadOnly = true;

				syrerio.ServiceConfig oConfig = new syrerio.ServiceConfig(Application.StartupPath + "\\config.xml");
				oConfig.Load(lstServiceStatus.SelectedItems[0].Tag.ToString() );
				oReport.txtReport.Text = oConfig.lastReport;

				oReport.txtReport.SelectionLength = 0;
				oReport.ShowDialog();
			}
		}

		private void mnuOnline_Click(object sender, System.EventArgs e)
		{
			if (lstServiceStatus.SelectedItems.Count > 0) 
			{
				// The service name becomes field 4 on the wire. For a service named "home", the
				// packet is "dyndnswinUDP~localhost~6768~online~home". The three handlers below
				// follow the same pattern.
				SendUDPMsg("online~" + lstServiceStatus.SelectedItems[0].Tag);
			}
		}

		private void mnuOffline_Click(object sender, System.EventArgs e)
		{
			if (lstServiceStatus.SelectedItems.Count > 0) 
			{
				SendUDPMsg("offline~" + lstServiceStatus.SelectedItems[0].Tag);
			}
		}

		private void mnuForcedOnline_Click(object sender, System.EventArgs e)
		{
			if (lstServiceStatus.SelectedItems.Count > 0) 
			{
				SendUDPMsg("forceonline~" + lstServiceStatus.SelectedItems[0].Tag);
			}
		}

		private void mnuForcedOffline_Click(object sender, System.EventArgs e)
		{
			if (lstServiceStatus.SelectedItems.Count > 0) 
			{
				SendUDPMsg("forceoffline~" + lstServiceStatus.SelectedItems[0].Tag);
			}
		}

		private void btnClearLog_Click(object sender, System.EventArgs e)
		{
			// The log text box is reread after deleting, not just cleared, so it shows whatever
			// the log holds afterwards.
			Utils.DeleteLog();
			txtSystemLog.Text = Utils.ReadLog();
		}

		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			// Minimizing hides the form and its taskbar button and shows the tray icon instead.
			// The tray menu's IP entry is copied from the label at that moment and is not updated
			// while the form stays hidden.
			if (this.WindowState == FormWindowState.Minimized)
			{
				mnuCurrentIP.Text = this.lblIP.Text;
				notifyIcon1.Text = "Dynamic DNS Client";
				notifyIcon1.Visible = true;
				this.ShowInTaskbar = false;
				this.Visible = false;
			}
		}

		private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			RestoreWindow();
		}

		/// <summary>
		/// Reverses the minimize steps and places the window at the top-left corner of the screen.
		/// </summary>
		private void RestoreWindow()
		{
			notifyIcon1.Visible = false;
			this.ShowInTaskbar = true;
			this.WindowState = FormWindowState.Normal;
			this.Left = 0;
			this.Top = 0;
			this.Visible = true;
		}

		private void notifyIcon1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		
		}

		private void mnuStatus_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedIndex = 0;
			RestoreWindow();
		}

		private void mnuAccounts_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedIndex = 1;
			RestoreWindow();
		}

		private void mnuPreferences_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedIndex = 2;
			RestoreWindow();
		}

		private void menuLogging_Click(object sender, System.EventArgs e)
		{
			// Index 4 is the Logging tab once the Service tab has been removed in Load.
			this.tabControl1.SelectedIndex = 4;
			RestoreWindow();
		}

		private void menuService_Click(object sender, System.EventArgs e)
		{
			this.tabControl1.SelectedIndex = 5;
			RestoreWindow();
		}

		/// <summary>
		/// Hooks the listener's four events to this form's handlers. Load calls it once, before any
		/// command is sent, so no reply is missed.
		/// </summary>
		private void add_UDPServerEvents()
		{
			UDPsrv.event_Socket_Server_Error +=
				new Socket_Server_Error_EventHandler(this.server_error);
			UDPsrv.event_Socket_Server_Data_Arrival +=
				new Socket_Server_Data_Arrival_EventHandler(this.server_data_arrival);
			UDPsrv.event_Socket_Server_Started +=
				new Socket_Server_Started_EventHandler(this.server_started);
			UDPsrv.event_Socket_Server_Stopped +=
				new Socket_Server_Stopped_EventHandler(this.server_stopped);

		}

		private void btnFontcolor_Click(object sender, System.EventArgs e)
		{
			// The chosen color is kept only in the button's BackColor; btnPrefSave reads it from
			// there, so nothing is stored until Save is clicked.
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				btnFontcolor.BackColor = colorDialog1.Color;
		}

		private void btnBackgroundColor_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				btnBackgroundColor.BackColor = colorDialog1.Color;
		}

		private void btnImageBrowse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Title = "Background Image";
			openFileDialog1.Multiselect = false;
			// Only a single .bmp, .gif or .jpg file can be chosen; the path goes into the text box
			// and is saved with the other preferences.
			openFileDialog1.Filter = "Bitmap files (*.bmp)|*.bmp|GIF files (*.gif)|*.gif|JPG files (*.jpg)|*.jpg";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtBGImage.Text = openFileDialog1.FileName;
			}
		}

		private void mnuService_Popup(object sender, System.EventArgs e)
		{
		
		}

		private void btnAddEvent_Click(object sender, System.EventArgs e)
		{
			frmEventEditor frmEvent = new frmEventEditor();
			// The editor is modal, so the list is reloaded only after it closes, which picks up
			// any new event.
			frmEvent.ShowDialog();
			this.LoadEvents();
		}

		private void btnEventEdit_Click(object sender, System.EventArgs e)
		{
			if (lstEvents.SelectedItems.Count == 0)
			{
				return;
			}
			frmEventEditor frmEvent = new frmEventEditor();
			frmEvent.EditEvent(lstEvents.SelectedItems[0].Tag.ToString());
			frmEvent.ShowDialog();
			this.LoadEvents();
		}

		/// <summary>
		/// Rebuilds the list from events.xml. Each row shows type, action and enabled flag, and Tag
		/// holds the event ID used by edit and delete.
		/// </summary>
		private void LoadEvents()
		{
			lstEvents.Items.Clear();
			syrerio.Events objEvents = new Events();
			objEvents.Load(Application.StartupPath + "\\events.xml");
			for (int i = 0; i < objEvents.Count; i++)
			{
				ListViewItem item = new ListViewItem();
				item.SubItems[0].Text = objEvents[i].EventType.ToString();
				item.SubItems.Add(objEvents[i].EventAction.ToString());
				item.SubItems.Add(objEvents[i].Enabled.ToString());
				item.Tag = objEvents[i].ID;
				lstEvents.Items.Add(item);
			}
		}

		private void lstEvents_DoubleClick(object sender, System.EventArgs e)
		{
			frmEventEditor frmEvent = new frmEventEditor();
			// Unlike btnEventEdit, this handler does not check for a selection before reading the
			// first selected item.
			frmEvent.EditEvent(lstEvents.SelectedItems[0].Tag.ToString());
			frmEvent.ShowDialog();
			this.LoadEvents();
		}

		private void btnEventDelete_Click(object sender, System.EventArgs e)
		{
			if (lstEvents.SelectedItems.Count == 0)
			{
				return;
			}
			syrerio.Event objEvent = new Event(Application.StartupPath + "\\events.xml");
			// Deletes by the ID in Tag, then reloads the list from the file.
			objEvent.Delete(lstEvents.SelectedItems[0].Tag.ToString());
			this.LoadEvents();
		}
	}
}
