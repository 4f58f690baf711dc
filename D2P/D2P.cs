/*
 * Checks a web alert service for a page to show and shows it in a top-most browser window. The
 * caller builds AlertForm with proxy settings and calls CheckForAlerts. The nested manager then
 * builds a request URL from the assembly version, UI language, product name and a base address
 * read from the local-machine registry, and deserializes the XML alert list it downloads. It marks
 * alerts already recorded in the registry as seen, picks the first unseen alert or else the first
 * whose interval has passed, and writes that alert's display time back to the registry. A separate
 * configuration section handler turns a section's child elements into a case-insensitive
 * name/value collection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;
using System.IO;
using System.Net;
using System.Xml;
using System.Reflection;
using System.Configuration;
using CommonGUI;
using Microsoft.Win32;

namespace D2P
{
    //----------------------------------------------------------------------------
    // AlertForm
    //----------------------------------------------------------------------------
    public class AlertForm : System.Windows.Forms.Form
    {
        private CommonGUI.WebBrowseCtrl webBrowseCtrl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds the fetch-and-select logic; it is created in the constructor with the proxy
        /// settings so CheckForAlerts can run before the form is shown.
        /// </summary>
        private AlertMgr alertMgr;
        /// <summary>
        /// Result of the last CheckForAlerts call, read by AlertForm_Load; if CheckForAlerts has
        /// not run before the form loads, no alert URL is set and the designer's navigation URL
        /// stays in place.
        /// </summary>
        private bool alertReady;

        public AlertForm(string proxyHost, int proxyPort)
        {
            InitializeComponent();
            alertMgr = new AlertMgr(proxyHost, proxyPort);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AlertForm));
            this.webBrowseCtrl = new CommonGUI.WebBrowseCtrl();
            this.SuspendLayout();
            // 
            // webBrowseCtrl
            // 
            this.webBrowseCtrl.AccessibleDescription = resources.GetString("webBrowseCtrl.AccessibleDescription");
            this.webBrowseCtrl.AccessibleName = resources.GetString("webBrowseCtrl.AccessibleName");
            this.webBrowseCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("webBrowseCtrl.Anchor")));
            this.webBrowseCtrl.AutoScroll = ((bool)(resources.GetObject("webBrowseCtrl.AutoScroll")));
            this.webBrowseCtrl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("webBrowseCtrl.AutoScrollMargin")));
            this.webBrowseCtrl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("webBrowseCtrl.AutoScrollMinSize")));
            this.webBrowseCtrl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(221)), ((System.Byte)(228)));
            this.webBrowseCtrl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("webBrowseCtrl.BackgroundImage")));
            this.webBrowseCtrl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("webBrowseCtrl.Dock")));
            this.webBrowseCtrl.Enabled = ((bool)(resources.GetObject("webBrowseCtrl.Enabled")));
            this.webBrowseCtrl.Font = ((System.Drawing.Font)(resources.GetObject("webBrowseCtrl.Font")));
            this.webBrowseCtrl.HomeURL = "";
            this.webBrowseCtrl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("webBrowseCtrl.ImeMode")));
            this.webBrowseCtrl.Location = ((System.Drawing.Point)(resources.GetObject("webBrowseCtrl.Location")));
            this.webBrowseCtrl.Name = "webBrowseCtrl";
            this.webBrowseCtrl.NavigationURL = "http://www.sonycalvalin.com";
            this.webBrowseCtrl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("webBrowseCtrl.RightToLeft")));
            this.webBrowseCtrl.ScrollBarsEnabled = true;
            this.webBrowseCtrl.ShowNavigationButtons = false;
            this.webBrowseCtrl.Size = ((System.Drawing.Size)(resources.GetObject("webBrowseCtrl.Size")));
            this.webBrowseCtrl.TabIndex = ((int)(resources.GetObject("webBrowseCtrl.TabIndex")));
            this.webBrowseCtrl.Visible = ((bool)(resources.GetObject("webBrowseCtrl.Visible")));
            this.webBrowseCtrl.Load += new System.EventHandler(this.webBrowseCtrl_Load);
            // 
            // AlertForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.webBrowseCtrl);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "AlertForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AlertForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        //
        // check for available alert
        //
        public bool CheckForAlerts()
        {
            // Makes a network request with a 15-second response timeout plus registry reads and
            // writes, so the call blocks; the outcome is kept in alertReady for the Load handler.
            alertReady = alertMgr.IsAlertReady();
            return alertReady;

        }


        private void webBrowseCtrl_Load(object sender, System.EventArgs e)
        {

        }


        // 
        // load within form load to avoid thread error
        //
        private void AlertForm_Load(object sender, System.EventArgs e)
        {
            // set URL from AlertForm 
            if (alertReady)
                webBrowseCtrl.NavigationURL = this.alertMgr.URLToShow;
        }


        //----------------------------------------------------------------------------
        // AlertMgr
        //----------------------------------------------------------------------------
        private class AlertMgr
        {
            /// <summary>
            /// Alerts are appended here on every successful fetch, and nothing in this class
            /// removes them.
            /// </summary>
            private AlertCollection alertCollection = new AlertCollection();
            /// <summary>
            /// Set by IsAlertReady to the chosen alert; while it is null, URLToShow yields an empty
            /// string.
            /// </summary>
            private Alert alertToShow = null;

            /// <summary>
            /// An empty host makes GetAlertCollection use the system default proxy instead of an
            /// explicit one.
            /// </summary>
            private string proxyServerHost = "";
            private int proxyServerPort = 0;

            public AlertMgr(string proxyHost, int proxyPort)
            {
                proxyServerHost = proxyHost;
                proxyServerPort = proxyPort;

            }

            public string URLToShow
            {
                get
                {
                    if (alertToShow != null)
                        return alertToShow.URL;
                    return "";
                }
            }



            /// <summary>
            /// Matches each collected alert's id against the value names under the Alerts subkey,
            /// which is opened read-only. A match loads the stored time into LastDisplayed and
            /// clears NewAlert, so only ids never recorded stay new.
            /// </summary>
            public void UpdateLastDisplayTimes()
            {
                // retrieve values from registry
                string[] valueNames = null;
                RegistryKey alertsKey = null;
                // A missing key or subkey leaves valueNames null, so every alert keeps NewAlert
                // set.
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
                if (myKey != null)
                    alertsKey = myKey.OpenSubKey(alertSubkeyName, false);
                if (alertsKey != null)
                    valueNames = alertsKey.GetValueNames();

                // if no values stored in registry, return
                // must come here to clean things up
                if (valueNames != null)
                {
                    foreach (Alert alert in this.alertCollection)
                    {
                        for (int i = 0; i < valueNames.Length; i++)
                        {
                            if (valueNames[i] == alert.id)
                            {
                                // UpdateNewShowTime stores a DateTime, which is read back here as
                                // text. If the conversion fails, LastDisplayed stays at
                                // DateTime.MinValue, yet the alert still counts as seen.
                                string OldAlertTimeStr = alertsKey.GetValue(valueNames[i]) as string;
                                try
                                {
                                    alert.LastDisplayed = Convert.ToDateTime(OldAlertTimeStr);
                                }
                                catch
                                {
                                }
                                alert.NewAlert = false;
                            }
                        }
                    }
                }

                // Both keys are closed whether or not any values were found.
                if (alertsKey != null)
                    alertsKey.Close();
                if (myKey != null)
                    myKey.Close();
            }



            //
            // connect to aler service
            // 
            private bool GetAlertCollection()
            {
                // Returns true only when at least one alert with an http or https URL was added.
                // Network and parse failures are caught and yield false.
                string productName = null;
                string versionString = null;
                string language = null;
                string alertURLParm = null;
                string alertHomeURL = null;


                // get company product name from assembly attribute
                Assembly asm = Assembly.GetCallingAssembly();
                Version verMembers = asm.GetName().Version;
                versionString = verMembers.Major.ToString() + "." + verMembers.Minor.ToString();

                object[] attributes;
                attributes = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes != null)
                {
                    productName = ((AssemblyProductAttribute)attributes[0]).Product;
                }
                else
                {
                    productName = "";
                }

                // get UI language
                language =
                    System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName;

                // create URL to get alert list
                RegistryKey myKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey);
                if (myKey != null)
                    alertHomeURL = myKey.GetValue(alertsHome) as string;

                // Without a base URL in the registry, no request is made and the method returns
                // false. Example: base B with version 2.1, language ENU and product P gives
                // B?ver=2.1&language=ENU&product=P.
                if (alertHomeURL != null)
                {
                    string fmt = @"{0}?ver={1}&language={2}&product={3}";
                    alertURLParm = String.Format(fmt,
                        alertHomeURL, versionString, language, productName);
                }

                if (myKey != null)
                    myKey.Close();


                bool bGotNewAlerts = false;

                if (alertURLParm != null)
                {
                    // wait up to 15 secs to get a response for the alert list
                    // then return with the valid ones
                    WebRequest webReq = WebRequest.Create(alertURLParm);
                    WebResponse webResp = null;
                    if (webReq != null)
                    {
                        // if we are using a proxy, set it here
                        if (proxyServerHost.Length > 0)
                        {
                            string proxyserver = string.Format(@"http:\\{0}:{1}", proxyServerHost, proxyServerPort);
                            WebProxy proxy = new WebProxy(new Uri(proxyserver));
                            webReq.Proxy = proxy;

                        }
                        else
                        {
                            // otherwise get default system proxy
                            webReq.Proxy = WebProxy.GetDefaultProxy();
                        }
                            // 15 seconds.
                        webReq.Timeout = 15000;
                        // A timeout or connection failure leaves webResp null, so parsing is
                        // skipped and false is returned.
                        try
                        {
                            webResp = webReq.GetResponse();                            
                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (webResp != null)
                    {
                        try
                        {
                            //
                            // get XML and deserialize data into object
                            XmlSerializer xmlSer = new XmlSerializer(typeof(Alerts));
                            // A DOCTYPE in the response makes deserialization throw, which the
                            // catch below absorbs, and with no resolver no external references are
                            // fetched.
                            XmlReaderSettings settings = new XmlReaderSettings();
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;
                            Alerts alertsFromWeb = (Alerts)xmlSer.Deserialize(XmlReader.Create(webResp.GetResponseStream(), settings));

                            // add alert list from web to our collection 
                            if (alertsFromWeb.alert != null)
                            {
                                // Entries failing IsWebUrl never reach the collection. The
                                // list-level deltatime attribute is copied into each alert because
                                // IsAlertReady checks the interval per alert.
                                foreach (Alert alert in alertsFromWeb.alert)
                                {
                                    // only web pages are shown in the alert window
                                    if (!IsWebUrl(alert.URL))
                                        continue;
                                    // set delta time from home URL
                                    alert.deltaTime = alertsFromWeb.deltatime;
                                    alert.NewAlert = true;
                                    this.alertCollection.Add(alert);
                                    bGotNewAlerts = true;
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                        // The response is closed after parsing even when deserialization threw.
                        webResp.Close();
                    }
                }
                return bGotNewAlerts;
            }

            private static bool IsWebUrl(string url)
            {
                Uri uri;
                // Null, relative strings and schemes such as file fail this check.
                return Uri.TryCreate(url, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
            }

            /// <summary>
            /// Picks the first alert whose id has no registry entry. Failing that, it picks the
            /// first alert in collection order whose time since last display exceeds its interval.
            /// The chosen alert's display time is written back, so the next run treats it as seen.
            /// </summary>
            public bool IsAlertReady()
            {

                bool bGotNewAlerts = GetAlertCollection();
                // update last show time in alert collection 
                if (bGotNewAlerts)
                {

                    // Reset so that the flag from here on means an alert was chosen, not merely
                    // fetched.
                    bGotNewAlerts = false;
                    UpdateLastDisplayTimes();
                    // first determine if any new ones
                    foreach (Alert alert in this.alertCollection)
                    {
                        if (alert.NewAlert)
                        {
                            this.alertToShow = alert;
                            bGotNewAlerts = true;
                            break;
                        }
                    }

                    if (!bGotNewAlerts)
                    {
                        foreach (Alert alert in this.alertCollection)
                        {
                            // now see whether any exist relative to last delta time value
                            TimeSpan timeSinceLlastDisplay =
                                        DateTime.Now - alert.LastDisplayed;

                            // An alert with no interval is never shown again once it has been
                            // seen.
                            if (alert.deltaTime != null && alert.deltaTime != "")
                            {
                                TimeSpan deltaTS;
                                int dd;
                                int hh;
                                int mm;
                                int ss;

                                // The interval is days:hours:minutes:seconds, e.g. "1:12:0:0" is
                                // 36 hours. Fewer than four fields or a non-numeric part throws,
                                // and that alert is skipped; extra fields are ignored.
                                string[] dataArray = alert.deltaTime.Split(':');
                                try
                                {
                                    dd = Convert.ToInt32(dataArray[0]);
                                    hh = Convert.ToInt32(dataArray[1]);
                                    mm = Convert.ToInt32(dataArray[2]);
                                    ss = Convert.ToInt32(dataArray[3]);
                                }
                                catch
                                {
                                    continue;
                                }

                                deltaTS = new TimeSpan(dd, hh, mm, ss);

                                // An alert whose stored time failed to parse has LastDisplayed at
                                // DateTime.MinValue, so the elapsed time is huge and it qualifies
                                // at once.
                                if (timeSinceLlastDisplay > deltaTS)
                                {
                                    this.alertToShow = alert;
                                    bGotNewAlerts = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (bGotNewAlerts)
                    {
                        // update registry to new show time
                        UpdateNewShowTime(alertToShow);
                    }

                }
                return bGotNewAlerts;
            }





            //
            // update LastDisplayed time
            //
            public void UpdateNewShowTime(Alert alert)
            {
                

                // The base key is opened writable. CreateSubKey opens the Alerts subkey, or
                // creates it on first use, and the value is named by the alert id with the current
                // local time as data.
                RegistryKey alertSubkey = null;
                RegistryKey myKey = null;
                // update last display time; a user without the rights to write the machine-wide
                // key still sees the alert, its time is just not kept
                try
                {
                    myKey = Registry.LocalMachine.OpenSubKey(disc2PhoneKey, true);
                    if (myKey != null)
                        alertSubkey = myKey.CreateSubKey(alertSubkeyName);
                    if (alertSubkey != null)
                        alertSubkey.SetValue(alert.id, DateTime.Now);
                }
                catch (System.Security.SecurityException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                if (alertSubkey != null)
                    alertSubkey.Close();
                if (myKey != null)
                    myKey.Close();

            }

            /// <summary>
            /// These paths are relative to HKEY_LOCAL_MACHINE. The base key holds the AlertURL
            /// value, and the Alerts subkey holds one display-time value per alert id.
            /// </summary>
            private static string disc2PhoneKey = @"Software\Sony Calvalin\Disc2Phone";
            private static string alertsHome = "AlertURL";
            private static string alertSubkeyName = @"Alerts";
        }



        //-------------------------------------------------------------------------
        // Contains all the Alert structs
        //-------------------------------------------------------------------------
        [XmlRoot("alerts")]
        public class Alerts
        {
            // element fields
            private string _deltaTime;
            /// <summary>
            /// Filled from repeated alert child elements; it is null when the document has none,
            /// which GetAlertCollection checks.
            /// </summary>
            private Alert[] alertArray;


            public Alerts()// need this for serializer
            {
            }
            // attribute name being set
            [XmlAttribute(AttributeName = "deltatime")]
            public string deltatime
            {
                get { return _deltaTime; }
                set { _deltaTime = value; }
            }


            //Array of Alert classes
            [XmlElement("alert", typeof(Alert))]
            public Alert[] alert
            {
                get { return this.alertArray; }
                set { this.alertArray = value; }
            }


        }

        //-------------------------------------------------------------------------
        // Each Alert class is used to hold each alert from XML data
        //-------------------------------------------------------------------------
        [XmlRoot("alert")]
        public class Alert
        {
            private string _id;
            private string _name;
            private string _url;
            
            // non-serialized fields
            private string _deltaTime;
            /// <summary>
            /// Stays at DateTime.MinValue until UpdateLastDisplayTimes finds a registry entry for
            /// this id.
            /// </summary>
            private DateTime lastDisplayed;
            private bool newAlert;

            // element fields
            [XmlElement]
            public string id
            {
                get { return _id; }
                set { _id = value; }
            }
            [XmlElement]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            [XmlElement]
            public string URL
            {
                get { return _url; }
                set { _url = value; }
            }

           
            // non serialized fields
            public string deltaTime
            {
                // GetAlertCollection overwrites this with the list-level deltatime attribute,
                // whatever the alert element itself carried.
                get { return _deltaTime; }
                set { _deltaTime = value; }
            }


            public System.DateTime LastDisplayed
            {
                get { return lastDisplayed; }
                set { lastDisplayed = value; }
            }

            /// <summary>
            /// Set for freshly fetched alerts; cleared when the registry already holds a time for
            /// this id.
            /// </summary>
            public bool NewAlert
            {
                get { return newAlert; }
                set { newAlert = value; }
            }
        }

        //-------------------------------------------------------------------------
        // AlertCollection - contains all Alert classes
        //-------------------------------------------------------------------------
        private class AlertCollection : System.Collections.CollectionBase
        {
            // Default accessor:
            public Alert this[int i]
            {
                get { return (Alert)List[i]; }
                set { List[i] = value; }
            }
            /// <summary>
            /// Indexes position 0, so it throws on an empty collection.
            /// </summary>
            public Alert Default
            {
                get { return this[0]; }
                set { this[0] = value; }
            }

            public AlertCollection()
            {
            }

            /// <summary>
            /// Pre-fills the list with the given number of empty Alert objects; zero or a negative
            /// size leaves it empty.
            /// </summary>
            public AlertCollection(int size)
            {
                for (int i = 0; i < size; i++)
                    List.Add(new Alert());
            }

            public int Add(Alert value)
            {
                return List.Add(value);
            }

            public int IndexOf(Alert value)
            {
                return List.IndexOf(value);
            }

            public void Insert(int index, Alert value)
            {
                List.Insert(index, value);
            }

            public void Remove(Alert value)
            {
                List.Remove(value);
            }

            public bool Contains(Alert value)
            {
                return List.Contains(value);
            }
        }

    }

    //----------------------------------------------------------------------------
    // ConfigSectionHandler
    //----------------------------------------------------------------------------
    public class ConfigSectionHandler : IConfigurationSectionHandler
    {
        public ConfigSectionHandler()
        {
        }

        /// <summary>
        /// Builds a collection keyed by each child element's name, with its inner text as the
        /// value, and skips comment nodes. Keys compare case-insensitively under the invariant
        /// culture. A repeated name adds another value under the same key rather than replacing it,
        /// so GetValues returns all of them.
        /// </summary>
        public object Create(object parent, object configContext,
            System.Xml.XmlNode section)
        {
            NameValueCollection nvc = new NameValueCollection(
                new CaseInsensitiveHashCodeProvider(CultureInfo.InvariantCulture),
                new CaseInsensitiveComparer(CultureInfo.InvariantCulture));

            foreach (XmlNode node in section.ChildNodes)
            {
                if (!node.Name.Equals("#comment"))
                {
                    nvc.Add(node.Name, node.InnerText);
                }
            }

            return nvc;
        }
    }
}
