using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace D2P
{
	/// <summary>
	/// Summary description for TranscodeWAVToMP3.
	/// </summary>
	[DefaultProperty("BitRate")]
	[Serializable()]
	public class TranscodeWAVToMP3 : TranscodeBase
	{
		/// <summary>
		/// Enum of quality encode
		/// </summary>
		public enum EBitRates:int
		{
			/// <summary>
			/// 32 kbits
			/// </summary>
			CBR_32K  = 32000,

			/// <summary>
			/// 64 kbits
			/// </summary>
			CBR_64K  = 64000,

			/// <summary>
			/// 96 kbits
			/// </summary>
			CBR_96K  = 96000,

			/// <summary>
			/// 128 kbits
			/// </summary>
			CBR_128K = 128000,

			/// <summary>
			/// 160 kbits
			/// </summary>
			CBR_160K = 160000,

			/// <summary>
			/// 192 kbits
			/// </summary>
			CBR_192K = 192000,

			/// <summary>
			/// 256 kbits
			/// </summary>
			CBR_256K = 256000,

			/// <summary>
			/// 320 kbits
			/// </summary>
			CBR_320K = 320000,

			/// <summary>
			/// The same rate as the source rate. Not supported!
			/// </summary>
			CBR_NOCHANGE = 1000000,

			/// <summary>
			/// 20 for VBR mode
			/// </summary>
			VBR_20 = 20,

			/// <summary>
			/// 40 for VBR mode
			/// </summary>
			VBR_40 = 40,
		

			/// <summary>
			/// 60 for VBR mode
			/// </summary>
			VBR_60 = 60,

			/// <summary>
			/// 80 for VBR mode
			/// </summary>
			VBR_80 = 80,

			/// <summary>
			/// 100 for VBR mode
			/// </summary>
			VBR_100 = 100
		}

		/// <summary>
		/// VBR encoding switches this to Highest in Process, and the change stays after the run.
		/// </summary>
		private EEncQuality encQuality = EEncQuality.Fast;

		/// <summary>
		/// Quality/speed of encodeing
		/// </summary>
		[Description("Quality/Speed of encoding.")]
		[CategoryAttribute("MP3 Encode")]
		public EEncQuality Quality
		{
			get{return encQuality;}
			set{encQuality = value;}
		}

		/// <summary>
		/// Values of 100 or less select VBR mode; larger values are a constant bit rate in bits per
		/// second.
		/// </summary>
		int bitRate = (int)EBitRates.CBR_320K;

		/// <summary>
		/// Bitrate of encode. Can be a Quality encode bitRate (32-320, VBR), or a 20-100 encode.
		/// </summary>
		[Description("Data bit rate of MP3 file. May be constant or variable.")]
		[CategoryAttribute("MP3 Encode")]
		public int BitRate
		{
			get{return bitRate;}
			set{bitRate = value;}
		}

		/// <summary>
		/// Standard constructor
		/// </summary>
		public TranscodeWAVToMP3():base()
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
				(srcDataType.ToLower()  == ".wav") &&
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
			if((status == ETranscodeStatus.ErrorAbort)||(status == ETranscodeStatus.UserAbort))
			{
				if(completeHandler != null)
				{
					completeHandler(this.ID);
				}
				return;
			}

			status = ETranscodeStatus.Inprogress;
			allDone = new ManualResetEvent(false);

			try 
			{
				// Reset done signal
				allDone.Reset();

				startTime = DateTime.Now;

				DateTime lastProgressUpdateTime = DateTime.Now;

				// Assign source stream
				Sony.MediaSoftware.CommonUtils.Wave.WaveStream waveStream = null;
				if(SourceStream is Sony.MediaSoftware.CommonUtils.Wave.WaveStream)
				{
					waveStream = (Sony.MediaSoftware.CommonUtils.Wave.WaveStream)SourceStream;
				}
				else
				{
					waveStream = new Sony.MediaSoftware.CommonUtils.Wave.WaveStream(SourceStream);
				}
				
				BinaryWriter mp3Stream = new BinaryWriter(DestinationStream);

				int encError;
				uint encHandle = 0;
			
				Mp3.EncConfiguration encConfig = new Mp3.EncConfiguration();
				Mp3.EncOutputFormat outFormat = new Mp3.EncOutputFormat();

				// The cast to uint makes negative values huge, so they go to the constant bit rate
				// path.
				if(((uint)BitRate) <= 100)
				{
					encConfig.vbrMode = (uint)this.BitRate;
					// VBR mode requires the highest quality encode
					encQuality = EEncQuality.Highest;
				}
				else
				{
					encConfig.vbrMode = 0;
					// In VBR mode the output bit rate is left at the default set when the format
					// is created.
					outFormat.bitRate = (uint)this.BitRate;
				}

				// Open the encoder for use

				encHandle = Mp3.EncOpen(waveStream.Format.nSamplesPerSec, waveStream.Format.nChannels, this.encQuality);

				if(encHandle == 0)
				{
					this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
						("Unable to initate MP3 Encode of {0}"),this.SourceFilePath);
					// Returning from the try runs the finally, which reports completion through
					// the handler.
					allDone.Set();
					return;
				}

				// Configure specifics of the output format
				
				// Setup output format. All but bit rate is fixed at
				// get format call.
				encError = Mp3.EncSetOutputFormat(encHandle, outFormat);
				if(encError < 0)
				{
					this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
						("MP3 encoder output format error: {0}"),outFormat.bitRate.ToString());
					waveStream.Close();
					mp3Stream.Close();
					Mp3.EncClose(encHandle);
					allDone.Set();
					return;
				}

				// Set up encoder config
				encError = Mp3.EncSetConfiguration(encHandle, encConfig);
				if(encError < 0)
				{
					this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
						("MP3 encoder output format error: {0}"),outFormat.bitRate.ToString());
					waveStream.Close();
					mp3Stream.Close();
					Mp3.EncClose(encHandle);
					allDone.Set();
					return;
				}

				// Test what encoder configuration format we have
				encConfig = Mp3.EncGetCurrentConfiguration(encHandle);
				outFormat = Mp3.EncGetFormat(encHandle);

				byte []pcmBuffer = new byte[8192];
				byte []mp3Buffer = new byte[8192];

				uint bytesRead = 0;
				byte []readPtr = null;
				
				while (true)
				{
					if ((bytesRead == 0)&&(pcmBuffer != null))
					{
						// A new read happens only after the encoder has taken all earlier input.
						bytesRead = (uint)waveStream.Read(pcmBuffer, 0, pcmBuffer.Length);

						readPtr = pcmBuffer;

						// When read returns 0 bytes, we are at EOF, the encode
						// flush should be called. This flag does it.
						if(bytesRead == 0)
						{
							// From here on the encoder gets zero-length input, which tells it to
							// flush what it holds.
							pcmBuffer = null;
						}
					}

					// Encode the data. Requests more data when bytesUsed == 0
					uint bytesUsed = 0;
					uint numSamples = 0;
					int bytesEncoded = 0;
					
					bytesEncoded = Mp3.EncEncode(encHandle, readPtr, bytesRead, ref bytesUsed, mp3Buffer, (uint)mp3Buffer.Length, null, ref numSamples);
							
					// Check for end of encode
					if((bytesRead == 0)&&(bytesEncoded == 0))
					{
						break;
					}
					
					if(bytesEncoded < 0)
					{
						this.ErrorMessage = CommonGUI.ResourceMgr.Main.Localized
							("MP3 encoder error.");
						// The teardown below closes the encoder and the streams.
						break;
					}

					// Progress uses the source stream's position, in the same units as
					// TotalSizeInBytes.
					this.BytesProcessed = SourceStream.Position;
					
					// Now write out encode buffer. A failed write or a halt ends the encode; the write
					// holds the job's lock, so HaltProcess() does not close the stream under it.
					lock(this)
					{
						if(status != ETranscodeStatus.Inprogress)
						{
							break;
						}
						try 
						{
							mp3Stream.Write(mp3Buffer, 0, bytesEncoded);
						}
						catch
						{
							this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
								("Cannot write to file '{0}'."),DestinationFilePath);
						}
					}

					// Adjust the number of bytes left in pcm buffer
					bytesRead -= bytesUsed;

					// Adjust buffer for unconsumed data
					if(bytesRead > 0)
					{
						// Input the encoder did not take is copied to a new array and sent again
						// on the next pass.
						byte []temp = new byte[bytesRead];
						Array.Copy(readPtr,bytesUsed,temp,0,bytesRead);
						readPtr = temp;
					}

					if(DateTime.Now - lastProgressUpdateTime > TimeSpan.FromSeconds(1.0))
					{
						lastProgressUpdateTime = DateTime.Now;
						if(progressHandler != null)
						{
							progressHandler(this.ID); 
						}
					}
				}

				// Set before teardown, so an error while closing does not change the result. A failed
				// or halted encode keeps its status.
				if(status == ETranscodeStatus.Inprogress)
				{
					status = ETranscodeStatus.Completed;
				}

				try
				{
					waveStream.Close();
					mp3Stream.Close();
					Mp3.EncClose(encHandle);
				}
				catch(Exception)
				{
					// OK to ignore errors on teardown.
				}

				// Signal complete
				allDone.Set();
			}
			catch(ThreadInterruptedException)
			{
				allDone.Set();
			}
			catch(ThreadAbortException)
			{
				status = ETranscodeStatus.ErrorAbort;
				allDone.Set();
			}
			catch(Exception exc)
			{
				status = ETranscodeStatus.ErrorAbort;
				errorMessage = exc.Message;
				allDone.Set();
			}

			finally
			{
				try
				{
					allDone.WaitOne();

				}
				catch(ThreadInterruptedException)
				{
				}
				catch(ThreadAbortException)
				{
					status = ETranscodeStatus.ErrorAbort;
				}
				finally
				{
					// Meeting the byte count counts as success only if no error or halt was
					// recorded.
					if((status == ETranscodeStatus.Inprogress)&&(BytesProcessed >= TotalSizeInBytes))
					{
						status = ETranscodeStatus.Completed;
					}

					if(completeHandler != null)
					{
						completeHandler(this.ID);
					}
				}
			}		
		}

		/// <summary>
		/// Dispose this component
		/// </summary>
		/// <param name="disposing"></param>
		public override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TranscodeWAVToMP3()
		{
			Dispose(false);
		}
	}
}
