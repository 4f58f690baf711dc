// Replacement for the settings writer of the maker's CommonUtils library: writes a key into a named
// section of the program's own .config file (AppDomain's ConfigurationFile, e.g. D2P.exe.config), as
// an element <key>value</key> - the form D2P.ConfigSectionHandler reads back at the next start.
using System;
using System.Xml;

namespace Sony.MediaSoftware.CommonUtils
{
	public class ConfigSettings
	{
		/// <summary>The section element under configuration, e.g. "AppConfigSettings".</summary>
		public string SectionName { get; set; }

		/// <summary>
		/// Sets the key's element in the section (creating the element if missing) and saves the file,
		/// keeping its layout. Throws if the file or the section is missing.
		/// </summary>
		public void SetValue(string key, string value)
		{
			string path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.Load(path);
			XmlNode section = doc.DocumentElement.SelectSingleNode(SectionName);
			XmlNode node = section.SelectSingleNode(key);
			if (node == null)
				node = section.AppendChild(doc.CreateElement(key));
			node.InnerText = value;
			doc.Save(path);
		}
	}
}
