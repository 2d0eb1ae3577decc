using System;
using System.Collections;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Timers;

namespace syrerio
{
	public class AppConfig
	{
		string _ConfigFileName;

		public AppConfig( string sFileName)
		{
			_ConfigFileName = sFileName;
		}

		public enum IPDetectMethodTypes { STANDARD,   // The standard lookup through the cnames provided by the dynamic dns registrar
										  WEB }       // Uses a web page to return the address.  WebDetectURL must be set

		public IPDetectMethodTypes IPDetectMethod;	
		public string WebDetectURL = "";			// Used when IPDetectMethod = WEB, the full url to the page
		public string LanIPList = "";
		public int IPDetectRate = 0;				// In seconds, the rate at which the ip check is performed
		public int FailedRetryRate = 0;				// In seconds, the rate at which we attempt to update failed update attempts

		public enum ConnectionTypes { DIALUP, LAN}
		public ConnectionTypes ConnectionType;

		public string OfflineIP = "";
		public bool UpdateOfflineIP = false;
		public int autoDNSRefreshDays = 0;			// Auto refresh dns information every autoDNSRefreshDays.  0 is disabled
		public bool DisableSplash = false;
		public bool MinimizeAtStart = false;
		public string TrialEmail = "";
		public string TrialCode = "";
		
		public string FontColor;	
		public string BackgroundColor;
		public string BackgroundImage;
		
		public bool EnableBackground = false;
		

        public int FontSize = 12;

		/// <summary>
		/// A missing file throws, while a parse failure is caught and returns false. Fields
		/// assigned before the failing element keep their new values, and absent elements leave the
		/// current values untouched.
		/// </summary>
		public bool Load()
		{
			if (File.Exists(_ConfigFileName) == false)
			{
				throw new Exception("During AppConfig.Load - Unable to find file: " + _ConfigFileName);
			}

			try
			{
				XmlDocument oDoc = new XmlDocument();
				oDoc.Load(_ConfigFileName);

				XmlNode oNode;

				// De-serialize the basic properties.  This looks quite awkward at first but was derived from
				// some examples on deserializing enemuration types using xml sources.

				System.Type type = IPDetectMethod.GetType() ;
				oNode = oDoc.SelectSingleNode("/config/preferences/ipDetectMethod");
				if (oNode != null)
				{
					// Parsing ignores case, so "web" and "WEB" both select WEB.
					IPDetectMethod = (IPDetectMethodTypes)Enum.Parse(type, oNode.InnerText, true);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/webDetectURL");
				if (oNode != null)
				{
					WebDetectURL = oNode.InnerText;
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/lanIPList");
				if (oNode != null)
				{
					LanIPList = oNode.InnerText;
				}
				
				oNode = oDoc.SelectSingleNode("/config/preferences/ipDetectRate");
				if (oNode != null)
				{
					IPDetectRate = int.Parse(oNode.InnerText);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/failedRetryRate");
				if (oNode != null)
				{
					FailedRetryRate = int.Parse(oNode.InnerText);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/offlineIP");
				if (oNode != null)
				{
					OfflineIP = oNode.InnerText;
				}

				type = ConnectionType.GetType() ;
				oNode = oDoc.SelectSingleNode("/config/preferences/connectionType");
				if (oNode != null)
				{
					ConnectionType = (ConnectionTypes)Enum.Parse(type, oNode.InnerText, true);
				}
				
				oNode = oDoc.SelectSingleNode("/config/preferences/updateOfflineIP");
				if (oNode != null)
				{
					UpdateOfflineIP = bool.Parse(oNode.InnerText);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/autoDNSRefreshDays");
				if (oNode != null)
				{
					autoDNSRefreshDays = int.Parse(oNode.InnerText);
				}


				// The element name is spelled the same way in Save; changing only one side
				// silently drops the setting.
				oNode = oDoc.SelectSingleNode("/config/preferences/disableSpash");
				if (oNode != null)
				{
					DisableSplash = bool.Parse(oNode.InnerText);
				}


				oNode = oDoc.SelectSingleNode("/config/preferences/minimizeAtStart");
				if (oNode != null)
				{
					MinimizeAtStart = bool.Parse(oNode.InnerText);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/trialEmail");
				if (oNode != null)
				{
					TrialEmail = oNode.InnerText;
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/trialCode");
				if (oNode != null)
				{
					TrialCode = oNode.InnerText;
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/enableBackground");
				if (oNode != null)
				{
					EnableBackground = bool.Parse(oNode.InnerText);
				}


				oNode = oDoc.SelectSingleNode("/config/preferences/fontSize");
				if (oNode != null)
				{
					FontSize = int.Parse(oNode.InnerText);
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/fontColor");
				if (oNode != null)
				{
					FontColor = oNode.InnerText;
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/backgroundColor");
				if (oNode != null)
				{
					BackgroundColor = oNode.InnerText;
				}

				oNode = oDoc.SelectSingleNode("/config/preferences/backgroundImage");
				if (oNode != null)
				{
					BackgroundImage = oNode.InnerText;
				}

				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Error in AppConfig.Load(): " + ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Rewrites the existing file in place, keeping elements it does not know about. It needs
		/// the file and its /config/preferences element to exist already.
		/// </summary>
		public bool Save()
		{
			if (File.Exists(_ConfigFileName) == false)
			{
				throw new Exception("During AppConfig.Save - Unable to find file: " + _ConfigFileName);
			}

			try
			{
				XmlDocument oDoc = new XmlDocument();
				oDoc.Load(_ConfigFileName);

                string node_base = "/config/preferences/";

                UpdateNode(ref oDoc, node_base, "ipDetectMethod",IPDetectMethod.ToString());
                UpdateNode(ref oDoc, node_base, "webDetectURL", WebDetectURL);
                UpdateNode(ref oDoc, node_base, "lanIPList", LanIPList);
                UpdateNode(ref oDoc, node_base, "ipDetectRate", IPDetectRate.ToString());
                UpdateNode(ref oDoc, node_base, "failedRetryRate", FailedRetryRate.ToString());
                UpdateNode(ref oDoc, node_base, "offlineIP", OfflineIP);
                UpdateNode(ref oDoc, node_base, "connectionType", ConnectionType.ToString());
                UpdateNode(ref oDoc, node_base, "updateOfflineIP", UpdateOfflineIP.ToString());
                UpdateNode(ref oDoc, node_base, "disableSpash", DisableSplash.ToString());
                UpdateNode(ref oDoc, node_base, "minimizeAtStart", MinimizeAtStart.ToString());
                UpdateNode(ref oDoc, node_base, "autoDNSRefreshDays", autoDNSRefreshDays.ToString());
                UpdateNode(ref oDoc, node_base, "trialEmail", TrialEmail);
                UpdateNode(ref oDoc, node_base, "trialCode", TrialCode);
                UpdateNode(ref oDoc, node_base, "enableBackground", EnableBackground.ToString());

                UpdateNode(ref oDoc, node_base, "fontSize", FontSize.ToString());
                UpdateNode(ref oDoc, node_base, "fontColor", FontColor);
                UpdateNode(ref oDoc, node_base, "backgroundColor", BackgroundColor);
                UpdateNode(ref oDoc, node_base, "backgroundImage", BackgroundImage);
      

				oDoc.Save(_ConfigFileName);

				return true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return false;
			}
		}

        /// <summary>
        /// Updates the named element if present, otherwise appends it under sNodePath. Throws when
        /// the parent cannot be found.
        /// </summary>
        static void UpdateNode(ref XmlDocument oDoc, string sNodePath, string sNodeName, string sValue) 
        {
            XmlNode oNode;

            oNode = oDoc.SelectSingleNode(sNodePath + sNodeName);
            if (oNode == null)
            {
                oNode = oDoc.SelectSingleNode(sNodePath);
                if (oNode != null)
                {
                    // Created with no namespace, matching the unprefixed names Load queries.
                    XmlNode oRowNode = oDoc.CreateNode(XmlNodeType.Element, sNodeName, null);
                    oRowNode.InnerText = sValue;
                    oNode.AppendChild(oRowNode);
                }
                else
                {
                    throw new Exception("Unable to access node: " + sNodePath);
                }
            }
            else
            {
                oNode.InnerText = sValue;
            }

        }

	}

	/// <summary>
	/// Service core: one timer polls for address changes, another retries failed provider updates,
	/// and UDP messages from the user interface trigger manual actions.
	/// </summary>
	public class syrerioWin
	{
		public AppConfig oAppConfig;
		
		public string CurrentIPAddress = "";

		public string ServicesPath = "";

		public string HostName = NetworkServices.GetHostName();

		private string LastStatus = "unknown";
		private string ConfigFile = "";

		private System.Timers.Timer oIPTimer;
		private System.Timers.Timer oRetryTimer;
		private System.DateTime LastDNSRefreshCheck;

		private ArrayList FailedRetryServices = new ArrayList(); 

		// *****************************************************************************************
		// We use a UDP connection to communicate between the GUI aplication and this service
		// *****************************************************************************************
		private udp_easy_socket.Socket_Server UDPsrv = new udp_easy_socket.Socket_Server("127.0.0.1", 6767);
		/// <summary>
		/// The service listens on 6767 and replies to the interface on 6768, both on loopback only.
		/// </summary>
		private udp_easy_socket.Socket_Data UDPClnt = new udp_easy_socket.Socket_Data("127.0.0.1", 6768);
        /// <summary>
        /// Every outgoing message starts tag~host~port~. The receiver expects the same layout, with
        /// the command in the fourth field.
        /// </summary>
        private string sPreUDPData = "dyndnswinUDP~localhost~6767~";

		public syrerioWin( string AppConfigFile, string ServicePath)
		{
			Utils.DeleteLog();
			
			ServicesPath = ServicePath;
			
			Utils.WriteLog("Dynamic DNS Client's service has started.");

			oAppConfig = new AppConfig(AppConfigFile);

			oAppConfig.Load();
          

			ConfigFile = AppConfigFile;

			// The interval is in milliseconds, so 300 seconds gives 300000. System.Timers.Timer
			// rejects an interval of zero or less, so ipDetectRate and failedRetryRate must be
			// positive.
			oIPTimer = new System.Timers.Timer(oAppConfig.IPDetectRate * 1000);
	
			oIPTimer.Elapsed += new ElapsedEventHandler(oIPTimer_OnElapsed);

			oIPTimer.Enabled=true;
		
			oRetryTimer = new System.Timers.Timer(oAppConfig.FailedRetryRate * 1000);
			oRetryTimer.Elapsed += new ElapsedEventHandler(oRetryTimer_OnElapsed);

			// We never start the retry timer until we have to
			oRetryTimer.Enabled = false;

			// *****************************************************************************************
			// add the events on our UDP listener.
			// *****************************************************************************************
			add_UDPServerEvents();
		}

		// Checks for a change of IP, returns true if an ip change has taken place
		// and false if no ip change has taken place or the ip could not be detected.
		public bool CheckForIPChange()
		{
			// Retrieve the configuration for the lanip list and reconfigure how the application
			// will detect the IP according to our configuration file.

			string LanIPList = oAppConfig.LanIPList;

			// Each entry must parse as an IP address, because IPAddress.Parse below throws on
			// anything else. An empty list gives no entries.
			ArrayList oLanIPList = new ArrayList(LanIPList.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries));

			ArrayList ipList = new ArrayList();
			ipList.Clear();
			
			if (oAppConfig.IPDetectMethod == AppConfig.IPDetectMethodTypes.STANDARD)
			{
				// Detect using dns look up of cnames given to us from the isp
				ipList = NetworkServices.GetAllIPFromDNS(HostName);

				// Remove list of ips from ip list that match to list of lan ips (if any)
				int i = 0;
				for (int x=0; x < oLanIPList.Count; x++)
				{
					// IndexOf uses Equals, so an entry is found only if ipList holds IPAddress
					// values. Only the first match of each LAN address is removed.
					i = ipList.IndexOf(IPAddress.Parse(oLanIPList[x].ToString()));
					if (i >= 0) 
						ipList.RemoveAt(i);
				}

				// Exactly one address must remain. Clearing CurrentIPAddress makes the next
				// successful detection count as a change and trigger an update.
				if ((ipList.Count > 1) || (ipList.Count == 0))
				{
					if (ipList.Count > 1) 
					{
						// *****************************************************************************************
						// We expected to only have 1 ip... we report the error and do not update the ip
						// and let the service wait until the configured timeout.
						// *****************************************************************************************
						string ipListMsg = "Too many IP addresses detected.  Found:";
						for (int x=0; x < ipList.Count; x++)
						{
							ipListMsg += ipList[x].ToString();
							if (x < ipList.Count -1)
								ipListMsg += ", ";
						}
						Utils.WriteLog(ipListMsg);
					}
					else
					{
						// *****************************************************************************************
						// We expected to have one ip... problem retrieving any?...  log error and  wait until the 
						// configured timeout.
						// *****************************************************************************************
						Utils.WriteLog("Unable to detect an IP Address");
					}
					CurrentIPAddress = "";
					return false;
				}
			}
			else	// We are going to retrieve our ip from a web page
			{
				string sWebPage = NetworkServices.GetWebPage(oAppConfig.WebDetectURL, null, null).Trim();
			
				// If the page returns something other than an ip address we need to extract one.
				// We extract the first ip address we find.. everything else is discarded
				string Pattern = @"(\d{1,3})\.(\d{1,3})\.(\d{1,3})\.(\d{1,3})";
		
				Regex re = new Regex(Pattern);  
				sWebPage = re.Match(sWebPage).ToString();

				ipList.Add(sWebPage);
			}

			// Keep the UDP gui in sync, if it is running/listening we will update it.
			this.SendUDPMsg("ip~" + ipList[0].ToString());

			// ******************************************
			// Check For and apply IP change
			// ******************************************
			if (CurrentIPAddress != ipList[0].ToString())
			{
				CurrentIPAddress = ipList[0].ToString();

				Utils.WriteLog("IP Change Detected.  New IP: " + CurrentIPAddress);
				this.SendUDPMsg("logupdated");

				// The events file sits next to the config file, so "C:\dyn\config.xml" gives
				// "C:\dyn\events.xml". ConfigFile must contain a backslash or Substring throws.
				Event.RunEvents(null, null, CurrentIPAddress, ConfigFile.Substring(0, ConfigFile.LastIndexOf('\\')) + "\\events.xml");

				// We signify an ip change has occured by returning this value
				return true;
			}
			else
			{
				// No ip change
				return false;
			}
		}


		//**********************************************************************************************
		// Auto-Refresh Dynamic DNS information on a schedule
		//**********************************************************************************************
		public void RefreshDNS()
		{
			// A service is refreshed once lastUpdate plus autoDNSRefreshDays has passed; a
			// lastUpdate 10 days old qualifies at a setting of 7. The update is forced and online.
			ServiceConfigs confs = new ServiceConfigs(ConfigFile);

			for (int i=0; i< confs.Count;i++)
			{
				if (confs[i].active)
					if (confs[i].lastUpdate.AddDays(oAppConfig.autoDNSRefreshDays) <= DateTime.Now)
					{
						Update(true, true, confs[i].name);
						Utils.WriteLog("Auto refresh of service: " + confs[i].description);
						SendUDPMsg("logupdated");
					}
			}

			// Drives the once-a-day throttle in the IP timer handler. Its initial value is
			// DateTime.MinValue, so the first tick after startup runs a refresh.
			this.LastDNSRefreshCheck = System.DateTime.Now;

			SendUDPMsg("servicesupdated");
		}


		//**********************************************************************************************
		// Online / Offline Update call - for all configured services
		//**********************************************************************************************		
		public void Update(bool GoOnline, bool ForceUpdate)
		{
			ArrayList successList = new ArrayList();
			ArrayList failedList = new ArrayList();
			
			// With no detected address nothing is sent, and the timers are left as they were.
			if (CurrentIPAddress.Trim().Equals(""))
				return;

			// At this point we don't need to check for an ip change, all we are doing is seeing if we
			// are supposed to be online, we make sure the ip timer (checking for ip changes) is turned off
			oIPTimer.Enabled=false;

			if (GoOnline == true)
			{
				LastStatus = "online";

				if (ForceUpdate == true)
				{
					Utils.WriteLog("Request to force all services online.");
					SendUDPMsg("logupdated");
				}
			}
			else
			{
				LastStatus = "offline";
				// The shared address becomes OfflineIP, so the next detection after going back
				// online differs from it and counts as a change.
				CurrentIPAddress = oAppConfig.OfflineIP;
				Event.RunEvents(null, null, CurrentIPAddress, ConfigFile.Substring(0, ConfigFile.LastIndexOf('\\')) + "\\events.xml");
					
				if (ForceUpdate ==true)
				{
					Utils.WriteLog("Request to force all services offline. IP: " + CurrentIPAddress);
					SendUDPMsg("logupdated");
				}

				SendUDPMsg("ip~" + CurrentIPAddress);
			}


			// *******************************
			// OPTIMISED SERVICE UPDATE
			// *******************************

			ServiceConfigs confs = new ServiceConfigs(ConfigFile);

			for (int i=0; i< confs.Count;i++)
			{
				// A forced update also covers inactive services.
				if ((confs[i].active && confs[i].lastIP != CurrentIPAddress) || ForceUpdate ==true)
				{
					ServiceUpdate s = new ServiceUpdate();
					s.ConfigFileName = ConfigFile;
					s.ServiceName = confs[i].name;
					s.ServiceFileName = this.ServicesPath + confs[i].fileName;
					s.UpdateIP = CurrentIPAddress;
								
					if (s.Update(GoOnline) == true)
					{
						Utils.WriteLog(confs[i].description + " updated successfully to " + CurrentIPAddress);
						this.SendUDPMsg("logupdated");
						successList.Add(confs[i]);
					}
					else
					{
						Utils.WriteLog(confs[i].description + " update failed.  IP: " + CurrentIPAddress);
						this.SendUDPMsg("logupdated");
						failedList.Add(confs[i]);
					}
				}
			}

			// After going offline the IP timer stays disabled until a later online update enables
			// it.
			if (GoOnline)
			{
				// *****************************************************************************
				// We restart our ip timer checker
				// *****************************************************************************
				oIPTimer.Enabled = true;
				
				// The "status" reply reports this capitalized value; the lower-case one exists
				// only while the update runs.
				LastStatus = "Online";
			}
			else
			{
				LastStatus = "Offline";
			}

			this.SendUDPMsg("status~" + LastStatus);
			SendUDPMsg("servicesupdated");

			// The events run with the IP timer paused, then the timer is restored to its state
			// before the call.
			bool bOld = this.oIPTimer.Enabled;
			this.oIPTimer.Enabled = false;
			Event.RunEvents(successList, failedList, CurrentIPAddress, ConfigFile.Substring(0, ConfigFile.LastIndexOf('\\')) + "\\events.xml");
			this.oIPTimer.Enabled = bOld;
		}

		//**********************************************************************************************
		// Online / Offline Update call - per specific configured service
		//**********************************************************************************************
		public void Update(bool GoOnline, bool ForceUpdate, string ServiceName)
		{
			ArrayList successList = new ArrayList();
			ArrayList failedList = new ArrayList();

			// With no detected address nothing is sent, and the timers are left as they were.
			if (CurrentIPAddress.Trim().Equals(""))
				return;

			// At this point we don't need to check for an ip change, all we are doing is seeing if we
			// are supposed to be online, we make sure the ip timer (checking for ip changes) is turned off
			oIPTimer.Enabled=false;

			ServiceConfig oConfig = new ServiceConfig(ConfigFile);

			oConfig.Load(ServiceName);

			if (GoOnline == false)
			{
				// Taking one service offline still replaces the shared CurrentIPAddress for all
				// services.
				CurrentIPAddress = oAppConfig.OfflineIP;
				Event.RunEvents(null, null, CurrentIPAddress, ConfigFile.Substring(0, ConfigFile.LastIndexOf('\\')) + "\\events.xml");
			}


			if ((oConfig.active == true && oConfig.lastIP != CurrentIPAddress) || ForceUpdate == true)
			{
				ServiceUpdate oUpdate = new ServiceUpdate();
				oUpdate.ConfigFileName = ConfigFile;
				oUpdate.ServiceName = oConfig.name;
				oUpdate.ServiceFileName = this.ServicesPath + oConfig.fileName;
				oUpdate.UpdateIP = CurrentIPAddress;

				if (ForceUpdate)
				{
					if (GoOnline == true)
					{
						Utils.WriteLog("Request to force service " + oConfig.description + " online.");
						SendUDPMsg("logupdated");
					}
					else
					{
						Utils.WriteLog("Request to force service " + oConfig.description + " offline.");
						SendUDPMsg("logupdated");
					}
				}
					
				bool bResult = oUpdate.Update(GoOnline);
				if (bResult == true)
				{
					Utils.WriteLog(oConfig.description + " updated successfully to " + CurrentIPAddress);
					this.SendUDPMsg("logupdated");
					successList.Add(oConfig);
				}
				else
				{
					Utils.WriteLog(oConfig.description + " update failed.  IP: " + CurrentIPAddress);
					this.SendUDPMsg("logupdated");
					failedList.Add(oConfig);
				}

			}

			// After going offline the IP timer stays disabled until a later online update enables
			// it, as for all services.
			if (GoOnline == true)
			{
				// *****************************************************************************
				// We restart our ip timer checker
				// *****************************************************************************
				oIPTimer.Enabled = true;
			}

			SendUDPMsg("servicesupdated");

			Event.RunEvents(successList, failedList, CurrentIPAddress, ConfigFile.Substring(0, ConfigFile.LastIndexOf('\\')) + "\\events.xml");
		}


		

		//**********************************************************************************************
		// IP Checker and PreUpdate Failed Retry Timer
		//**********************************************************************************************		
		public void oRetryTimer_OnElapsed(object source, ElapsedEventArgs e)
		{
			// Stopped first so it does not fire again while the retries run. It is restarted below
			// only if some service is still flagged.
			oRetryTimer.Enabled = false;

			ServiceConfigs confs = new ServiceConfigs(ConfigFile);

			for (int i=0; i< confs.Count;i++)
			{
				if (confs[i].failRetry)
				{
					Utils.WriteLog("Auto retry of failed service " + confs[i].description);
					// Not forced, so a flagged service is retried only if it is active and its
					// lastIP differs.
					Update(true, false, confs[i].name);
				}
			}

			// Read again from the file, so the check below sees the flags as they stand after the
			// retries.
			confs = new ServiceConfigs(ConfigFile);

			// After all the configured services have been retried if any are still flagged, start the fail retry
			// timer over again...
			for (int i=0; i< confs.Count;i++)
			{
				if (confs[i].failRetry)
				{
					oRetryTimer.Enabled = true;
				}
			}
		}

	

		public void oIPTimer_OnElapsed(object source, ElapsedEventArgs e)
		{
			//if we detect an ip change force an update
			if (CheckForIPChange() == true)
			{
				Update(true, false);

				// ******************************************************************************
				// Start the failed retry timer in case we had an ip change but some
				// services failed to ip update
				// ******************************************************************************

				ServiceConfigs confs = new ServiceConfigs(ConfigFile);

				for (int i=0; i< confs.Count;i++)
				{
					if (confs[i].failRetry)
					{
						oRetryTimer.Enabled = true;
					}
				}

			}

			// ******************************************************************************
			// Check the DNS info for refresh requirements
			// ******************************************************************************
			if (oAppConfig.autoDNSRefreshDays != 0)
			{
				// The refresh scan runs at most once a day, whatever the detection rate.
				if (this.LastDNSRefreshCheck.AddDays(1) < System.DateTime.Now)
				{
					RefreshDNS();
				}
			}
		}

		//**********************************************************************************
		// UDP CONNECTIVITY BETWEEN THIS SERVICE AND THE ASSOCIATED USER INTERFACE
		//**********************************************************************************
		private void add_UDPServerEvents()
		{
			UDPsrv.event_Socket_Server_Error += new udp_easy_socket.Socket_Server_Error_EventHandler(server_error);

			UDPsrv.event_Socket_Server_Data_Arrival += new udp_easy_socket.Socket_Server_Data_Arrival_EventHandler(server_data_arrival);

			UDPsrv.event_Socket_Server_Started += new udp_easy_socket.Socket_Server_Started_EventHandler(server_started);

			UDPsrv.event_Socket_Server_Stopped += new udp_easy_socket.Socket_Server_Stopped_EventHandler(server_stopped);
		}

		private void server_error (udp_easy_socket.Socket_Server s, udp_easy_socket.EventArgs_Exception e)
		{
			Console.WriteLine("UDP Error: " + e.exception.ToString());
			// The server is closed before it is restarted after any socket error.
			s.close_server();
			s.restart_server();
		}

		private void server_data_arrival (udp_easy_socket.Socket_Server s, udp_easy_socket.EventArgs_ReceiveDataSocketUDP e)
		{
			// Only buffer_size bytes are decoded, using the system default code page.
			string data = System.Text.Encoding.Default.GetString(e.buffer,0,e.buffer_size);
			

			// The layout is tag~host~port~command, with an optional fifth field naming a single
			// service.
			string[] SplitData = data.Split("~".ToCharArray());
			Console.WriteLine("Client UDP MSG :" + data);

			// Back compatibility for older gui
			if (SplitData.Length < 4)
			{
				Console.WriteLine("Invalid UDP Packet found");
				return;
			}

            if (SplitData[0] != "dyndnswinUDP")
			{
				Console.WriteLine("Non-dyndnswin UDP Packet found... ignoring");
				return;
			}

			Console.WriteLine("server UDP MSG :" + SplitData[3]);

			switch (SplitData[3])
			{
				case "sendhost":
				{
					SendUDPMsg("hostname~" + this.HostName);
					break;
				}
				case "sendip":
				{
					SendUDPMsg("ip~" + CurrentIPAddress);
					break;
				}
				case "online":
				{
					Utils.WriteLog("Manual request to go online.");
					SendUDPMsg("logupdated");
					if (CheckForIPChange()==true)
					{
						if (SplitData.Length == 5)
						{
							Update(true, false, SplitData[4]);
						}
						else
						{
							Update(true, false);
						}

						// ******************************************************************************
						// Start the failed retry timer in case we had an ip change but some
						// services failed to ip update
						// ******************************************************************************

						ServiceConfigs confs = new ServiceConfigs(ConfigFile);

						for (int i=0; i< confs.Count;i++)
						{
							if (confs[i].failRetry)
							{
								oRetryTimer.Enabled = true;
							}
						}

					}

					break;
				}
				case "offline":
				{
					Utils.WriteLog("Manual request to go offline.");
					SendUDPMsg("logupdated");

					if (SplitData.Length == 5)
					{
						Update(false, false, SplitData[4]);
					}
					else
					{
						Update(false, false);
						// The retry timer is stopped only when all services go offline, not when a
						// single service does.
						oRetryTimer.Enabled= false;
					}
					break;
				}
				case "forceonline":
				{
					// The result is ignored; the call only refreshes CurrentIPAddress before the
					// forced update.
					CheckForIPChange();

					if (SplitData.Length == 5)
					{
						Update(true, true, SplitData[4]);
					}
					else
					{
						Update(true, true);
					}

					// ******************************************************************************
					// Start the failed retry timer in case we had an ip change but some
					// services failed to ip update
					// ******************************************************************************

					ServiceConfigs confs = new ServiceConfigs(ConfigFile);

					for (int i=0; i< confs.Count;i++)
					{
						if (confs[i].failRetry)
						{
							oRetryTimer.Enabled = true;
						}
					}
					break;
				}
				case "forceoffline":
				{
					if (SplitData.Length == 5)
					{
						Update(false, true, SplitData[4]);
					}
					else
					{
						Update(false, true);
						oRetryTimer.Enabled= false;
					}
					break;
				}
				case "status":
				{
					SendUDPMsg("status~" + LastStatus);
					break;
				}
				case "reloadconfig":
				{
					ResetConfig();
					break;
				}
			}

		}

		private void server_started (udp_easy_socket.Socket_Server s, EventArgs e)
		{
			Console.WriteLine("UDP Server Started");
		}
		
		private void server_stopped (udp_easy_socket.Socket_Server s, EventArgs e)
		{
			Console.WriteLine("SYRERIO UDP Server Stopped");
		}


		private void SendUDPMsg( string Message)
		{
			Message = sPreUDPData + Message;

			// ensure we are sending the right data
			string[] msg = Message.Split("\r\n".ToCharArray());
			string strSend="";
			for (int i = msg.Length-1; i >=0; i--)
			{
				strSend = msg[i];
				if (strSend.Length > 0) break;
			}
			UDPClnt.send(strSend);
		}

		/// <summary>
		/// Only the IP check interval is reapplied; the retry timer keeps the rate read at startup.
		/// Setting an interval of zero or less throws.
		/// </summary>
		public void ResetConfig()
		{
			oAppConfig.Load();

			oIPTimer.Interval = oAppConfig.IPDetectRate * 1000;
		}

		public void Close()
		{
			UDPsrv.close_server();
		}
		

		/// <summary>
		/// Runs on the finalizer thread at a time the garbage collector chooses, not when Close is
		/// called.
		/// </summary>
		~syrerioWin()
		{
			Utils.WriteLog("Dynamic DNS Client's service has stopped.");
			SendUDPMsg("logupdated");
		}

		/// <summary>
		/// Parses with the current culture. A null argument throws inside the try, so it also
		/// returns false.
		/// </summary>
		public static bool IsNumeric(object num) 
		{
			try
			{
				decimal.Parse(num.ToString());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}




	} // end dyndnswin

}
