using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace CommonGUI 
{
	/// <summary>
	/// Wraps one ResourceManager bound to an assembly's "&lt;AssemblyName&gt;.&lt;fileName&gt;"
	/// resource set; lookups return null or the key instead of throwing.
	/// </summary>
	public class ResourceMgr
	{
		static ResourceMgr entryMgr;
		static ResourceMgr commonMgr;
		Assembly assembly;			//resource assembly
		ResourceManager resourceManager;

		public static void Init()		//avoid c# static init sequence issue
		{
			try
			{
				// GetEntryAssembly can be null when hosted from unmanaged code; the resulting
				// exception drops to the shared library's own resources.
				entryMgr = new ResourceMgr("Resources", Assembly.GetEntryAssembly());
			}
			catch
			{
				entryMgr = new ResourceMgr("Resources", Assembly.GetExecutingAssembly());
			}

			commonMgr = new ResourceMgr("Resources", Assembly.GetExecutingAssembly());
		}

		static ResourceMgr()
		{
			Init();
		}

		//static properties
		public static ResourceMgr Main
		{
			get { return entryMgr; }
		}

		public static ResourceMgr Common
		{
			get { return commonMgr; }
		}

		//constructors
		private ResourceMgr() {}

		public ResourceMgr(string fileName, Assembly assembly)
		{
			try
			{
				this.assembly = assembly;
				AssemblyName assemblyName = assembly.GetName();
				string shortName = assemblyName.Name + ".";
				// Base name must match the embedded .resources name, so it is prefixed with the
				// assembly's short name.
				resourceManager = new ResourceManager(shortName + fileName, assembly);
			}
			catch
			{
				// Without an assembly (no entry assembly) Init falls back to the shared library's
				// resources.
				throw;
			}
		}
		
		//methods
		public string Localized(string stringID)
		{
			string s = stringID;
			// A missing key yields null and a missing resource set throws, so the ID itself serves
			// as the fallback text.
			try
			{
				s = resourceManager.GetString(stringID);
			}
			catch
			{
			}
			if (s == null) return stringID;
			return s;
		}

		public static string String(string strID)
		{
			return strID;
		}

		public object GetObject(string objID)
		{
			try
			{
				return resourceManager.GetObject(objID);
			}
			catch 
			{
				return null;
			}
		}

		public Image GetImage(string fileName)		//fileName - source file name
		{
			try
			{
				object o = resourceManager.GetObject(fileName);
				// A cast failure on a non-image entry is caught and returns null, the same as a
				// missing entry.
				return (Image)o;
			}
			catch 
			{
				return null;
			}
		}

		public Icon GetIcon(string fileName)		//fileName - source file name
		{
			try
			{
				object o = resourceManager.GetObject(fileName);
				return (Icon)o;
			}
			catch 
			{
				return null;
			}
		}

		public bool ExtractFile(string srcFileName,	//srcFileName - source resource name
			string destFileName)					//destFileName - file path to be saved as
		{
			Stream outStream = null;
			try
			{
				object b = resourceManager.GetObject(srcFileName);
				string msg;
				string s = b as string;
				byte[] bytes = b as byte[];
				MemoryStream st = new MemoryStream();
				if (bytes != null)
				{
					st.Write(bytes, 0, bytes.Length);
				}
				else if (s != null)
				{
					// String resources are written out as UTF-8 bytes.
					bytes = System.Text.Encoding.UTF8.GetBytes(s);
					st.Write(bytes, 0, bytes.Length);
				}
				else
				{
					msg = string.Format(Main.Localized("Unabled to extract file {0}."), srcFileName);
					return false;
				}

				st.Seek(0, SeekOrigin.Begin);

				outStream = File.Create(destFileName);
				int bufferSize = 10240;
				byte[] fileContent = new byte[bufferSize];
				int n = 0;
				do 
				{
					// The loop stops after the first read shorter than the buffer; a MemoryStream
					// fills every read until its end, so no data is cut off.
					n = st.Read(fileContent, 0, bufferSize);
					outStream.Write(fileContent, 0, n);
				}
			    while (n >= bufferSize);
				
				st.Close();
				outStream.Close();

				return true;
			}
			catch 
			{
				// A failed write (a full disk) must not leave the file open and locked.
				if (outStream != null)
					outStream.Close();
				return false;
			}
		}
	}
}
