using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommonGUI;
using Microsoft.Win32;
using NUnit.Framework;

namespace D2P.Tests
{
	/// <summary>
	/// The start as D2P.exe runs it: each start in an application domain of its own whose settings
	/// file is a copy of D2P.exe.config, with the registration check, and what a close saves there
	/// read back by the next start.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class StartTests
	{
		const string Key = @"Software\Sony Calvalin\Disc2Phone";
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		string config;

		[SetUp]
		public void CopySettings()
		{
			config = Path.GetTempFileName();
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(StartTests).Assembly.Location), "D2P.exe.config"), config, true);
		}

		[TearDown]
		public void DeleteSettings()
		{
			File.Delete(config);
		}

		/// <summary>Runs body as a start of the program with the settings file config; returns the "result" it leaves.</summary>
		public static string InProgram(string config, CrossAppDomainDelegate body)
		{
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
			setup.ConfigurationFile = config;
			AppDomain domain = AppDomain.CreateDomain("D2P", null, setup);
			try
			{
				domain.DoCallBack(AsEntry);
				domain.DoCallBack(body);
				return (string)domain.GetData("result");
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public static void AsEntry()
		{
			// ResourceMgr.Main reads the entry assembly's resources; under the test host there is none
			typeof(ResourceMgr).GetField("entryMgr", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new ResourceMgr("Resources", typeof(MainForm).Assembly));
		}

		/// <summary>Nothing registered: the registration check asks at every start.</summary>
		static void Unregister()
		{
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(Key))
			{
				k.DeleteValue("key1", false);
			}
		}

		public static T Field<T>(object o, string name)
		{
			return (T)typeof(MainForm).GetField(name, Private).GetValue(o);
		}

		public static void Call(MainForm form, string name, params object[] args)
		{
			typeof(MainForm).GetMethod(name, Private).Invoke(form, args);
		}

		static void Result(string s)
		{
			AppDomain.CurrentDomain.SetData("result", s);
		}

		/// <summary>
		/// Runs the program's window; a user answers the registration dialog if it comes and closes
		/// the main window once it shows. Tells whether the dialog came and the window showed.
		/// </summary>
		static string Run(Action<Form> user)
		{
			MainForm form = new MainForm();
			RegForm regForm = Field<RegForm>(form, "regForm");
			bool asked = false, shown = false;
			int ticks = 0;
			form.Shown += delegate { shown = form.Visible; form.Close(); };
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				if (regForm.Visible)
				{
					asked = true;
					user(regForm);
				}
				if (++ticks > 300)
					Application.Exit();
			};
			timer.Start();
			Application.Run(form);
			timer.Dispose();
			return string.Format("asked={0} shown={1} closed={2}", asked, shown, form.IsDisposed);
		}

		/// <summary>A user's attempt to register; the dialog lets the user go on once its attempts are used up.</summary>
		static void Attempt(Form f)
		{
			f.Controls["textBoxEmail"].Text = "someone@example.com";
			((Button)f.Controls["buttonRegister"]).PerformClick();
		}

		static void Starts()
		{
			Unregister();
			string cancel = Run(delegate(Form f) { ((Button)f.Controls["buttonCancel"]).PerformClick(); });
			Result(cancel + "; " + Run(Attempt));
		}

		/// <summary>A start without an entry assembly (a new application domain has none).</summary>
		static void WithoutEntryAssembly()
		{
			ResourceMgr.Init();
			Result(ResourceMgr.Main.Localized("Disc2Phone") + " " + ResourceMgr.Common.Localized("Cancel"));
		}

		[Test]
		public void LookupsGiveTheKeyWithoutResources()
		{
			// CommonGUI carries no resource set of its own
			Assert.AreEqual("Disc2Phone Cancel", InProgram(config, WithoutEntryAssembly));
		}

		[Test]
		public void RegistrationComesFirst()
		{
			Assert.AreEqual("asked=True shown=False closed=True; asked=True shown=True closed=True", InProgram(config, Starts));
		}

		/// <summary>The window shown, once a user has used up the registration dialog's attempts.</summary>
		public static MainForm Shown()
		{
			Unregister();
			MainForm form = new MainForm();
			RegForm regForm = Field<RegForm>(form, "regForm");
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				if (regForm.Visible)
					Attempt(regForm);
			};
			timer.Start();
			form.Show();
			timer.Dispose();
			return form;
		}

		static void Mouse(MainForm form, string handler, Point screen)
		{
			Cursor.Position = screen;
			Call(form, handler, form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		}

		static string Kept(MainForm form)
		{
			return string.Format("{0} {1} {2} {3}", Field<Control>(form, "bitRateButton").Text,
				Field<Splitter>(form, "sourceSplitter").SplitPosition, Field<Splitter>(form, "transferSplitter").SplitPosition, form.Bounds);
		}

		static void ChangeAndClose()
		{
			MainForm form = Shown();
			ContextMenu bitrateMenu = Field<ContextMenu>(form, "bitrateMenu");
			Call(form, "bitrateMenuItem_Click", bitrateMenu.MenuItems[4], EventArgs.Empty);

			// The size grip dragged 100 right and 30 down, then maximised and restored
			Size size = form.Size;
			Point start = form.Location;
			Control grip = Field<Control>(form, "sizeButton");
			Point p = grip.PointToScreen(new Point(grip.Width / 2, grip.Height / 2));
			Mouse(form, "MainForm_MouseMove", p);
			Mouse(form, "MainForm_MouseDown", p);
			Mouse(form, "MainForm_MouseMove", p + new Size(100, 30));
			Mouse(form, "MainForm_MouseUp", p + new Size(100, 30));
			bool grown = form.Size == size + new Size(100, 30);
			Call(form, "maxButton_Click", form, EventArgs.Empty);
			bool filled = form.Bounds == Screen.FromControl(form).WorkingArea;
			Call(form, "maxButton_Click", form, EventArgs.Empty);

			// The title bar dragged 40 right and 20 down
			Control bar = Field<Control>(form, "dragButton");
			p = bar.PointToScreen(new Point(bar.Width / 2, bar.Height / 2));
			Mouse(form, "dragButton_MouseDown", p);
			Mouse(form, "dragButton_MouseMove", p + new Size(40, 20));
			Mouse(form, "dragButton_MouseUp", p + new Size(40, 20));
			bool moved = form.Location == start + new Size(40, 20);

			// A phone pane wider than the window's first size leaves room for
			Field<Splitter>(form, "sourceSplitter").SplitPosition = 280;
			Field<Splitter>(form, "transferSplitter").SplitPosition = 400;
			Result(string.Format("grown={0} filled={1} moved={2} {3}", grown, filled, moved, Kept(form)));
			form.Close();
		}

		static void Restarted()
		{
			MainForm form = Shown();
			Result(Kept(form));
			form.Close();
		}

		[Test]
		public void SettingsKeptFromCloseToStart()
		{
			string before = InProgram(config, ChangeAndClose);
			StringAssert.StartsWith("grown=True filled=True moved=True 192 kbps 280 400 ", before);
			Assert.AreEqual(before.Substring("grown=True filled=True moved=True ".Length), InProgram(config, Restarted));
		}
	}
}
