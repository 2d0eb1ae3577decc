/*
 * Tests the service core, syrerioWin, and the parts it uses: standard and web address detection,
 * the detection and retry timers, per-account updates, and how a service definition's settings
 * shape the reading of the provider's reply. It also tests the Crypto helper and the UDP socket
 * server. Tests write settings and accounts through the shared helpers and start a core over the
 * test config file where needed. The teardown closes that core so each test starts a fresh one.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using NUnit.Framework;
using syrerio;
using udp_easy_socket;

namespace ClientTests
{
	/// <summary>
	/// The service core's detection, timers and retries, and the parts it rests on.
	/// </summary>
	[TestFixture]
	public class CoreTests : ProgramTest
	{
		syrerioWin core;

		[TearDown]
		public void CloseCore()
		{
			if (core != null)
			{
				core.Close();
				core = null;
			}
		}

		void StartCore()
		{
			core = new syrerioWin(ConfigFile, Dir + "\\");
		}

		[Test]
		public void StandardDetectionTakesTheHostsAddressLessTheLanList()
		{
			ArrayList addresses = NetworkServices.GetAllIPFromDNS(NetworkServices.GetHostName());
			// Every address but the first goes into LanIPList. With three host addresses the list
			// holds the second and third joined by a comma; with one it is empty. Either way,
			// detection is expected to report the first.
			string[] others = new string[addresses.Count - 1];
			for (int i = 1; i < addresses.Count; i++)
			{
				others[i - 1] = addresses[i].ToString();
			}
			Prefs(c => c.LanIPList = others.Length > 0 ? String.Join(",", others) : "");
			StartCore();
			Assert.IsTrue(core.CheckForIPChange());
			Assert.AreEqual(addresses[0].ToString(), core.CurrentIPAddress);
			// A second check with the same address reports no change.
			Assert.IsFalse(core.CheckForIPChange());
		}

		[Test]
		public void WebDetectionReadsTheAddressFromThePage()
		{
			UseWebDetection();
			StartCore();
			Assert.IsTrue(core.CheckForIPChange());
			Assert.AreEqual("127.0.0.1", core.CurrentIPAddress);
		}

		[Test]
		public void DetectionTimerUpdatesChangedAccountsAndRefreshesOldOnes()
		{
			UseWebDetection();
			Prefs(c => c.autoDNSRefreshDays = 7);
			AddAccount("changed", Servers.Password, "10.0.0.1");
			ServiceConfig current = AddAccount("current", Servers.Password, "127.0.0.1");
			current.lastUpdate = DateTime.Now.AddDays(-3);
			current.Save();
			AddAccount("old", Servers.Password, "127.0.0.1");
			StartCore();

			// The timer handler is called directly, so the test does not wait for the interval.
			core.oIPTimer_OnElapsed(null, null);

			Assert.AreEqual("127.0.0.1", LoadAccount("changed").lastIP);
			Assert.AreEqual(DateTime.Today, LoadAccount("changed").lastUpdate.Date);
			Assert.AreEqual("", LoadAccount("current").status);
			Assert.AreEqual("success", LoadAccount("old").status);
			StringAssert.Contains("Auto refresh of service: Account old", Log());
		}

		[Test]
		public void RetryTimerRetriesAnUpdateThatFailedForAnUnknownReason()
		{
			UseWebDetection();
			AddAccount("home", Servers.Password, "");
			StartCore();
			Assert.IsTrue(core.CheckForIPChange());
			string unreachable = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid());
			Directory.CreateDirectory(unreachable);
			// The copy points at port 8246 instead of 8245, where the asserts expect an unknown
			// failure that sets failRetry.
			File.WriteAllText(Path.Combine(unreachable, "HttpUpdate.Svc"), File.ReadAllText("HttpUpdate.Svc").Replace("8245", "8246"));
			core.ServicesPath = unreachable + "/";
			core.Update(true, false);
			ServiceConfig failed = LoadAccount("home");
			Assert.AreEqual("failed", failed.status);
			Assert.IsTrue(failed.failRetry);
			StringAssert.StartsWith("Unknown update failure", failed.lastReport);

			core.ServicesPath = Dir + "\\";
			// With the working definitions back, one retry succeeds, clears failRetry and leaves
			// the retry timer off.
			core.oRetryTimer_OnElapsed(null, null);
			Assert.AreEqual("success", LoadAccount("home").status);
			Assert.IsFalse(LoadAccount("home").failRetry);
			Assert.IsFalse(Field<System.Timers.Timer>(core, "oRetryTimer").Enabled);
		}

		[Test]
		public void PerAccountUpdatesWaitForAnAddressAndForcedOfflineKeepsDetectionOff()
		{
			UseWebDetection();
			Prefs(c => c.autoDNSRefreshDays = 7);
			AddAccount("home", Servers.Password, "");
			StartCore();
			// No address has been detected yet, so the refresh leaves the account's status empty.
			core.RefreshDNS();
			Assert.AreEqual("", LoadAccount("home").status);

			Assert.IsTrue(core.CheckForIPChange());
			core.Update(false, true, "home");
			Assert.AreEqual("0.0.0.0", LoadAccount("home").lastIP);
			Assert.IsFalse(Field<System.Timers.Timer>(core, "oIPTimer").Enabled);
		}

		/// <summary>Updates the account through a copy of the shipped definition with the given changes.</summary>
		static ServiceConfig UpdateThrough(Func<string, string> change)
		{
			string definition = Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid() + ".Svc");
			File.WriteAllText(definition, change(File.ReadAllText("HttpUpdate.Svc")));
			new ServiceUpdate("home", definition, ConfigFile, "127.0.0.1").Update(true);
			return LoadAccount("home");
		}

		[Test]
		public void TheDefinitionsCommandsCutTheReplyAndItsPathTakesThePort()
		{
			AddAccount("home", Servers.Password, "");
			const string references = "<references><reference><name>good</name><value>good </value></reference>" +
				"<reference><name>nochg</name><value>nochg </value></reference>" +
				"<reference><name>missing</name><value>zzz</value></reference></references></service>";
			ServiceConfig reported = UpdateThrough(svc => Regex.Replace(svc, "<value>(good|nochg) %ip%</value>",
				"$0<reportstart>after#$1</reportstart><reportend>bottom</reportend>").Replace("</service>", references));
			Assert.AreEqual("success", reported.status);
			Assert.AreEqual("127.0.0.1", reported.lastReport);

			// With a search start that is not found, the update is expected to fail with ERROR as
			// its report.
			ServiceConfig unmarked = UpdateThrough(svc => svc.Replace("<valueSearchStart>top", "<valueSearchStart>missing").Replace("</service>", references));
			Assert.AreEqual("failed", unmarked.status);
			Assert.AreEqual("Unknown update failure: ERROR", unmarked.lastReport);

			// Dropping the path from the update address is expected to bring back the server's
			// page text as the report.
			ServiceConfig hostOnly = UpdateThrough(svc => svc.Replace("http://localhost/nic/update", "http://localhost"));
			Assert.AreEqual("Unknown update failure: Stand-in dynamic DNS provider", hostOnly.lastReport);
		}

		[Test]
		public void CryptoRoundTripsAndHidesTheText()
		{
			Crypto crypto = new Crypto();
			foreach (string text in new string[] { "secret", "", "pässwörd with spaces" })
			{
				string encrypted = crypto.EncryptData("key", text);
				Assert.AreEqual(text, crypto.DecryptData("key", encrypted));
				if (text.Length > 0)
				{
					StringAssert.DoesNotContain(text, encrypted);
				}
			}
			// Decrypting with a different key must throw rather than return some other text.
			Assert.Catch(() => crypto.DecryptData("other key", crypto.EncryptData("key", "secret")));
		}

		[Test]
		public void SocketServerDeliversDatagramsAndListensAgainAfterCloseOrRestart()
		{
			Socket_Server server = new Socket_Server("127.0.0.1", 6790);
			string received = null;
			int started = 0, stopped = 0;
			// The handler decodes only the bytes received, in the default encoding, so "first ü"
			// must arrive intact.
			server.event_Socket_Server_Data_Arrival += (s, e) => received = Encoding.Default.GetString(e.buffer, 0, e.buffer_size);
			server.event_Socket_Server_Started += (s, e) => started++;
			server.event_Socket_Server_Stopped += (s, e) => stopped++;
			Socket_Data client = new Socket_Data("127.0.0.1", 6790);

			client.send("first ü");
			Assert.IsTrue(WaitFor(() => received == "first ü"));

			server.close_server();
			// Binding a new UdpClient to the same port would throw if close_server had not
			// released it.
			new UdpClient(new IPEndPoint(IPAddress.Loopback, 6790)).Close();
			server.restart_server();
			client.send("second");
			Assert.IsTrue(WaitFor(() => received == "second"));

			server.restart_server();
			client.send("third");
			Assert.IsTrue(WaitFor(() => received == "third"));
			server.close_server();
			// The handlers were attached after construction, so these counts cover only the close
			// and restart calls made here.
			Assert.AreEqual(2, started);
			Assert.AreEqual(3, stopped);
		}
	}
}
