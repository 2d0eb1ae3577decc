using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;
using syrerio;

namespace ClientTests
{
	/// <summary>
	/// The program started as a user starts it, from a copy of its folder, typed into with
	/// xdotool on the X display the tests run on.
	/// </summary>
	[TestFixture]
	public class StartTests : ProgramTest
	{
		static int Xdotool(string arguments)
		{
			Process process = Servers.Start("xdotool", arguments);
			process.WaitForExit();
			return process.ExitCode;
		}

		/// <summary>Waits for the window, then a second more for it to take the keyboard focus.</summary>
		static bool WaitForWindow(string name)
		{
			bool shown = WaitFor(() => Xdotool("search --name \"" + name + "\"") == 0, 30000);
			System.Threading.Thread.Sleep(1000);
			return shown;
		}

		[Test]
		public void TheRefusedTrialCheckShowsTheRegistrationFormAgainUntilItIsLeft()
		{
			string folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(Dir))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			}
			ProcessStartInfo info = new ProcessStartInfo("mono", "Client_GUI.exe");
			info.UseShellExecute = false;
			info.WorkingDirectory = folder;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			Process program = Process.Start(info);
			try
			{
				Assert.IsTrue(WaitForWindow("Trial Registration"));
				Xdotool("type --delay 20 me@example.com");
				Xdotool("key Tab");
				Xdotool("type --delay 20 CODE-1");
				Xdotool("key Return");
				Assert.IsTrue(WaitForWindow("Edition Trial"));
				AppConfig config = new AppConfig(Path.Combine(folder, "config.xml"));
				config.Load();
				Assert.AreEqual("me@example.com", config.TrialEmail);
				Assert.AreEqual("CODE-1", config.TrialCode);

				Xdotool("key Return");
				Assert.IsTrue(WaitForWindow("Trial Registration"));
				Xdotool("key Escape");
				Assert.IsTrue(program.WaitForExit(15000));
				StringAssert.DoesNotContain("service has started", File.ReadAllText(Path.Combine(folder, "log.txt")));
			}
			finally
			{
				if (!program.HasExited)
				{
					program.Kill();
				}
			}
		}
	}
}
