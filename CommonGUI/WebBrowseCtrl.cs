using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CommonGUI
{
	/// <summary>
	/// Shows the page at NavigationURL, with Back, Forward and Home (HomeURL) buttons when
	/// ShowNavigationButtons. Mono's WebBrowser shows nothing without its browser engine, so under
	/// Mono the page's text is fetched and shown plainly in a read-only text box.
	/// </summary>
	public class WebBrowseCtrl : UserControl
	{
		static readonly bool browserWorks = Type.GetType("Mono.Runtime") == null;
		WebBrowser browser;
		TextBox textView;
		FlowLayoutPanel buttons = new FlowLayoutPanel();
		List<string> history = new List<string>();
		int position = -1;
		bool waiting;

		public WebBrowseCtrl()
		{
			if (browserWorks)
			{
				browser = new WebBrowser();
				browser.Dock = DockStyle.Fill;
				Controls.Add(browser);
			}
			else
			{
				textView = new TextBox();
				textView.Multiline = textView.ReadOnly = true;
				textView.ScrollBars = ScrollBars.Vertical;
				textView.Dock = DockStyle.Fill;
				Controls.Add(textView);
			}
			buttons.Dock = DockStyle.Top;
			buttons.Height = 30;
			buttons.Visible = false;
			AddButton("<", -1);
			AddButton(">", 1);
			AddButton("Home", 0);
			Controls.Add(buttons);
			HomeURL = "";
		}

		public string HomeURL { get; set; }

		public string NavigationURL
		{
			get { return position >= 0 ? history[position] : ""; }
			set
			{
				history.RemoveRange(position + 1, history.Count - position - 1);
				history.Add(value ?? "");
				position = history.Count - 1;
				Show(history[position]);
			}
		}

		public bool ScrollBarsEnabled
		{
			get { return browser != null ? browser.ScrollBarsEnabled : textView.ScrollBars != ScrollBars.None; }
			set
			{
				if (browser != null)
				{
					browser.ScrollBarsEnabled = value;
				}
				else
				{
					textView.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
				}
			}
		}

		public bool ShowNavigationButtons
		{
			get { return buttons.Visible; }
			set { buttons.Visible = value; }
		}

		void AddButton(string text, int step)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += delegate
			{
				if (step == 0)
				{
					NavigationURL = HomeURL;
				}
				else if (position + step >= 0 && position + step < history.Count)
				{
					position += step;
					Show(history[position]);
				}
			};
			buttons.Controls.Add(button);
		}

		/// <summary>
		/// A page is fetched once the control is shown, so a hidden window asks no server, and only
		/// once: a page set while shown isn't fetched again when the control is shown. The page's text
		/// is set on the control's thread.
		/// </summary>
		void Show(string url)
		{
			waiting = !Visible;
			if (url == "" || waiting)
			{
				return;
			}
			if (browser != null)
			{
				browser.Navigate(url);
				return;
			}
			textView.Text = url;
			WebClient client = new WebClient();
			client.DownloadStringCompleted += delegate(object sender, DownloadStringCompletedEventArgs e)
			{
				string text = e.Error != null ? url + "\r\n\r\n" + e.Error.Message : PlainText(e.Result);
				client.Dispose();
				try
				{
					BeginInvoke((MethodInvoker)delegate
					{
						if (NavigationURL == url)
						{
							textView.Text = text;
						}
					});
				}
				catch (InvalidOperationException)
				{
					// The control was closed before its page came.
				}
			};
			client.DownloadStringAsync(new Uri(url));
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (waiting)
			{
				Show(NavigationURL);
			}
		}

		/// <summary>
		/// The text of an HTML page: scripts, styles and tags dropped, entities decoded.
		/// </summary>
		static string PlainText(string html)
		{
			string s = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<(br|/p|/div|/h\d|/li|/tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			s = WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", ""));
			s = Regex.Replace(Regex.Replace(s, @"[ \t\r]+", " "), @"\s*\n\s*(\n\s*)+", "\n\n");
			return s.Trim().Replace("\n", "\r\n");
		}
	}
}
