/*
 * Drives the account forms the way a user would, through their private controls and handlers, and
 * checks both the lists on screen and what is written to the config file. One test takes an
 * account with a password through add, edit and delete. One saves and deletes an account whose
 * name holds quote characters. One checks that the provider's web link is handed to the browser
 * found on PATH.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;
using syrerio;
using Client_GUI;

namespace ClientTests
{
	/// <summary>
	/// The Accounts tab: frmServiceConfig with the provider definitions found and
	/// frmServiceConfigUpdate for each property, as a user goes through them.
	/// </summary>
	[TestFixture]
	public class AccountsTests : ProgramTest
	{
		/// <summary>
		/// Selects the row and runs the list's double-click handler to open the property editor. It
		/// then lets the caller change that editor and presses its Save, which writes the value
		/// back into the row.
		/// </summary>
		static void EditProperty(frmServiceConfig form, int row, Action<frmServiceConfigUpdate> edit)
		{
			ListView properties = Field<ListView>(form, "lstServiceConfig");
			properties.Items[row].Selected = true;
			Handler(form, "lstServiceConfig_DoubleClick");
			frmServiceConfigUpdate update = OpenForm<frmServiceConfigUpdate>();
			edit(update);
			Field<Button>(update, "btnSave").PerformClick();
		}

		static string StoredPassword()
		{
			XmlDocument config = new XmlDocument();
			config.Load(ConfigFile);
			// Reads the first stored account's password text straight from the XML, without
			// decrypting it, so the test can check that the plain password is absent.
			return config.SelectSingleNode("/config/services/service/password").InnerText;
		}

		[Test]
		public void AddEditAndDeleteAnAccountWithItsPasswordEncrypted()
		{
			frmMain main = ShowMain();
			Field<TabControl>(main, "tabControl1").SelectedIndex = 1;
			Field<Button>(main, "btnAdd").PerformClick();
			frmServiceConfig add = OpenForm<frmServiceConfig>();
			ComboBox definitions = Field<ComboBox>(add, "cboServices");
			Assert.AreEqual(new object[] { "HttpUpdate.Svc" }, new System.Collections.ArrayList(definitions.Items).ToArray());
			definitions.SelectedIndex = 0;
			add.txtServiceDesc.Text = "My home";
			Field<CheckBox>(add, "chkPluginActive").Checked = true;

			ListView properties = Field<ListView>(add, "lstServiceConfig");
			// The row numbers used below depend on this order: user at 0, Password at 1, hostname
			// at 2 and wildcard at 3.
			Assert.AreEqual("Password", properties.Items[1].Text);
			Assert.AreEqual("wildcard", properties.Items[3].Text);
			EditProperty(add, 0, u => Field<TextBox>(u, "txtValue").Text = Servers.User);
			EditProperty(add, 1, u =>
			{
				Assert.AreEqual('*', Field<TextBox>(u, "txtValue").PasswordChar);
				Field<TextBox>(u, "txtValue").Text = Servers.Password;
			});
			EditProperty(add, 2, u => Field<TextBox>(u, "txtValue").Text = Servers.Host);
			EditProperty(add, 3, u =>
			{
				ComboBox options = Field<ComboBox>(u, "cboValue");
				// The wildcard row starts empty, so the editor shows the default option. Index 1
				// picks the next option, which is stored as "ON".
				Assert.AreEqual("Leave unchanged", options.Text);
				options.SelectedIndex = 1;
			});
			// The list holds only the placeholder, while the real password goes to the form's
			// password field and from there to the file.
			Assert.AreEqual("{Encrypted}", properties.Items[1].SubItems[1].Text);
			Field<Button>(add, "btnSaveService").PerformClick();

			ListView accounts = Field<ListView>(main, "lstAccounts");
			Assert.AreEqual(1, accounts.Items.Count);
			Assert.AreEqual("My home", accounts.Items[0].Text);
			ServiceConfig saved = LoadAccount(accounts.Items[0].Tag.ToString());
			Assert.AreEqual(Servers.Password, saved.password);
			Assert.AreEqual(Servers.Host, saved.Attributes.FindByName("hostname").value);
			Assert.AreEqual("ON", saved.Attributes.FindByName("wildcard").value);
			string encrypted = StoredPassword();
			StringAssert.DoesNotContain(Servers.Password, encrypted);

			accounts.Items[0].Selected = true;
			Field<Button>(main, "btnEdit").PerformClick();
			frmServiceConfig edit = OpenForm<frmServiceConfig>();
			properties = Field<ListView>(edit, "lstServiceConfig");
			Assert.AreEqual(Servers.User, properties.Items[0].SubItems[1].Text);
			Assert.AreEqual("{Encrypted}", properties.Items[1].SubItems[1].Text);
			Assert.AreEqual("ON", properties.Items[3].SubItems[1].Text);
			// The stored value "ON" shows as the option text "On" when edited again.
			EditProperty(edit, 3, u => Assert.AreEqual("On", Field<ComboBox>(u, "cboValue").Text));
			edit.txtServiceDesc.Text = "My house";
			Field<Button>(edit, "btnSaveService").PerformClick();
			Assert.AreEqual("My house", accounts.Items[0].Text);
			// Saving the edited account without touching its password keeps the password.
			Assert.AreEqual(Servers.Password, LoadAccount(saved.name).password);

			accounts.Items[0].Selected = true;
			Field<Button>(main, "btnDelete").PerformClick();
			Assert.AreEqual(0, accounts.Items.Count);
			// Deleting through the list also removes the account from the config file.
			Assert.AreEqual(0, new ServiceConfigs(ConfigFile).Count);
		}

		[Test]
		public void AnAccountWithQuotesInItsNameSavesItsChangedDefinitionAndDeletes()
		{
			// The name holds both an apostrophe and a double quote, and every step below finds the
			// account by that name.
			string name = "Bob's \"home\"";
			AddAccount(name, Servers.Password, "");
			ServiceConfig account = LoadAccount(name);
			Assert.AreEqual("Account " + name, account.description);
			account.fileName = "Other.Svc";
			Assert.IsTrue(account.Save());
			Assert.AreEqual("Other.Svc", LoadAccount(name).fileName);
			Assert.AreEqual(1, new ServiceConfigs(ConfigFile).Count);
			Assert.IsTrue(account.Delete(name));
			Assert.AreEqual(0, new ServiceConfigs(ConfigFile).Count);
		}

		[Test]
		public void TheProvidersWebLinkOpensInTheBrowser()
		{
			// The link click is expected to launch a script named IExplore from this fresh folder,
			// put first on PATH. The script writes its arguments to a file named opened.
			string bin = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid());
			Directory.CreateDirectory(bin);
			File.WriteAllText(Path.Combine(bin, "IExplore"), "#!/bin/sh\necho \"$@\" > \"" + bin + "/opened\"\n");
			Servers.Start("chmod", "+x " + bin + "/IExplore").WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			try
			{
				frmServiceConfig form = new frmServiceConfig();
				form.ServiceName = "";
				form.Show();
				Field<ComboBox>(form, "cboServices").SelectedIndex = 0;
				LinkLabel link = Field<LinkLabel>(form, "lblPlugInWeb");
				Assert.AreEqual("http://localhost:8245/", link.Text);

				form.GetType().GetMethod("lblPlugInWeb_LinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(form, new object[] { link, new LinkLabelLinkClickedEventArgs(link.Links[0]) });
				Assert.IsTrue(WaitFor(() => File.Exists(bin + "/opened")));
				Assert.AreEqual("http://localhost:8245/\n", File.ReadAllText(bin + "/opened"));
			}
			finally
			{
				// PATH is restored even when an assert fails, so later tests do not pick up the
				// script.
				Environment.SetEnvironmentVariable("PATH", path);
			}
		}
	}
}
