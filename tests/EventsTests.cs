/*
 * Starts a local SMTP server and an FTP server in a fresh temporary folder once for the whole
 * fixture, then tests events two ways: through the Events tab and its editor, and by saving events
 * into the program's events.xml and letting the core or Event.RunEvents run them. NewEvent builds
 * events against the same events.xml that StartCore and RunEvents read, and ProgramTest restores
 * the shipped copy of that file before each test. The tests then check what the servers wrote to
 * disk, what the core wrote to log.txt and what the list and file hold. Both servers must be
 * listening before any test runs, which StartServers waits for.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using syrerio;
using Client_GUI;

namespace ClientTests
{
	/// <summary>
	/// The Events tab and the actions that the core runs: e-mail to a local SMTP server
	/// (python3-aiosmtpd), upload to a local FTP server (python3-pyftpdlib) and a program.
	/// </summary>
	[TestFixture]
	public class EventsTests : ProgramTest
	{
		string mailDir, ftpDir;
		Process smtp, ftp;

		[TestFixtureSetUp]
		public void StartServers()
		{
			// A GUID-named folder keeps each run's mail and uploads apart, so the counts checked
			// later start from nothing.
			string work = Path.Combine(Path.GetTempPath(), "events-" + Guid.NewGuid());
			mailDir = Path.Combine(work, "mail");
			ftpDir = Path.Combine(work, "ftp");
			// Lays the mail folder out as a maildir, whose new subfolder is where delivered
			// messages are read from later.
			foreach (string sub in new string[] { "tmp", "new", "cur" })
			{
				Directory.CreateDirectory(Path.Combine(mailDir, sub));
			}
			Directory.CreateDirectory(ftpDir);
			smtp = Servers.Start("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + mailDir);
			ftp = Servers.Start("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -w -d " + ftpDir);
			// Start returns as soon as the process exists, not when it accepts connections, so
			// each port is polled for up to about ten seconds.
			Servers.WaitForPort(25);
			Servers.WaitForPort(21);
		}

		[TestFixtureTearDown]
		public void StopServers()
		{
			Servers.Stop(smtp);
			Servers.Stop(ftp);
		}

		/// <summary>
		/// A fresh GUID as ID makes Save append a new element instead of replacing an existing
		/// event.
		/// </summary>
		static Event NewEvent(Event.EventTypeEnum type, Event.EventActionEnum action, bool enabled)
		{
			Event e = new Event(Dir + "\\events.xml");
			e.ID = Guid.NewGuid().ToString();
			e.EventType = type;
			e.EventAction = action;
			e.Enabled = enabled;
			return e;
		}

		static syrerioWin StartCore()
		{
			return new syrerioWin(ConfigFile, Dir + "\\");
		}

		[Test]
		public void EventsTabAddsListsEditsAndDeletesEvents()
		{
			frmMain main = ShowMain();
			// Index 3 is the Events tab; the main window tests use 2 for Preferences and 4 for
			// Logging.
			Field<TabControl>(main, "tabControl1").SelectedIndex = 3;
			ListView list = Field<ListView>(main, "lstEvents");

			// Registered before the click, because the click shows the editor modally and only
			// returns once the editor closes.
			WhenShown<frmEventEditor>(editor =>
			{
				// Type index 2 is OnIPChange, the third value of Event.EventTypeEnum, as the list
				// row checked below shows.
				Field<ComboBox>(editor, "cboEventType").SelectedIndex = 2;
				Field<CheckBox>(editor, "chkEventEnabled").Checked = true;
				Field<TextBox>(editor, "txtSMTPServer").Text = "localhost";
				Field<TextBox>(editor, "txtEventEmailBody").Text = "New address [ip]";
				Field<Button>(editor, "btnEventSave").PerformClick();
			});
			Field<Button>(main, "btnAddEvent").PerformClick();
			Assert.AreEqual(1, list.Items.Count);
			// The row's columns are type, action and enabled. Email is saved because no other
			// action tab was chosen.
			Assert.AreEqual(new string[] { "OnIPChange", "email", "True" },
				new string[] { list.Items[0].Text, list.Items[0].SubItems[1].Text, list.Items[0].SubItems[2].Text });

			list.Items[0].Selected = true;
			WhenShown<frmEventEditor>(editor =>
			{
				Assert.AreEqual("New address [ip]", Field<TextBox>(editor, "txtEventEmailBody").Text);
				Assert.AreEqual(2, Field<ComboBox>(editor, "cboEventType").SelectedIndex);
				// Choosing the editor's third tab makes the saved action program, as the list
				// shows after the edit.
				Field<TabControl>(editor, "tbEventsControl").SelectedIndex = 2;
				Field<TextBox>(editor, "txtEventProgramFile").Text = "true";
				Field<Button>(editor, "btnEventSave").PerformClick();
			});
			Field<Button>(main, "btnEventEdit").PerformClick();
			Assert.AreEqual(1, list.Items.Count);
			Assert.AreEqual("program", list.Items[0].SubItems[1].Text);
			// Reloading from disk checks that the edit reached events.xml and not only the list.
			Events saved = new Events();
			saved.Load(Dir + "\\events.xml");
			Assert.AreEqual("true", saved[0].ProgramFileName);

			list.Items[0].Selected = true;
			Field<Button>(main, "btnEventDelete").PerformClick();
			Assert.AreEqual(0, list.Items.Count);
			saved.Load(Dir + "\\events.xml");
			Assert.AreEqual(0, saved.Count);
		}

		[Test]
		public void CancellingAFileBrowseKeepsTheEventsFiles()
		{
			frmEventEditor editor = new frmEventEditor();
			editor.Show();
			TextBox ftpFile = Field<TextBox>(editor, "txtEventFTPFile");
			TextBox programFile = Field<TextBox>(editor, "txtEventProgramFile");
			ftpFile.Text = "/tmp/ip.txt";
			programFile.Text = "true";
			// A leftover file name in the dialog must not be copied into the text boxes when the
			// browse is cancelled.
			Field<OpenFileDialog>(editor, "openFileDialog1").FileName = "stale";
			foreach (string browse in new string[] { "btnEventFTPFileBrowse_Click", "btnEventProgramFileBrowse_Click" })
			{
				// Registered again on each pass because the timer stops after its first match.
				// Both browses are expected to show a dialog with this title, and closing it
				// without a choice cancels it.
				WhenShown<Form>(dialog => dialog.Close(), dialog => dialog.Text == "Text file for FTP");
				Handler(editor, browse);
			}
			Assert.AreEqual("/tmp/ip.txt", ftpFile.Text);
			Assert.AreEqual("true", programFile.Text);
		}

		[Test]
		public void AnIPChangeSendsTheEmailWithTheIP()
		{
			UseWebDetection();
			Event mail = NewEvent(Event.EventTypeEnum.OnIPChange, Event.EventActionEnum.email, true);
			mail.SMTPServer = "localhost";
			mail.EmailAddressFrom = "client@example.com";
			mail.EmailAddressTo = "me@example.com";
			mail.EmailSubject = "New IP";
			// With web detection the body should arrive as "The address is now 127.0.0.1.".
			mail.EmailBody = "The address is now [ip].";
			mail.Save();

			syrerioWin core = StartCore();
			try
			{
				// Must report a change, because only an IP change runs the OnIPChange events.
				Assert.IsTrue(core.CheckForIPChange());
			}
			finally
			{
				core.Close();
			}
			string[] messages = Directory.GetFiles(Path.Combine(mailDir, "new"));
			Assert.AreEqual(1, messages.Length);
			string message = File.ReadAllText(messages[0]);
			StringAssert.Contains("Subject: New IP", message);
			StringAssert.Contains("The address is now 127.0.0.1.", message);
		}

		[Test]
		public void AFailedUpdateUploadsTheFileWithTheServicesFilled()
		{
			UseWebDetection();
			// The provider refuses this password, so the update ends in the failed list and
			// OnErrorUpdate events run.
			AddAccount("home", "wrong", "");
			string local = Path.Combine(Dir, "status.txt");
			File.WriteAllText(local, "IP [ip]\n[services]");
			Event upload = NewEvent(Event.EventTypeEnum.OnErrorUpdate, Event.EventActionEnum.ftp, true);
			upload.FTPServer = "localhost";
			upload.FTPUsername = "anonymous";
			upload.FTPPassword = "client@example.com";
			upload.FTPFileName = local;
			upload.FTPRemoteFileName = "status.txt";
			upload.Save();

			syrerioWin core = StartCore();
			try
			{
				// Detecting first gives the core the address that replaces [ip] in the uploaded
				// text.
				core.CheckForIPChange();
				core.Update(true, false);
			}
			finally
			{
				core.Close();
			}
			Assert.AreEqual("IP 127.0.0.1\nAccount home: update failed" + Environment.NewLine,
				File.ReadAllText(Path.Combine(ftpDir, "status.txt")));
		}

		[Test]
		public void RunEventsRunsOnlyTheEnabledEventsOfTheMatchingTypeAndLogsAFailure()
		{
			// touch creates a file named by its argument, so each event that runs leaves a mark
			// named by the fourth column.
			string marks = Path.Combine(Path.GetTempPath(), "marks-" + Guid.NewGuid());
			Directory.CreateDirectory(marks);
			// Columns are type, enabled, program and mark name. The first program cannot be
			// started, so it exercises the logged failure.
			string[,] events = {
				{ "OnUpdate", "True", "/nonexistent/program", "" },
				{ "OnUpdate", "True", "touch", "updated" },
				{ "OnUpdate", "False", "touch", "disabled" },
				{ "OnErrorUpdate", "True", "touch", "failed" },
				{ "OnIPChange", "True", "touch", "ipchange" } };
			for (int i = 0; i < events.GetLength(0); i++)
			{
				Event e = NewEvent((Event.EventTypeEnum)Enum.Parse(typeof(Event.EventTypeEnum), events[i, 0]), Event.EventActionEnum.program, bool.Parse(events[i, 1]));
				e.ProgramFileName = events[i, 2];
				e.ProgramArguments = Path.Combine(marks, events[i, 3]);
				e.Save();
			}
			// One successful service and an empty failed list, so only OnUpdate events qualify on
			// the first run.
			ArrayList services = new ArrayList();
			services.Add(AddAccount("home", Servers.Password, ""));

			// The first run skips the disabled row, the OnErrorUpdate row (its list is empty) and
			// OnIPChange (the lists are not null). It starts touch for "updated" and logs the
			// failure to start the first program.
			Event.RunEvents(services, new ArrayList(), "1.2.3.4", Dir + "\\events.xml");
			// Polled, because RunEvents starts touch without waiting for it.
			Assert.IsTrue(WaitFor(() => File.Exists(Path.Combine(marks, "updated"))));
			StringAssert.Contains("Event OnUpdate program failed", Log());

			// Null lists select only the OnIPChange events.
			Event.RunEvents(null, null, "1.2.3.4", Dir + "\\events.xml");
			Assert.IsTrue(WaitFor(() => File.Exists(Path.Combine(marks, "ipchange"))));
			// Across both runs only these two marks exist, so the disabled and failed rows never
			// ran.
			string[] ran = Array.ConvertAll(Directory.GetFiles(marks), Path.GetFileName);
			Array.Sort(ran);
			Assert.AreEqual(new string[] { "ipchange", "updated" }, ran);
		}
	}
}
