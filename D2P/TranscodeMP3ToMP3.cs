using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;

namespace D2P
{
	/// <summary>
	/// Summary description for TranscodeMP3ToMP3.
	/// </summary>
	[DefaultProperty("BitRate")]
	[Serializable()]
	public class TranscodeMP3ToMP3 : TranscodeWAVToMP3
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public TranscodeMP3ToMP3():base()
		{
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
				(srcDataType.ToLower()  == ".mp3") &&
				(destDataType.ToLower() == ".mp3"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Process the transcoding
		/// </summary>
		protected override void Process()
		{
			// Close stream passed in to create (it's built from filename)
			if(SourceStream != null)
				SourceStream.Close();

			// Create our MP3 to WAV stream
			MP3Stream mp3 = null;
			try
			{
				// Opening fails on a missing decoder, an unreadable file or an unknown format; the
				// catch reports the failure and sets the error status.
				mp3 = new MP3Stream(SourceFilePath);
			}
			catch(Exception exc)
			{
				status = ETranscodeStatus.ErrorAbort;
				this.ErrorMessage = exc.Message;
				if(completeHandler != null)
				{
					completeHandler(this.ID);
				}
			}

			if(mp3 != null)
			{
				// Set src==mp3 so that WAV to MP3 has all the data it needs
				// the source for data conversion. If mp3 is NULL than
				// SourceStream = FileStream... which is not what we want.
				SourceStream = mp3;

				// Now use boss to encode WAV==MP3Stream to MP3
				base.Process();

				// Done with the stream
				mp3.Close();
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TranscodeMP3ToMP3()
		{
			Dispose(false);
		}
	}
}
