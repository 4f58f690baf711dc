using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace D2P
{
	/// <summary>
	/// Summary description for TranscodeMP3ToWAV.
	/// </summary>
	[Serializable()]
	public class TranscodeMP3ToWAV : TranscodeBase
	{
		/// <summary>
		/// Standard constructor
		/// </summary>
		public TranscodeMP3ToWAV():base()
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
			// The comparison ignores case and expects the leading dot, as in ".MP3" or ".mp3".
			if((srcDataType != null)&&(destDataType != null)&&
				(srcDataType.ToLower()  == ".mp3") &&
				(destDataType.ToLower() == ".wav"))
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
				MP3Stream mp3Stream = null;
				try
				{
					// The source must be a FileStream; any other stream type fails this cast.
					mp3Stream = new MP3Stream((FileStream)SourceStream);
				}
				catch(Exception exc)
				{
					status = ETranscodeStatus.ErrorAbort;
					this.ErrorMessage = exc.Message;
				}

				// The finally below calls the handler; Set lets any waiter continue before
				// returning.
				if(mp3Stream == null) 
				{
					allDone.Set();
					return;
				}

				// Reset done signal
				allDone.Reset();

				startTime = DateTime.Now;

				DateTime lastProgressUpdateTime = DateTime.Now;

				// Setup destination audio file
				WaveStream waveStream = new WaveStream(DestinationStream);
				waveStream.Format = mp3Stream.Format;

				byte []buffer = new byte[8192];
				int bytesRead;
				do 
				{
					bytesRead = 0;
					try 
					{
						// srcBufferSize comes from the base class and must not be more than 8192,
						// the size of buffer.
						bytesRead = mp3Stream.Read(buffer, 0, srcBufferSize);
					}
					catch
					{
						this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
							("Error reading from file '{0}'."),this.SourceFilePath);
					}

					
					// A failed read or write, or a halt, ends the loop. The write holds the job's
					// lock, so HaltProcess() does not close the stream under it.
					lock(this)
					{
						if(status != ETranscodeStatus.Inprogress)
						{
							break;
						}
						try 
						{
							waveStream.Write(buffer, 0, bytesRead);
						}
						catch
						{
							this.ErrorMessage = String.Format(CommonGUI.ResourceMgr.Main.Localized
								("Error writing to file '{0}'."),this.DestinationFilePath);
						}
					}
					
					// Progress is measured in compressed bytes, the same unit as TotalSizeInBytes.
					BytesProcessed = mp3Stream.Position;

					// Progress is reported at most about twice a second.
					if(DateTime.Now - lastProgressUpdateTime > TimeSpan.FromSeconds(0.5))
					{
						lastProgressUpdateTime = DateTime.Now;
						if(progressHandler != null)
						{
							progressHandler(this.ID); 
						}
					}

				} while (bytesRead != 0);

				// Shutdown
				waveStream.Close();
				mp3Stream.Close();

				// Signal complete
				allDone.Set();
			}
			catch(ThreadInterruptedException)
			{
				allDone.Set();
			}
			catch(ThreadAbortException abort)
			{
				allDone.Set();
			}
			catch(Exception exc)
			{
				this.status = ETranscodeStatus.ErrorAbort;
				this.errorMessage = exc.Message;
				allDone.Set();
			}
			finally
			{
				try
				{
					// Every path above sets allDone before this, so the wait returns at once.
					allDone.WaitOne();
				}
				catch(ThreadInterruptedException)
				{
				}
				catch(ThreadAbortException)
				{
				}

				// Completed only when the whole source was read with no error or halt on the way;
				// a halt stays UserAbort.
				if((status == ETranscodeStatus.Inprogress)&&(this.BytesProcessed >= this.TotalSizeInBytes))
				{
					status = ETranscodeStatus.Completed;
				}
				else if(status != ETranscodeStatus.UserAbort)
				{
					status = ETranscodeStatus.ErrorAbort;
				}

				if(completeHandler != null)
				{
					completeHandler(this.ID);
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
		~TranscodeMP3ToWAV()
		{
			Dispose(false);
		}
	}
}
