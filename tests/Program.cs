using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using syrerio;

namespace ClientTests
{
	/// <summary>
	/// Runs NUnit on this assembly from its own folder, which holds the program's files, so that
	/// Application.StartupPath is that folder as it is for the program.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			string[] runnerArgs = new string[args.Length + 1];
			runnerArgs[0] = Assembly.GetExecutingAssembly().Location;
			args.CopyTo(runnerArgs, 1);
			return NUnit.ConsoleRunner.Runner.Main(runnerArgs);
		}
	}

	/// <summary>
	/// Starts the stand-in provider (stubs/provider.py) for the whole run.
	/// </summary>
	[SetUpFixture]
	public class Servers
	{
		public const string User = "user";
		public const string Password = "secret";
		public const string Host = "home.example.net";
		static Process provider;

		public static string Root
		{
			get
			{
				string dir = Application.StartupPath;
				while (!Directory.Exists(Path.Combine(dir, "stubs")))
				{
					dir = Path.GetDirectoryName(dir);
				}
				return dir;
			}
		}

		[SetUp]
		public void StartProvider()
		{
			provider = Start("python3", Root + "/stubs/provider.py " + User + ":" + Password + ":" + Host);
			WaitForPort(8245);
		}

		[TearDown]
		public void StopProvider()
		{
			Stop(provider);
		}

		public static Process Start(string file, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo(file, arguments);
			info.UseShellExecute = false;
			return Process.Start(info);
		}

		public static void Stop(Process process)
		{
			process.Kill();
			process.WaitForExit();
		}

		public static void WaitForPort(int port)
		{
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			Assert.Fail("Nothing listens on port " + port);
		}
	}

	/// <summary>
	/// Each test starts from the shipped config.xml and events.xml in the program's folder, with
	/// that folder as the current one (the program is started from its folder), and ends with
	/// every form closed so that the UDP ports are free again.
	/// </summary>
	public abstract class ProgramTest
	{
		protected static readonly string Dir = Application.StartupPath;
		protected static readonly string ConfigFile = Dir + "\\config.xml";

		[SetUp]
		public void RestoreShippedFiles()
		{
			Environment.CurrentDirectory = Dir;
			foreach (string name in new string[] { "config.xml", "events.xml" })
			{
				File.Copy(Path.Combine(Servers.Root, "Client_GUI/" + name), Path.Combine(Dir, name), true);
			}
			File.Delete("log.txt");
			File.Delete("background.bmp");
		}

		[TearDown]
		public void CloseForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			forms.Reverse();
			foreach (Form form in forms)
			{
				form.Close();
			}
			Application.DoEvents();
		}

		/// <summary>Reads log.txt while the core may be writing to it.</summary>
		protected static string Log()
		{
			if (!File.Exists("log.txt"))
			{
				return "";
			}
			using (StreamReader reader = new StreamReader(new FileStream("log.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				return reader.ReadToEnd();
			}
		}

		protected static void Prefs(Action<AppConfig> change)
		{
			AppConfig config = new AppConfig(ConfigFile);
			config.Load();
			change(config);
			config.Save();
		}

		/// <summary>Web detection through the stand-in's page always finds 127.0.0.1.</summary>
		protected static void UseWebDetection()
		{
			Prefs(c => { c.IPDetectMethod = AppConfig.IPDetectMethodTypes.WEB; c.WebDetectURL = "http://localhost:8245/ip"; });
		}

		protected static ServiceConfig AddAccount(string name, string password, string lastIP)
		{
			ServiceConfig account = new ServiceConfig(ConfigFile);
			account.name = name;
			account.fileName = "HttpUpdate.Svc";
			account.description = "Account " + name;
			account.active = true;
			account.status = "";
			account.username = Servers.User;
			account.password = password;
			account.lastIP = lastIP;
			account.lastReport = "";
			account.lastUpdate = new DateTime(2026, 1, 1);
			_Attribute host = new _Attribute();
			host.name = "hostname";
			host.value = Servers.Host;
			account.Attributes.Add(host);
			Assert.IsTrue(account.Save());
			return account;
		}

		protected static ServiceConfig LoadAccount(string name)
		{
			ServiceConfig account = new ServiceConfig(ConfigFile);
			account.Load(name);
			return account;
		}

		/// <summary>Shows the main window as Main does after the trial check, once the core has answered.</summary>
		protected static Client_GUI.frmMain ShowMain()
		{
			Client_GUI.frmMain main = new Client_GUI.frmMain();
			main.Show();
			Assert.IsTrue(WaitFor(() => Field<Label>(main, "lblHostName").Text.Length > 0), "the core did not answer");
			return main;
		}

		protected static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
		}

		/// <summary>Calls a form's event handler as its control would.</summary>
		protected static void Handler(object owner, string name)
		{
			owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
		}

		protected static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (condition())
				{
					return true;
				}
				Thread.Sleep(20);
			}
			return condition();
		}

		protected static T OpenForm<T>(Func<T, bool> match = null) where T : Form
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form is T && form.Visible && (match == null || match((T)form)))
				{
					return (T)form;
				}
			}
			return null;
		}

		/// <summary>
		/// Acts on the next form of type T (that match accepts, if given) once it is shown, from
		/// inside the modal loop of the ShowDialog call that the test makes next.
		/// </summary>
		protected static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				T form = OpenForm<T>(match);
				if (form != null)
				{
					timer.Stop();
					act(form);
				}
			};
			timer.Start();
		}
	}
}
