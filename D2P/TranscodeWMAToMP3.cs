/*
 * Transcodes a .wma file to .mp3 by reusing the inherited WAV-to-MP3 transcoder and only swapping
 * its input for a WMAStream opened on the source path. Create records the paths, fills in an empty
 * unique ID and name, and returns the result of CanProcess().
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using CommonGUI;

using Sony.MediaSoftware.CommonUtils;
using Sony.MediaSoftware.CommonUtils.WMF;

namespace D2P
{	
	[Serializable()]
	[DefaultProperty("BitRate")] 
	public class TranscodeWMAToMP3: TranscodeWAVToMP3
	{
		#region -- Constructor --

		public TranscodeWMAToMP3()
		{
		}

		#endregion

		#region -- Properties --

		[Category("Info")]
		[Description("Source file path.")]
		[Browsable(false)]
		[ReadOnly(true)]
		public override string SourceFilePath
		{
			get { return srcFilePath; }
			set 
			{ 
				srcFilePath = value; 
				// Setting the path also sets SourceDataType to its extension, so "song.wma" gives
				// ".wma".
				SourceDataType = Path.GetExtension(srcFilePath);
			}
		}

		#endregion

		#region -- Address Table Processing --

		[Browsable(false)]
		public override bool CanProcess(string srcDataType, string destDataType)
		{
			if (srcDataType != null && destDataType != null)
			{
				// Both types are compared in lower case, so ".WMA" to ".Mp3" also passes; a null
				// on either side gives false.
				if (srcDataType.ToLower() == ".wma" && destDataType.ToLower() == ".mp3")
				{
					return true;
				}
			}
			return false;
		}

		public override bool Create(string uniqueID, string srcPath, string destPath)
		{
			if (srcPath == null)
			{
				return false;
			}
			
			this.uniqueID = uniqueID;
			SourceFilePath = srcPath;
			DestinationFilePath = destPath;

			if (uniqueID == null || this.uniqueID.Length < 1)
			{
				// An absent or empty ID falls back to the hash code of the source path, as text.
				this.uniqueID = SourceFilePath.GetHashCode().ToString();
			}

			if (name == null || name.Length < 1)
			{
				name = Path.GetFileNameWithoutExtension(srcPath); 
			}


			return CanProcess();
		}
		#endregion

		#region -- Encode Processing --

		protected override void Process()
		{
			// The WMA stream is assigned before the inherited processing is handed control.
			SourceStream = new WMAStream(this.SourceFilePath);

			base.Process();
		}
		#endregion

		#region -- Destructor --

		~TranscodeWMAToMP3()
		{
			this.Dispose(false);
		}
		#endregion
	}
}
