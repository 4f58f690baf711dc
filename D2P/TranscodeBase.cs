using System;
using CommonGUI;
using System.IO;
using System.Threading;
using System.ComponentModel;

namespace D2P
{
	/// <summary>
	/// Summary description for Transcode.
	/// </summary>
	[Serializable()]
	[DefaultProperty("Name")]
	public class TranscodeBase: ITranscode, IDisposable
	{
		/// <summary>
		/// Each read copies up to 100*1024 = 102400 bytes.
		/// </summary>
		[NonSerialized()]
		static	protected int	srcBufferSize = 100*1024;
		[NonSerialized()]
		static	protected int	destBufferSize = 100*1024;

		/// <summary>
		/// Runtime-only state is not serialized. After deserialization allDone is null until
		/// Process() creates it.
		/// </summary>
		[NonSerialized()]
		protected	ManualResetEvent	allDone;
		[NonSerialized()]
		private		Thread		thread = null;
		[NonSerialized()]
		protected	TranscodeProgressHandler progressHandler = null;
		[NonSerialized()]
		protected	TranscodeCompleteHandler completeHandler = null;

		protected	string		name;
		protected	string		uniqueID;
		/// <summary>
		/// This is -1 until a source is set. While it stays -1 the copy loop does not run and the
		/// job ends as Completed.
		/// </summary>
		private		long		totalLength = -1;	// in bytes
		private		long		bytesProcessed = 0; // in bytes
		protected	ETranscodeStatus	status = ETranscodeStatus.NotStarted;
		private		string				srcDataType = null;
		private		string				destDataType = null;
		protected	string				srcFilePath = null;
		private		string				destFilePath = null;
		private		Stream				srcStream = null;
		private		Stream				destStream = null;
		protected	DateTime			startTime = DateTime.Now;
		[NonSerialized()]
		protected	string				errorMessage = "";

		#region Constructors and Destructors
		public TranscodeBase()
		{
		}
		#endregion
		#region Public Properties
		[DescriptionAttribute ("Name of this transcode job")]
		[Browsable(false)]
		[CategoryAttribute("Info"),ReadOnlyAttribute(true)]
		public	string			Name
		{
			get { return name; }
			set { name = value; }
		} 
		[Browsable(false)]
		public	string			ID
		{
			get { return uniqueID ; }
		}
		[Browsable(false)]
		[CategoryAttribute("Info"),DescriptionAttribute("type of source file"),ReadOnlyAttribute(true)]
		public	string			SourceDataType
		{
			get { return srcDataType; }
			set { srcDataType = value; }
		} 
		[Browsable(false)]
		[CategoryAttribute("Info"),DescriptionAttribute("type of destination file"),ReadOnlyAttribute(true)]
		public	string			DestinationDataType
		{
			get { return destDataType; }
			set { destDataType = value; }
		} 
		[Browsable(false)]
		public	Stream			SourceStream
		{
			get
			{
				// The source file is opened on first use. If that fails the error is recorded and
				// null is returned.
				if ( srcStream == null )
				{
					try
					{
						srcStream = new FileStream(srcFilePath,FileMode.Open,FileAccess.Read);
					}
					catch
					{
						this.ErrorMessage = String.Format(ResourceMgr.Main.Localized("Unable to open source file '{0}'."),srcFilePath);
					}
				}
				return srcStream;
			}
			set
			{
				srcStream = value;
				// Reading Length requires a seekable stream.
				totalLength = srcStream.Length;
			}
		} 
		[Browsable(false)]
		public	Stream			DestinationStream
		{
			get
			{
				if ( destStream == null )
				{
					try
					{
						string	destDir = System.IO.Path.GetDirectoryName(destFilePath);
						// A missing destination folder is created. FileMode.Create truncates any
						// existing file.
						if ( destDir != null && !System.IO.Directory.Exists(destDir))
							System.IO.Directory.CreateDirectory(destDir);
						
						destStream = new FileStream(destFilePath,FileMode.Create,FileAccess.ReadWrite);
					}
					catch
					{
						this.ErrorMessage = String.Format(ResourceMgr.Main.Localized("Unable to open destination file '{0}'."),destFilePath);
					}
				}
				return destStream;
			}
			set
			{
				destStream = value;
			}
		} 
		[DescriptionAttribute ("Source file path.")]
		[Browsable(false)]
		[CategoryAttribute("Info"),ReadOnlyAttribute(true)]
		public	virtual	string			SourceFilePath
		{
			get { return srcFilePath; }
			set
			{ 
				FileInfo	fi = new FileInfo(value);
				// An empty or missing file is refused, and the path and length stay unchanged.
				if ( fi.Exists && fi.Length > 0 )
				{
					srcFilePath = value;
					totalLength = fi.Length;
					this.SourceDataType = Path.GetExtension(srcFilePath);
				}
				else
					ErrorMessage = String.Format(ResourceMgr.Main.Localized("Source file doesn't exist or is empty '{0}'."),value);
			}
		} 
		[DescriptionAttribute ("Destination file path.")]
		[Browsable(false)]
		[CategoryAttribute("Info"),ReadOnlyAttribute(true)]
		public	string			DestinationFilePath
		{
			get { return destFilePath;}
			set 
			{
				destFilePath = value;
				this.DestinationDataType = Path.GetExtension(destFilePath);
			}
		}
		[Browsable(false)]
		public	long			TotalSizeInBytes
		{
			get { return totalLength; }
			set { totalLength = value; }
		} 
		[Browsable(false)]
		public	long			BytesProcessed
		{
			get { return bytesProcessed; }
			set { bytesProcessed = value; }
		}
		[Browsable(false)]
		public	TimeSpan		ElapsedTime
		{
			get	{ return DateTime.Now-startTime;}
		}
		[Browsable(false)]
		public	TranscodeProgressHandler	ProgressHandler
		{
			get { return progressHandler; }
			set 
			{
				progressHandler = value;
			}
		} 
		[Browsable(false)]
		public	TranscodeCompleteHandler	CompleteHandler
		{
			get { return completeHandler; }
			set { completeHandler = value; }
		} 
		[Browsable(false)]
		public	ETranscodeStatus		Status
		{
			get { return status; }
		} 
		[Browsable(false)]
		public	string					ErrorMessage
		{
			get { return errorMessage; }
			set 
			{ 
				// Setting any message also marks the job ErrorAbort and releases Process(), so a
				// failed path or stream assignment before Start() makes Process() skip the copy
				// and only call the complete handler.
				errorMessage = value;
				status = ETranscodeStatus.ErrorAbort;
				if ( allDone != null)
					allDone.Set(); // stop the Process()
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Indicates if a transcoding is available between those to files formats
		/// </summary>
		[Browsable(false)]
		virtual public	bool			CanProcess(string srcDataType,string destDataType)
		{
			// The base class supports no format pair, so Create() returns false unless a subclass
			// overrides this.
			return false;
		}
		[Browsable(false)]
		public	bool			CanProcess()
		{
			return CanProcess(this.SourceDataType,this.DestinationDataType);
		}
		virtual public	bool			Create(string uniqueID,string srcPath, string destPath)
		{
			if ( srcPath == null || !File.Exists(srcPath)) return false;

			this.uniqueID = uniqueID;
			this.SourceFilePath = srcPath;
			this.DestinationFilePath = destPath;

			if ( this.uniqueID == null || this.uniqueID.Length <1)
				this.uniqueID = srcPath.GetHashCode().ToString();
			
			if (name == null || name.Length <1)
				name = Path.GetFileNameWithoutExtension(srcPath);

			return CanProcess();
		}		
		/// <summary>
		/// Creates a transcoding job that will transcode from sStream to dStream
		/// </summary>
		virtual public	bool			Create(string uniqueID,Stream sStream, Stream dStream)
		{
			if ( sStream == null || dStream == null ) return false;

			this.uniqueID = uniqueID;
			this.SourceStream = sStream;
			this.DestinationStream = dStream;
			
			return this.CanProcess();
		}		
		#endregion
		#region Private Methods
		virtual protected	void			Process()
		{
			if ( status == ETranscodeStatus.ErrorAbort || status == ETranscodeStatus.UserAbort)
			{
				if ( completeHandler != null )
					completeHandler(this.ID);
				return;
			}
			status = ETranscodeStatus.Inprogress;
			allDone = new ManualResetEvent(false);
			try
			{
				allDone.Reset();
				
				startTime = DateTime.Now;
				DateTime	lastProgressNotificationTime = DateTime.Now;

				byte[]	buffer = new byte[srcBufferSize];

				while ( this.BytesProcessed < this.TotalSizeInBytes )
				{
					int	n = 0;
					try
					{
						n = this.SourceStream.Read(buffer,0,srcBufferSize);
					}
					catch
					{
						ErrorMessage = String.Format(ResourceMgr.Main.Localized("Error reading from file '{0}'."),this.srcFilePath);
					}
					// A failed read or write, HaltProcess() or a source that ends early ends the copy.
					// The write holds the job's lock, so HaltProcess() does not close the stream under it.
					lock (this)
					{
						if ( status != ETranscodeStatus.Inprogress || n == 0 )
							break;
						try
						{
							// write n bytes in the target stream
							this.DestinationStream.Write(buffer,0,n);
						}
						catch
						{
							ErrorMessage = String.Format(ResourceMgr.Main.Localized("Error writing to file '{0}'."),this.destFilePath);
						}
					}
					// Progress comes from the source position rather than a sum of n, so the loop
					// ends when the source has been read up to TotalSizeInBytes.
					this.BytesProcessed = this.SourceStream.Position;

					// Progress callbacks are sent at most every half second, not once per block.
					if (DateTime.Now - lastProgressNotificationTime > TimeSpan.FromSeconds(0.5) )
					{
						lastProgressNotificationTime = DateTime.Now;
						if ( this.progressHandler != null )
							progressHandler(this.ID); 
					}
				}
				allDone.Set();
			}

			// this also handles the user 'halt transcode' case
			catch (ThreadInterruptedException)
			{
				allDone.Set();
			}
			catch (ThreadAbortException)
			{
				allDone.Set();
			}
			catch (Exception ex)
			{
				status = ETranscodeStatus.ErrorAbort;
				errorMessage = ex.Message;
				allDone.Set();
			}
			finally
			{
				try
				{
					// Every path above sets allDone, and so does HaltProcess(), so this returns
					// once the copy has ended or been halted. The streams are closed only after
					// that.
					allDone.WaitOne(); // wait until transcoding completes, lest SourceStream and DestinationStream be closed after we exit
				}
				catch(ThreadInterruptedException)
				{
				}
				catch(ThreadAbortException)
				{
				}
				// The fields: a stream that HaltProcess() has closed is not opened again.
				if ( srcStream != null) srcStream.Close();
				if ( destStream != null)  destStream.Close();

				// Only a copy that reached the full length with no error is Completed. Anything
				// else is a failure: HaltProcess() then finds ErrorAbort, leaves the status alone
				// and only closes and deletes the partial destination file. A user halt stays
				// UserAbort; HaltProcess() has already deleted the file.
				if ( status == ETranscodeStatus.Inprogress && this.BytesProcessed >= this.TotalSizeInBytes )
				{
					status = ETranscodeStatus.Completed;
				}
				else if ( status != ETranscodeStatus.UserAbort )
				{
					status = ETranscodeStatus.ErrorAbort;
					this.HaltProcess();
				}
					
				if ( this.completeHandler != null )
					this.completeHandler(this.ID);
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Initiate the process to halt. Depending on the TranscodeStatus, it may or may have already stopped...
		/// </summary>
		public void HaltProcess()
		{
			if ( status == ETranscodeStatus.Completed)
				return;

			// A running job is signalled through allDone. One already in another non-error state
			// gets UserAbort and the complete handler is called here, because Process() will not
			// call it.
			if ( status == ETranscodeStatus.NotStarted || status == ETranscodeStatus.Inprogress)
			{
				status = ETranscodeStatus.UserAbort;
				// the Process() method will stop when it'll run into the "allDone" event
				if ( allDone != null)
					allDone.Set(); // stop the Process()
			}
			else if ( status != ETranscodeStatus.ErrorAbort) // no need to update status if we've already and some other error
			{
				status = ETranscodeStatus.UserAbort;
				if ( this.completeHandler != null)
					this.completeHandler(this.ID);
			}

			// This always runs, except on Completed, so the output file is deleted on any halt.
			// The path is cleared, so a later call does not delete it again. The lock waits for a
			// write in progress on the worker thread.
			lock (this)
			try
			{
				if (destStream != null)
				{
					destStream.Close();
					destStream = null;
				}

				if ( destFilePath != null)
				{
					File.Delete(destFilePath);
					destFilePath = null;
				}
			}
			catch (Exception ex)
			{
				// The field is set directly, because the property would overwrite the status with
				// ErrorAbort.
				errorMessage = ex.Message;
			}
		}
		/// <summary>
		/// Initiate the transcode process - launch on a thread if none defined...
		/// </summary>
		public void	Start()
		{
			// try to run the job here is no completeHandler is defined
			if ( CompleteHandler == null && ProgressHandler == null)
			{
				Process();
			}
			else // launch a thread to process this job
			{
				if ( thread == null || !thread.IsAlive)
				{
					thread = new Thread(new ThreadStart(Process));
					// The worker takes the caller's cultures, so localized error messages use the
					// caller's language.
					if ( thread.CurrentUICulture != Thread.CurrentThread.CurrentUICulture ) thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
					if ( thread.CurrentCulture != Thread.CurrentThread.CurrentCulture ) thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
					thread.Name = this.GetType().Name+" "+this.Name;
					try
					{
						thread.IsBackground = true;	
						thread.Priority = ThreadPriority.BelowNormal;
						thread.Start();
					}
					//if thread has already aborted or completed
					catch(System.Threading.ThreadStateException)
					{
					}
				}
			}
		}
		/// <summary>
		/// terminar the thread running the Transcode and delete the mess left - can be optionally called before deleting the object
		/// </summary>
		public void Abort()
		{
			this.HaltProcess();
			
			try
			{
				if (thread != null && thread.IsAlive)
				{
					// Interrupt raises ThreadInterruptedException if the worker is blocked in a
					// wait, and Process() catches it. Join waits at most 100 ms.
					thread.Interrupt();
					thread.Join(100);
				}
			}
			//if thread has already aborted or completed
			catch (System.Threading.ThreadStateException)
			{
			}
		}
		virtual public void Dispose(bool disposing)
		{
			try
			{
				// clean up event link lest we leave them alive because they won't go away...
				CompleteHandler = null;
				ProgressHandler = null;

				// must not be called on ASP.NET - thread.Abort() may lead to exception while running
				// Nor from the job's own thread (its completion removing it from the queue): that
				// abort would end the thread inside the queue's lock.
				if (disposing && thread != null && thread.IsAlive && thread != Thread.CurrentThread)
				{
					thread.Abort();
					thread = null;
				}
				else
				{
					this.HaltProcess();
				}
			}
			//if thread has already aborted or completed
			catch (System.Threading.ThreadStateException)
			{
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message);
				throw;
			}

		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~TranscodeBase()
		{
			Dispose(false);
		}
		#endregion
	}
}
