// Stand-in for the option and UI-option objects of the Gracenote CDDB control (CDDBCONTROLLib, COM,
// can't be had here). The options are kept as set; the disc-file lookup needs no network, so the
// proxy settings are only kept. The UI options keep the position its dialogs would take.

namespace CDDBCONTROLLib
{
	/// <summary>The stand-in has one cache and flushes it for any flags (the program passes 544).</summary>
	[System.Flags]
	public enum CDDBFlushFlags
	{
		None = 0
	}

	/// <summary>The stand-in keeps only the dialogs' parent and rectangle (the program passes 65536).</summary>
	[System.Flags]
	public enum CDDBUIFlags
	{
		None = 0
	}

	public interface ICddbOptions
	{
		string ProxyServer { get; set; }
		int ProxyServerPort { get; set; }
		string ProxyUserName { get; set; }
		string ProxyPassword { get; set; }
		string Language { get; set; }
		int ProgressEvents { get; set; }
	}

	public class CddbOptionsClass : ICddbOptions
	{
		public string ProxyServer { get; set; }
		public int ProxyServerPort { get; set; }
		public string ProxyUserName { get; set; }
		public string ProxyPassword { get; set; }
		public string Language { get; set; }
		public int ProgressEvents { get; set; }
	}

	public class CddbLanguageList
	{
		string[] languages;

		public CddbLanguageList(params string[] languages)
		{
			this.languages = languages;
		}

		public int Count
		{
			get { return languages.Length; }
		}

		/// <summary>The language ID, as ICddbOptions.Language takes it.</summary>
		public string this[int i]
		{
			get { return languages[i]; }
		}
	}

	/// <summary>
	/// GetCurrent reads the settings in force into this object, SetCurrent puts this object's into
	/// force for every later instance.
	/// </summary>
	public class CddbUIOptionsClass
	{
		static int currentParent, currentLeft, currentTop, currentRight, currentBottom;

		public int ParentHWND { get; set; }
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public void GetCurrent(CDDBUIFlags flags)
		{
			ParentHWND = currentParent;
			Left = currentLeft;
			Top = currentTop;
			Right = currentRight;
			Bottom = currentBottom;
		}

		public void SetCurrent(CDDBUIFlags flags)
		{
			currentParent = ParentHWND;
			currentLeft = Left;
			currentTop = Top;
			currentRight = Right;
			currentBottom = Bottom;
		}
	}
}
