using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace D2P
{
	/// <summary>
	/// Summary description for TranscodeCDAToMP3.
	/// </summary>
	[DefaultProperty("BitRate")]
	[Serializable()]
	public class TranscodeCDAToMP3 : TranscodeWAVToMP3
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public TranscodeCDAToMP3():base()
		{
		}
		
		/// <summary>
		/// Path to the original source file.
		/// </summary>
		[CategoryAttribute("Info")]
		[BrowsableAttribute(false)]
		[ReadOnlyAttribute(true)]
		[DescriptionAttribute("Source file path.")]
		public override string SourceFilePath 
		{
			get{return srcFilePath;}

			set 
			{
				// Keep path
				srcFilePath = value;
				// Sets the source type from the path's extension, so ".cda" files go to this
				// transcoder.
				SourceDataType = Path.GetExtension(srcFilePath);
			}
		}

		/// <summary>
		/// Determines if this transcode supports the conversion of given audio types
		/// </summary>
		/// <param name="srcDataType">Name of the source datatype</param>
		/// <param name="destDataType">Name of the destination datatype</param>
		/// <returns>True if the transcode supports conversion the the given types, False otherwise.</returns>
		[BrowsableAttribute(false)]
		public override bool CanProcess(string srcDataType, string destDataType)
		{
			if((srcDataType != null)&&(destDataType != null)&&
				(srcDataType.ToLower()  == ".cda") &&
				(destDataType.ToLower() == ".mp3"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates the transcoder.
		/// </summary>
		/// <param name="uniqueID">Unique ID for transcode</param>
		/// <param name="srcPath">Source file name and path of what to transcode</param>
		/// <param name="destPath">Destination file name and path for transcoded file</param>
		/// <returns>True if objects created, false otherwise</returns>
		public override bool Create(string uniqueID, string srcPath, string destPath)
		{
			if(srcPath == null) return(false);

			this.uniqueID = uniqueID;

			// Note: Order of the next two statements is critical!
			SourceFilePath = srcPath;
			DestinationFilePath = destPath;

			if((uniqueID == null)||(this.uniqueID.Length < 1))
			{
				// Without an ID, the hash of the source path is used, so the same path always
				// gives the same ID.
				this.uniqueID = SourceFilePath.GetHashCode().ToString();
			}

			if((name == null)||(this.name.Length < 1))
			{
				this.name = Path.GetFileNameWithoutExtension(srcPath);
			}

			return CanProcess();
		}

		/// <summary>
		/// Process the transcoding
		/// </summary>
		protected override void Process()
		{
			// Get the raw bypes of the CDA using CDDA Source object
			// The CD track stream takes the place of a file stream, and the base class wraps it as
			// wave data.
			SourceStream = new Sony.MediaSoftware.CommonUtils.CDAStream(SourceFilePath);

			// Now use boss to encode wave, mp3
			base.Process();
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TranscodeCDAToMP3()
		{
			Dispose(false);
		}
	}
}
