/*
 * A modal registration dialog that asks for an e-mail address, sends it with product details to a
 * registration server named in the registry, and saves the activation code under the local-machine
 * registry key when the server's reply contains the expected code. The nested RegHelper class does
 * all registry, validation and network work, while the form counts attempts and decides the dialog
 * result. Callers can use IsRegistered to check the stored code before showing the dialog; the
 * proxy settings given to the constructor apply to every server request.
 */
namespace D2P
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.Diagnostics;
	using System.Text.RegularExpressions;
	using System.Net;
	using Microsoft.Win32;

	public class RegForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxSonyLogo;
		private System.Windows.Forms.Button buttonPrivacyPolicy;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label labelProblem;
		private System.Windows.Forms.Label labelDividerLine;
        private System.Windows.Forms.RichTextBox richTextBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//==============================================
		private RegHelper regHelper = null;
		/// <summary>
		/// Counts the current Register click, starting at 1, so failures on clicks 1 and 2 show a
		/// retry message and the third shows the final message.
		/// </summary>
		private int registerAttempts = 1;
		/// <summary>
		/// Static, so every RegForm instance shares the same limit of three attempts.
		/// </summary>
		private static int attemptAllowed = 3;
		//==============================================

		public RegForm(string proxyHost, int proxyPort)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//==============================================
			regHelper = new RegHelper(proxyHost, proxyPort);
			//==============================================
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call from Dispose, not one from the finalizer, releases the designer
			// container.
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegForm));
			this.pictureBoxSonyLogo = new System.Windows.Forms.PictureBox();
			this.buttonPrivacyPolicy = new System.Windows.Forms.Button();
			this.labelEmail = new System.Windows.Forms.Label();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelProblem = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.labelDividerLine = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pictureBoxSonyLogo
            // 
            resources.ApplyResources(this.pictureBoxSonyLogo, "pictureBoxSonyLogo");
            this.pictureBoxSonyLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxSonyLogo.BackgroundImage")));
            this.pictureBoxSonyLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSonyLogo.Image")));
            this.pictureBoxSonyLogo.Name = "pictureBoxSonyLogo";
            this.pictureBoxSonyLogo.TabStop = false;
            // 
            // buttonPrivacyPolicy
            // 
            resources.ApplyResources(this.buttonPrivacyPolicy, "buttonPrivacyPolicy");
            this.buttonPrivacyPolicy.Name = "buttonPrivacyPolicy";
            this.buttonPrivacyPolicy.Click += new System.EventHandler(this.buttonPrivacyPolicy_Click);
            // 
            // labelEmail
            // 
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelEmail.Name = "labelEmail";
            // 
            // buttonRegister
            // 
            resources.ApplyResources(this.buttonRegister, "buttonRegister");
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxEmail.Name = "textBoxEmail";
            // 
            // labelProblem
            // 
            resources.ApplyResources(this.labelProblem, "labelProblem");
            this.labelProblem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelProblem.ForeColor = System.Drawing.Color.Red;
            this.labelProblem.Name = "labelProblem";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // labelDividerLine
            // 
            this.labelDividerLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.labelDividerLine, "labelDividerLine");
            this.labelDividerLine.Name = "labelDividerLine";
            // 
            // RegForm
            // 
            this.AcceptButton = this.buttonRegister;
            resources.ApplyResources(this, "$this");
            this.AutoScroll = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelDividerLine);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRegister);
            this.Controls.Add(this.buttonPrivacyPolicy);
            this.Controls.Add(this.pictureBoxSonyLogo);
            this.Controls.Add(this.labelProblem);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

		}
		#endregion
		//============================================
		public bool IsRegistered()
		{
			// Reads the saved code from the registry on each call, so it reflects any code written
			// by an earlier successful registration.
			return regHelper.IsRegistered();
		}
		
		private void buttonRegister_Click(object sender, System.EventArgs e)
		{
			// With three allowed attempts, the fourth click (count 4) sets OK; the dialog then
			// closes when the handler returns, letting the user continue unregistered.
			if(registerAttempts > attemptAllowed)
			{
				DialogResult = DialogResult.OK;
			}

			// A bad address shows a message and returns without using up an attempt.
			if(!regHelper.IsEmailValid(textBoxEmail.Text))
			{
				labelProblem.Text = CommonGUI.ResourceMgr.Main.Localized("Please enter a valid E-mail address.");
				labelProblem.Visible = true;
				return;
			}
			labelProblem.Visible = false;

			// A null or empty reply, whether from a missing server URL, a timeout or an error,
			// falls through and counts as a failed attempt.
			string rep = regHelper.GetActivationCode(textBoxEmail.Text);
			if(rep != null && rep.Length > 0)
			{
				if(regHelper.IsActivationCodeValid(rep))
				{
					// Stores the expected code itself rather than the raw server reply, so the
					// stored value always passes IsActivationCodeValid later.
					this.regHelper.WriteActivationCode(this.regHelper.ValidCode());
					this.DialogResult = DialogResult.OK;
					return;
				}
			}
			if(registerAttempts < attemptAllowed)
			{
				registerAttempts++;
				labelProblem.Text = CommonGUI.ResourceMgr.Main.Localized("CouldNotConnectRegistrationServer");
				labelProblem.Visible = true;
				return;
			}

			// The final message and the "Continue" label tell the user that the next click closes
			// the dialog.
			labelProblem.Text = CommonGUI.ResourceMgr.Main.Localized("CouldNotConnectRegistrationServer2");
			labelProblem.Visible = true;
			buttonRegister.Text = CommonGUI.ResourceMgr.Main.Localized("Continue");
			registerAttempts++;
		}

		private void buttonPrivacyPolicy_Click(object sender, System.EventArgs e)
		{
			PrivacyPolicy dialog = new PrivacyPolicy();
			dialog.ShowDialog();
		}

		/// <summary>
		/// The Cancel button also has DialogResult Cancel set in the designer, and is the form's
		/// CancelButton, so Escape does the same.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
		}

		//============================================
		private class RegHelper
		{
			private static string disc2PhoneKey    = @"Software\Sony Calvalin\Disc2Phone";
			private static string registeredKey = "key1";
			private static string registrationURL = "RegistrationURL";
			private static string regReturn		= "ACTIVATION_CODE_PLACEHOLDER";

			/// <summary>
			/// An empty host means the system default proxy is used for requests.
			/// </summary>
			private string proxyServerHost = "";
			private int proxyServerPort = 0;
	
			public RegHelper()
			{
			}

			public RegHelper(string proxyHost, int proxyPort)
			{
				proxyServerHost = proxyHost;
				proxyServerPort = proxyPort;
			}
		
			public string ValidCode()
			{
				return regReturn.ToUpper();
			}

			/// <summary>
			/// Matching is case-insensitive and by substring, so a reply such as "ok &lt;code&gt;"
			/// still counts when it holds the expected code anywhere.
			/// </summary>
			public bool IsActivationCodeValid(string activationCode)
			{
				return (activationCode.ToUpper().IndexOf(ValidCode()) >= 0);
			}

			/// <summary>
			/// Returns false when the key or the value is absent, or when the value is not a
			/// string.
			/// </summary>
			public bool IsRegistered()
			{
				bool isRegistered = false;
				string activationCode = null;
				RegistryKey discKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
				if(discKey != null)
				{
					activationCode = discKey.GetValue(registeredKey) as string;
					if(activationCode != null) 
					{
						if(IsActivationCodeValid(activationCode))
						{
							isRegistered = true;
						}
					}
				}
				if(discKey != null) 
				{
					discKey.Close();
				}
				return isRegistered;
			}

			public bool IsEmailValid(string email)
			{
				bool rep = false;
				email = email.Trim();
				if(email.Length >= 5) 
				{
					// Exactly one @, no *, \, / or whitespace, and at least one dot with
					// characters on both sides after the @.
					Regex ex = new Regex (@"^([^@*\\/\s]+@[^@*\\/\s]+\.+[^@*\\/\s]+)$");
					if (ex.IsMatch(email))
					{
						rep = true;
					}
				}
				return rep;
			}

			/// <summary>
			/// Builds a GET URL from the registry's registration URL plus version, UI language,
			/// product name, the escaped e-mail and two install flags, then returns the first line
			/// of the reply or null on any failure.
			/// </summary>
			public string GetActivationCode(string email)
			{
				string rep = null;
				if(email == null || email.Length == 0)
				{
					return rep;
				}
				string server = null;
				RegistryKey k = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
				if(k != null) 
				{
					server = k.GetValue(registrationURL) as string;
				}
				
				if(server == null)
				{
					return rep;
				}

				string product = null;
				string version = null;
				string language = null;
				string requestUrl = null;
				string regURL = null;

				Assembly mainAssembly = Assembly.GetCallingAssembly();
				Version v = mainAssembly.GetName().Version;
				version = v.Major.ToString() + "." +v.Minor.ToString();

				object[] attrs = mainAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute),false);
				if (attrs != null)
				{				
					product = ((AssemblyProductAttribute)attrs[0]).Product;
				}
				else
				{
					product = "";
				}

				language = System.Threading.Thread.CurrentThread.CurrentUICulture.EnglishName ;

				RegistryKey k2 = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
				if(k2 != null) 
				{
					regURL = k2.GetValue(registrationURL) as string;
				}

				// These flags are sent as "True" or "False" through bool.ToString.
				bool isDotNetNew = this.InstalledDotNet();
				bool isSP1 = this.InstalledSP1();

				if(regURL != null)
				{
					requestUrl = string.Format("{0}?ver={1}&language={2}&product={3}&email={4}&check={5}&check2={6}",
						regURL, 
						version,
						language,
						product, 
						Uri.EscapeDataString(email),
						isDotNetNew.ToString(),
						isSP1.ToString());
				}
				if(k2 != null) 
				{
					k2.Close();
				}
				if(requestUrl != null)
				{		
					Cursor oldCursor = Cursor.Current;
					// Shows a wait cursor while the blocking request runs; the old cursor is
					// restored whether or not the request succeeds, because exceptions are caught
					// inside.
					Cursor.Current = Cursors.WaitCursor;
					WebRequest req = WebRequest.Create(requestUrl);
					if(req != null)
					{
						if(proxyServerHost.Length > 0)
						{
							string proxyString = string.Format(@"http:\\{0}:{1}", proxyServerHost, proxyServerPort);
							WebProxy proxy = new WebProxy(new Uri(proxyString)); 
							req.Proxy = proxy;
						}
						else
						{
							req.Proxy = WebProxy.GetDefaultProxy();
						}
						// Timeout is in milliseconds, so the request gives up after five seconds.
						req.Timeout = 5000;
						try
						{
							WebResponse resp = req.GetResponse();
							if(resp != null)
							{
								StreamReader reader = new StreamReader(resp.GetResponseStream());
								// Only the first line of the response body is used as the
								// activation reply.
								rep = reader.ReadLine();
								reader.Close();
								resp.Close();
							}
						}
						catch (Exception)
						{
						}
					}
					Cursor.Current = oldCursor;
				}
				return rep;
			}


			/// <summary>
			/// Treats the framework as newly installed when the running program's folder was
			/// created less than four hours after the framework folder, for example 2.5 hours gives
			/// true; a folder created before the framework folder gives a negative interval and
			/// also true.
			/// </summary>
			public bool IsDotNetNew()
			{	
				bool isDotNetNew =  false;				
					string path = System.Environment.SystemDirectory.ToString();
					path = Directory.GetParent(path).FullName + @"\Microsoft.NET\Framework\v1.1.4322";

					if(Directory.Exists(path))
					{
						DateTime creationDirTime = File.GetCreationTime(path);
						DateTime creationExecTime = File.GetCreationTime(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName));
						double intervall = creationExecTime.Subtract(creationDirTime).TotalHours;

						if(intervall < 4)
						{
							isDotNetNew = true;
						}
						
					}
				return isDotNetNew;
			}

			/// <summary>
			/// True when the INSTALLEDDOTNET value exists at all, whatever its content.
			/// </summary>
			public bool InstalledDotNet()
			{	
				bool isDotNetNew =  false;	
				RegistryKey discKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
				if(discKey != null)
				{
					if(discKey.GetValue("INSTALLEDDOTNET") != null)
					{
					isDotNetNew = true;
					}
				}				
				return isDotNetNew;
			}
			
			/// <summary>
			/// True when the INSTALLEDSP1 value exists at all, whatever its content.
			/// </summary>
			public bool InstalledSP1()
			{	
				bool isDotNetNew =  false;	
				RegistryKey discKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
				if(discKey != null)
				{
					if(discKey.GetValue("INSTALLEDSP1") != null)
					{
						isDotNetNew = true;
					}
				}				
				return isDotNetNew;
			}
			
			public void WriteActivationCode(string activationCode)
			{
				if(activationCode != null)
				{
					// Opens the key writable, which needs write access to the local-machine hive;
					// a null code writes nothing.
					RegistryKey discKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey, true);
					if(discKey != null)
					{
						discKey.SetValue(registeredKey, activationCode);
					}
					discKey.Close();
				}
			}
		}
	}
} //namespace
