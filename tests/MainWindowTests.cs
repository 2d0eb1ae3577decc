using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using NUnit.Framework;
using syrerio;
using Client_GUI;

namespace ClientTests
{
	/// <summary>
	/// The jobs of the main window, run through frmMain and the core it creates, which talk over
	/// loopback UDP as in the program.
	/// </summary>
	[TestFixture]
	public class MainWindowTests : ProgramTest
	{
		/// <summary>
		/// Samples one pixel of the window icon, whose colour gives the overall state. The tests
		/// expect red (208,0,0) after a failure and green (0,160,0) once online.
		/// </summary>
		static Color IconColour(frmMain main)
		{
			return main.Icon.ToBitmap().GetPixel(8, 8);
		}

		[Test]
		public void StatusTabShowsTheCoreAnswersAndOnlyActiveAccounts()
		{
			// Two accounts: "failing" stays active but gets status "failed", while "inactive" is
			// switched off and must not be listed.
			AddAccount("failing", "secret", "");
			ServiceConfig inactive = AddAccount("inactive", "secret", "");
			inactive.active = false;
			inactive.Save();
			// Loaded again rather than reusing the first object, so the change is made on the
			// saved state.
			ServiceConfig failed = LoadAccount("failing");
			failed.status = "failed";
			failed.Save();

			frmMain main = ShowMain();

			Assert.AreEqual(Dns.GetHostName(), Field<Label>(main, "lblHostName").Text);
			// "unknown" is what the core reports before any detection has run.
			Assert.IsTrue(WaitFor(() => Field<Label>(main, "lblStatus").Text == "unknown"));
			ListView list = Field<ListView>(main, "lstServiceStatus");
			Assert.AreEqual(1, list.Items.Count);
			Assert.AreEqual("failed", list.Items[0].Text);
			Assert.AreEqual("Account failing", list.Items[0].SubItems[1].Text);
			// One active failed account turns the icon red.
			Assert.AreEqual(Color.FromArgb(208, 0, 0).ToArgb(), IconColour(main).ToArgb());
		}

		[Test]
		public void OnlineAndOfflineUpdateTheAccountsAtTheProvider()
		{
			UseWebDetection();
			AddAccount("home", Servers.Password, "");
			frmMain main = ShowMain();

			// Online detects the address and updates every active account, so lastIP becomes the
			// detected 127.0.0.1.
			Field<Button>(main, "btnOnline").PerformClick();
			Assert.IsTrue(WaitFor(() => LoadAccount("home").lastIP == "127.0.0.1"));
			ServiceConfig account = LoadAccount("home");
			Assert.AreEqual("success", account.status);
			StringAssert.Contains("127.0.0.1", Log());
			ListView list = Field<ListView>(main, "lstServiceStatus");
			// Column 3 of the status list shows the account's last IP.
			Assert.IsTrue(WaitFor(() => list.Items.Count == 1 && list.Items[0].SubItems[3].Text == "127.0.0.1"));
			Assert.IsTrue(WaitFor(() => Field<Label>(main, "lblStatus").Text == "Online"));
			Assert.AreEqual(Color.FromArgb(0, 160, 0).ToArgb(), IconColour(main).ToArgb());

			Field<Button>(main, "btnOffline").PerformClick();
			Assert.IsTrue(WaitFor(() => LoadAccount("home").lastIP == "0.0.0.0"));
			Assert.IsTrue(WaitFor(() => Field<Label>(main, "lblStatus").Text == "Offline"));
		}

		[Test]
		public void WrongPasswordEndsFailedWithTheProvidersDescriptionAndARedIcon()
		{
			UseWebDetection();
			AddAccount("home", "wrong", "");
			frmMain main = ShowMain();

			Field<Button>(main, "btnOnline").PerformClick();
			Assert.IsTrue(WaitFor(() => LoadAccount("home").status == "failed"));
			ServiceConfig account = LoadAccount("home");
			// The provider's description of the refusal is kept as lastReport, no address is
			// stored and the account is not marked for retry.
			Assert.AreEqual("The user name or password is wrong.", account.lastReport);
			Assert.AreEqual("", account.lastIP);
			Assert.IsFalse(account.failRetry);
			Assert.IsTrue(WaitFor(() => IconColour(main).ToArgb() == Color.FromArgb(208, 0, 0).ToArgb()));
		}

		[Test]
		public void PerAccountOnlineSkipsAnUnchangedAccountWhichForcedOnlineAndOfflineUpdate()
		{
			UseWebDetection();
			// The stored lastIP already equals the detected address. Plain Online therefore finds
			// nothing to change and leaves the status empty, while the forced commands update
			// anyway.
			AddAccount("home", Servers.Password, "127.0.0.1");
			frmMain main = ShowMain();
			ListView list = Field<ListView>(main, "lstServiceStatus");
			// Each command ends with the core's "servicesupdated", which rebuilds the list.
			Action<string, Func<bool>> command = (menu, done) =>
			{
				// Row 0 is selected again each time because the rebuild clears the selection. The
				// second wait below makes sure the rebuild has finished before the next command
				// selects.
				list.Items[0].Selected = true;
				Field<MenuItem>(main, menu).PerformClick();
				Assert.IsTrue(WaitFor(done), menu);
				Assert.IsTrue(WaitFor(() => list.Items.Count == 1 && !list.Items[0].Selected), menu);
			};

			command("mnuOnline", () => Log().Contains("Manual request to go online"));
			Assert.AreEqual("", LoadAccount("home").status);

			command("mnuForcedOnline", () => LoadAccount("home").status == "success");
			// A forced update sets lastUpdate to the current day, replacing the older date
			// AddAccount stored.
			Assert.AreEqual(DateTime.Today, LoadAccount("home").lastUpdate.Date);

			command("mnuOffline", () => LoadAccount("home").lastIP == "0.0.0.0");
			command("mnuForcedOffline", () => Log().Contains("Request to force service Account home offline"));
		}

		[Test]
		public void ReportShowsTheAccountsLastProviderReply()
		{
			ServiceConfig account = AddAccount("home", Servers.Password, "");
			account.lastReport = "The update was successful.";
			account.Save();
			frmMain main = ShowMain();
			Field<ListView>(main, "lstServiceStatus").Items[0].Selected = true;

			string shown = null, title = null;
			// Registered before the click because the report is shown modally.
			WhenShown<frmReport>(report => { shown = report.txtReport.Text; title = report.Text; report.Close(); });
			Field<MenuItem>(main, "mnuReport").PerformClick();

			Assert.AreEqual("The update was successful.", shown);
			Assert.AreEqual("Last Provider Reply", title);
		}

		[Test]
		public void PreferencesLoadAndSaveTheDetectionMethodAndTheCoreReloads()
		{
			frmMain main = ShowMain();
			TabControl tabs = Field<TabControl>(main, "tabControl1");
			// Index 2 is the Preferences tab, filled from config.xml when it is selected.
			tabs.SelectedIndex = 2;
			// The shipped config uses standard detection every 300 seconds.
			Assert.IsTrue(Field<RadioButton>(main, "rdoDetectStandard").Checked);
			Assert.AreEqual("300", Field<TextBox>(main, "txtDetectRate").Text);

			Field<RadioButton>(main, "rdoDetectWeb").Checked = true;
			// Unusable input is not rejected: an empty rate is saved as 300 and a non-numeric
			// retry rate as 120.
			Field<TextBox>(main, "txtDetectRate").Text = "";
			Field<TextBox>(main, "txtFailedRetry").Text = "x";
			// The font colour is stored as the ARGB integer written as text.
			Field<Button>(main, "btnFontcolor").BackColor = Color.Yellow;
			Field<Button>(main, "btnPrefSave").PerformClick();

			AppConfig saved = new AppConfig(ConfigFile);
			saved.Load();
			Assert.AreEqual(AppConfig.IPDetectMethodTypes.WEB, saved.IPDetectMethod);
			Assert.AreEqual(300, saved.IPDetectRate);
			Assert.AreEqual(120, saved.FailedRetryRate);
			Assert.AreEqual(Color.Yellow.ToArgb().ToString(), saved.FontColor);
			// The core reloads its config after the save, seen through the window's core object.
			Assert.IsTrue(WaitFor(() => main.oDW.oAppConfig.IPDetectMethod == AppConfig.IPDetectMethodTypes.WEB));

			// Leaving the tab and coming back reloads the preferences, so the saved values must
			// show again.
			tabs.SelectedIndex = 0;
			tabs.SelectedIndex = 2;
			Assert.IsTrue(Field<RadioButton>(main, "rdoDetectWeb").Checked);
			Assert.AreEqual(Color.Yellow.ToArgb(), Field<Button>(main, "btnFontcolor").BackColor.ToArgb());
		}

		[Test]
		public void ConfigureMarksLanAddressesWhichStandardDetectionLeavesOut()
		{
			frmMain main = ShowMain();
			// Called directly; the IP config form stays open without blocking, so OpenForm can
			// find it afterwards.
			Handler(main, "btnIPConfig_Click");
			frmIPConfig config = OpenForm<frmIPConfig>();
			CheckedListBox addresses = Field<CheckedListBox>(config, "lstLanIP");

			// Marks every address DNS returns for this host as LAN.
			foreach (IPAddress address in NetworkServices.GetAllIPFromDNS(NetworkServices.GetHostName()))
			{
				int i = addresses.Items.IndexOf(address.ToString());
				Assert.GreaterOrEqual(i, 0, address + " is not listed");
				addresses.SetItemChecked(i, true);
			}
			Assert.IsTrue(addresses.GetItemChecked(addresses.Items.IndexOf("0.0.0.0")));
			Field<Button>(config, "btnSave").PerformClick();

			AppConfig saved = new AppConfig(ConfigFile);
			saved.Load();
			StringAssert.Contains(NetworkServices.GetIPFromDNS(NetworkServices.GetHostName()), saved.LanIPList);
			Assert.IsTrue(WaitFor(() => main.oDW.oAppConfig.LanIPList == saved.LanIPList));
			// With every local address marked as LAN, standard detection finds no address.
			// CheckForIPChange then returns false, leaves CurrentIPAddress empty and logs the
			// failure.
			Assert.IsFalse(main.oDW.CheckForIPChange());
			Assert.AreEqual("", main.oDW.CurrentIPAddress);
			StringAssert.Contains("Unable to detect an IP Address", Log());
		}

		[Test]
		public void LoggingTabShowsTheLogAndClearLogDeletesIt()
		{
			frmMain main = ShowMain();
			// Index 4 is the Logging tab.
			Field<TabControl>(main, "tabControl1").SelectedIndex = 4;
			StringAssert.Contains("service has started", Field<TextBox>(main, "txtSystemLog").Text);

			Field<Button>(main, "btnClearLog").PerformClick();
			// Relative path, resolved in the program folder that RestoreShippedFiles made current.
			Assert.IsFalse(File.Exists("log.txt"));
			Assert.AreEqual("", Field<TextBox>(main, "txtSystemLog").Text);
		}

		[Test]
		public void NewIPDrawsTheWallpaperWhenTheBackgroundIsEnabled()
		{
			UseWebDetection();
			// Set before ShowMain so the core starts with the background enabled.
			Prefs(c => { c.EnableBackground = true; c.BackgroundColor = Color.Navy.ToArgb().ToString(); });
			frmMain main = ShowMain();

			Field<Button>(main, "btnOnline").PerformClick();
			// The wallpaper is written as background.bmp in the current folder once the new IP is
			// known.
			Assert.IsTrue(WaitFor(() => File.Exists("background.bmp")));
			Assert.IsTrue(WaitFor(() => Field<Label>(main, "lblIP").Text == "127.0.0.1"));
			using (Bitmap wallpaper = new Bitmap("background.bmp"))
			{
				// The top-left pixel carries the configured background colour.
				Assert.AreEqual(Color.Navy.ToArgb(), wallpaper.GetPixel(0, 0).ToArgb());
			}
			StringAssert.Contains("ChangeWallpaper", Log());
		}

		[Test]
		public void MinimiseHidesIntoTheTrayWhoseMenuOpensEachTab()
		{
			frmMain main = ShowMain();
			// Minimising hides the window and leaves only the tray icon.
			main.WindowState = FormWindowState.Minimized;
			Assert.IsTrue(WaitFor(() => !main.Visible));
			Assert.IsTrue(Field<NotifyIcon>(main, "notifyIcon1").Visible);

			Menu.MenuItemCollection items = Field<ContextMenu>(main, "mnuNotify").MenuItems;
			string[] tabs = { "Status", "Accounts", "Preferences", "Logging" };
			// The tray menu has three items before one item for each tab, in tab order.
			Assert.AreEqual(3 + tabs.Length, items.Count);
			TabControl tabControl = Field<TabControl>(main, "tabControl1");
			for (int i = 0; i < tabs.Length; i++)
			{
				Assert.AreEqual(tabs[i], items[3 + i].Text);
				// Each tab item must select its tab and bring the window back.
				items[3 + i].PerformClick();
				Assert.AreEqual(tabs[i], tabControl.SelectedTab.Text);
				Assert.IsTrue(main.Visible);
			}

			main.WindowState = FormWindowState.Minimized;
			Assert.IsTrue(WaitFor(() => !main.Visible));
			// A double click on the tray icon restores the window to its normal state.
			Handler(main, "notifyIcon1_DoubleClick");
			Assert.IsTrue(main.Visible);
			Assert.AreEqual(FormWindowState.Normal, main.WindowState);
		}

		[Test]
		public void AboutBoxShowsTheVersionAndCloses()
		{
			frmMain main = ShowMain();
			string version = null;
			// Reads the version and presses OK inside the modal loop of the about box.
			WhenShown<frmAbout>(about => { version = about.Controls["lblSplashVersion"].Text; ((Button)about.Controls["btnOK"]).PerformClick(); });
			Handler(main, "btnAbout_Click");
			Assert.AreEqual("Version 1.0.0.0", version);
			// Pressing OK must close the about box.
			Assert.IsNull(OpenForm<frmAbout>());
		}

		[Test]
		public void TextsComeFromSyrerioGUIOnTheMainAndAccountForms()
		{
			frmMain main = ShowMain();
			Assert.AreEqual("Dynamic DNS Client", main.Text);
			Assert.AreEqual("This Computer", Field<GroupBox>(main, "grpSystem").Text);

			frmServiceConfig account = new frmServiceConfig();
			// An empty name before Show opens the form for a new account.
			account.ServiceName = "";
			account.Show();
			Assert.AreEqual("Account", account.Text);
			Assert.AreEqual("Provider", Field<GroupBox>(account, "grpServiceInfo").Text);
		}

		[Test]
		public void ClosingReleasesBothUdpPorts()
		{
			// DoEvents lets the close handlers run before the ports are bound again.
			ShowMain().Close();
			Application.DoEvents();
			foreach (int port in new int[] { 6767, 6768 })
			{
				// Binding throws a SocketException, failing the test, if the core or the window
				// still holds the port.
				new UdpClient(new IPEndPoint(IPAddress.Loopback, port)).Close();
			}
		}
	}
}
