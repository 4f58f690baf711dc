/*
 * Runs the alert, registration, About and Options dialogs against a local HTTP server on port
 * 8799. The server is started once for the fixture, and the setup writes its address into the
 * registry values AlertURL and RegistrationURL. The tests read the server's request log to check
 * what was fetched. Tests that need the main window run through TrackListTests.Run and pass their
 * string back through the AppDomain's "result" data. The teardown stops the server, then restores
 * or removes the registry values it found.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommonGUI;
using Microsoft.Win32;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// The dialogs against the stand-in alert and registration server: the alert AlertForm picks, the
	/// registration refusal and the options checks of each field.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class DialogTests
	{
		const string Key = @"Software\Sony Calvalin\Disc2Phone";
		const string Root = "http://127.0.0.1:8799/";
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		HttpListener server;
		/// <summary>
		/// The server writes to this log from its own thread, so the log is wrapped in
		/// TextWriter.Synchronized before it is handed over.
		/// </summary>
		StringWriter log = new StringWriter();
		/// <summary>
		/// GetTempFileName creates the file empty; each alert test writes its own alert list into
		/// it.
		/// </summary>
		string alertFile = Path.GetTempFileName();
		object oldAlertURL, oldRegistrationURL;

		[OneTimeSetUp]
		public void StartServer()
		{
			StartTests.AsEntry();
			server = StandIn.StandInServer.Start(alertFile, "8799", TextWriter.Synchronized(log));
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Key))
			{
				oldAlertURL = k.GetValue("AlertURL");
				oldRegistrationURL = k.GetValue("RegistrationURL");
				k.SetValue("AlertURL", Root + "alerts");
				k.SetValue("RegistrationURL", Root + "register");
			}
		}

		[OneTimeTearDown]
		public void StopServer()
		{
			server.Stop();
			File.Delete(alertFile);
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Key))
			{
				Restore(k, "AlertURL", oldAlertURL);
				Restore(k, "RegistrationURL", oldRegistrationURL);
			}
		}

		static void Restore(RegistryKey k, string name, object value)
		{
			// A null value means the name was absent before, so it is deleted again, with no error
			// if it is already gone.
			if (value != null)
				k.SetValue(name, value);
			else
				k.DeleteValue(name, false);
		}

		static string ChosenAlert()
		{
			using (AlertForm form = new AlertForm("", 0))
			{
				// Returns null when there is no alert to show; otherwise the private alertMgr's
				// URLToShow is read through reflection.
				if (!form.CheckForAlerts())
					return null;
				object mgr = typeof(AlertForm).GetField("alertMgr", Private).GetValue(form);
				return (string)mgr.GetType().GetProperty("URLToShow").GetValue(mgr, null);
			}
		}

		/// <summary>
		/// Starts the window, whose startup timer shows the chosen alert on the alert thread, and gives
		/// the alert's text half a second after its page came.
		/// </summary>
		static void ShownAlert()
		{
			MainForm form = StartTests.Shown();
			AlertForm alert = StartTests.Field<AlertForm>(form, "alertForm");
			// Reads the page text on the alert form's own thread through Invoke. The text counts
			// as empty until that form has a handle.
			Func<string> text = () => alert.IsHandleCreated ? (string)alert.Invoke((Func<string>)(() => alert.Controls["webBrowseCtrl"].Controls[0].Text)) : "";
			// Waits until the text is neither empty nor still starting with the server address. It
			// then waits half a second more, so that any repeated fetch of the page would reach
			// the log.
			TrackListTests.Pump(() => text() != "" && !text().StartsWith(Root));
			DateTime came = DateTime.Now;
			TrackListTests.Pump(() => DateTime.Now > came.AddMilliseconds(500));
			AppDomain.CurrentDomain.SetData("result", text());
			alert.Invoke((MethodInvoker)alert.Close);
			form.Close();
		}

		static void ChosenInProgram()
		{
			AppDomain.CurrentDomain.SetData("result", ChosenAlert());
		}

		static void Chattr(string flag, string dir)
		{
			// chattr +i marks the directory immutable and -i clears it. WaitForExit ensures the
			// change is done before going on.
			Process.Start("chattr", flag + " \"" + dir + "\"").WaitForExit();
		}

		/// <summary>
		/// The alert chosen for a user who may not write the machine-wide key: a start whose registry
		/// (MONO_REGISTRY_PATH) holds the alert address in a key that can't be written.
		/// </summary>
		static string ChosenWithoutRights(string name)
		{
			string registry = Path.Combine(Path.GetTempPath(), name), key = Path.Combine(registry, "LocalMachine/software/sony calvalin/disc2phone");
			Directory.CreateDirectory(key);
			// The key is laid out as a directory holding a values.xml file, and this one holds
			// only AlertURL.
			File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"AlertURL\" type=\"string\">" + Root + "alerts</value></values>");
			Chattr("+i", key);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			try
			{
				// MONO_REGISTRY_PATH is cleared in the finally block. After that the key is made
				// writable again, so the directory can be deleted.
				return TrackListTests.Run(ChosenInProgram);
			}
			finally
			{
				Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
				Chattr("-i", key);
				Directory.Delete(registry, true);
			}
		}

		[Test]
		public void AlertNewThenDueAgain()
		{
			// A fresh GUID keeps the ids apart from alerts recorded by earlier runs. page points
			// at /alerts with a query string, which the server answers with the alert file itself.
			string a = "t" + Guid.NewGuid().ToString("N"), b = a + "b", c = a + "c", page = Root + "alerts?page=" + a;
			// deltatime 0:01:00:00 is one hour. c has a file URL, and the assertions expect a, the
			// first alert with a web address, to be picked.
			File.WriteAllText(alertFile, "<alerts deltatime=\"0:01:00:00\">"
				+ "<alert><id>" + c + "</id><name>c</name><URL>file:///etc/hosts</URL></alert>"
				+ "<alert><id>" + a + "</id><name>a</name><URL>" + page + "</URL></alert>"
				+ "<alert><id>" + b + "</id><name>b</name><URL>" + Root + b + "</URL></alert></alerts>");
			try
			{
				Assert.AreEqual(page, ChosenWithoutRights(a), "shown to a user who can't keep its time");
				// The expected text is the alert file's element text run together, because the
				// page shown is the alert list itself.
				Assert.AreEqual(c + "cfile:///etc/hosts" + a + "a" + page + b + "b" + Root + b, TrackListTests.Run(ShownAlert), "the first new web alert's page, once");
				// Splitting the log on the request line and subtracting one counts how often the
				// page was fetched.
				Assert.AreEqual(1, log.ToString().Split(new[] { "GET /alerts?page=" + a + " " }, StringSplitOptions.None).Length - 1, "its page fetched once");
				Assert.AreEqual(Root + b, ChosenAlert(), "a was shown, b is still new");
				Assert.IsNull(ChosenAlert(), "both shown within the hour");
				using (RegistryKey k = Registry.LocalMachine.OpenSubKey(Key + @"\Alerts", true))
					k.SetValue(a, DateTime.Now.AddHours(-2));
				Assert.AreEqual(page, ChosenAlert(), "a is due again");
			}
			finally
			{
				using (RegistryKey k = Registry.LocalMachine.OpenSubKey(Key + @"\Alerts", true))
				{
					k.DeleteValue(a, false);
					k.DeleteValue(b, false);
				}
			}
		}

		[Test]
		public void RegistrationRefused()
		{
			using (RegForm form = new RegForm("", 0))
			{
				Control email = form.Controls["textBoxEmail"], problem = form.Controls["labelProblem"];
				Control register = form.Controls["buttonRegister"];
				MethodInfo click = typeof(RegForm).GetMethod("buttonRegister_Click", Private);
				email.Text = "no address";
				// The handler is private, so the click is made through reflection, with the button
				// as sender.
				click.Invoke(form, new object[] { register, EventArgs.Empty });
				Assert.AreEqual(ResourceMgr.Main.Localized("Please enter a valid E-mail address."), problem.Text);
				email.Text = "someone@example.com";
				// The server answers every registration with a line that has no activation code,
				// and the first two attempts show the first connection message.
				for (int i = 0; i < 2; i++)
				{
					click.Invoke(form, new object[] { register, EventArgs.Empty });
					Assert.AreEqual(ResourceMgr.Main.Localized("CouldNotConnectRegistrationServer"), problem.Text);
				}
				StringAssert.Contains("/register?", log.ToString());
				// The address travels in the query string URL-encoded, with @ written as %40.
				StringAssert.Contains("email=someone%40example.com", log.ToString());
				click.Invoke(form, new object[] { register, EventArgs.Empty });
				// The third refusal changes the message and turns the button into Continue,
				// without closing the dialog.
				Assert.AreEqual(ResourceMgr.Main.Localized("CouldNotConnectRegistrationServer2"), problem.Text);
				Assert.AreEqual(ResourceMgr.Main.Localized("Continue"), register.Text);
				Assert.AreEqual(DialogResult.None, form.DialogResult);
				click.Invoke(form, new object[] { register, EventArgs.Empty });
				Assert.AreEqual(DialogResult.OK, form.DialogResult, "Continue lets the user go on");
				Assert.IsFalse(form.IsRegistered());
			}
		}

		static void About()
		{
			MainForm form = TrackListTests.Window();
			string shown = "";
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			// The menu click below opens the About box and returns only after the box is closed.
			// Meanwhile this timer ticks in that box's message loop. It finds the visible
			// AboutForm, records its two version labels and its link text, clicks the link and
			// presses OK.
			timer.Tick += delegate
			{
				Form about = null;
				foreach (Form f in Application.OpenForms)
					if (f is AboutForm && f.Visible)
						about = f;
				if (about == null)
					return;
				timer.Stop();
				LinkLabel link = (LinkLabel)about.Controls["sonyLink"];
				shown = about.Controls["verlabel"].Text + "|" + about.Controls["graceVerLabel"].Text + "|" + link.Text;
				typeof(AboutForm).GetMethod("sonyLink_LinkClicked", Private).Invoke(about, new object[] { link, new LinkLabelLinkClickedEventArgs(link.Links[0]) });
				((Button)about.Controls["OKButton"]).PerformClick();
			};
			timer.Start();
			StartTests.Call(form, "aboutMenuItem_Click", form, EventArgs.Empty);
			timer.Dispose();
			AppDomain.CurrentDomain.SetData("result", shown);
			form.Close();
		}

		[Test]
		public void AboutShowsVersionsAndOpensItsLink()
		{
			string shellLog = Path.GetTempFileName();
			// D2P_SHELL_LOG names the file where the program records its shell-open calls.
			// Clicking the link must write exactly one line there, "ShellExecuteW open" followed
			// by the link text.
			Environment.SetEnvironmentVariable("D2P_SHELL_LOG", shellLog);
			try
			{
				string[] shown = TrackListTests.Run(About).Split('|');
				Assert.AreEqual(typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, shown[0]);
				Assert.AreEqual(new CDDBCONTROLLib.CDDBControlClass().Version, shown[1]);
				Assert.AreEqual("ShellExecuteW open " + shown[2] + "\n", File.ReadAllText(shellLog));
			}
			finally
			{
				Environment.SetEnvironmentVariable("D2P_SHELL_LOG", null);
				File.Delete(shellLog);
			}
		}

		[Test]
		public void OptionsCheckEachField()
		{
			NameValueCollection settings = new NameValueCollection();
			settings["proxyServerHost"] = "";
			settings["proxyServerPort"] = "0";
			settings["cddbLookupTimeout"] = "5000";
			settings["enableCDDBLookup"] = "True";
			settings["warningMessages"] = "True";
			settings["useRegionalOptionsForUICulture"] = "False";
			using (OptionsForm form = new OptionsForm())
			{
				form.ConfigSettings = settings;
				form.Show();
				Application.DoEvents();
				Button ok = (Button)form.Controls["okButton"];
				Control error = form.Controls["errorMsgLabel"];
				string timeout = "Timeout must be greater than zero and less than 30 seconds.";
				// Each case gives a text box, a bad value and the message that value must raise.
				// 65536 is one past the highest TCP port, and a name under .invalid never
				// resolves. After each case the old text and an empty error label are put back, so
				// only one field is wrong at a time.
				string[][] cases = {
					new[] { "webProxyTextBox", "no-such-host.invalid", "Invalid web proxy host name" },
					new[] { "webProxyPortTextBox", "65536", "Invalid web proxy port" },
					new[] { "timeoutTextBox", "30", timeout },
					new[] { "timeoutTextBox", "0", timeout } };
				foreach (string[] c in cases)
				{
					Control box = form.Controls.Find(c[0], true)[0];
					string old = box.Text;
					box.Text = c[1];
					ok.PerformClick();
					Assert.AreEqual(ResourceMgr.Main.Localized(c[2]), error.Text, c[0] + " " + c[1]);
					Assert.AreEqual(DialogResult.None, form.DialogResult, c[0] + " " + c[1]);
					box.Text = old;
					error.Text = "";
				}
				// 29 seconds is accepted and stored in milliseconds, like the 5000 given at the
				// start.
				form.Controls.Find("timeoutTextBox", true)[0].Text = "29";
				((CheckBox)form.Controls.Find("regionalOptionsCheckBox", true)[0]).Checked = true;
				ok.PerformClick();
				Assert.AreEqual("", error.Text);
				Assert.AreEqual(DialogResult.OK, form.DialogResult);
				form.Close();
				Assert.AreEqual("29000", settings["cddbLookupTimeout"], "OK stores the settings");
				Assert.AreEqual("True", settings["useRegionalOptionsForUICulture"], "and the regional options");
			}
		}
	}
}
