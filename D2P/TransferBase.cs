/*
 * Copies one source to one destination, given either as file paths or as streams, in chunks of
 * srcBufferSize bytes. The copy runs on the caller's thread, or on a background thread when a
 * progress or completion handler is set. Create fills in the paths or streams, and Start runs
 * Process; HaltProcess, Abort and Dispose stop a run and delete the partial destination file. The
 * status field is shared between the copy thread and the stopping methods: ErrorMessage and
 * HaltProcess set an abort state and signal allDone, and Process reads the status before each
 * write and at the end to choose Completed, UserAbort or ErrorAbort.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using Sony.MediaSoftware.CommonUtils;
using ResourceMgr = CommonGUI.ResourceMgr;

namespace D2P
{
  [Serializable, DefaultProperty("Name"),]
  public class TransferBase : ITransfer, IDisposable
  {
    /// <summary>
    /// Size of the read buffer: Process reads up to this many bytes, 102400 (100 KiB), on each pass
    /// of its copy loop.
    /// </summary>
    [NonSerialized]
    protected static int srcBufferSize = 102400;
    [NonSerialized]
    protected static int destBufferSize = 102400;

    /// <summary>
    /// Process creates this event anew for each run and waits on it in its finally block before
    /// closing the streams; it stays null before the first run, so ErrorMessage and HaltProcess
    /// then skip signalling it.
    /// </summary>
    [NonSerialized]
    protected ManualResetEvent allDone;
    [NonSerialized]    
    private Thread thread = null;
    [NonSerialized]
    protected TransferProgressHandler progressHandler = null;
    [NonSerialized]
    protected TransferCompleteHandler completeHandler = null;

    private string name;
    private string uniqueID;

    /// <summary>
    /// Stays -1 until SourceFilePath or the SourceStream setter fills it from the length of the
    /// file or stream; Process compares BytesProcessed with it to decide Completed.
    /// </summary>
    private long totalLength = -1;
    private long bytesProcessed = 0;

    protected ETransferStatus   status  = ETransferStatus.NotStarted;

    private string srcFilePath = null;
    private string destFilePath = null;
    private Stream srcStream = null;
    private Stream destStream = null;

    /// <summary>
    /// Reset when the copy loop begins, so until then ElapsedTime counts from construction.
    /// </summary>
    protected DateTime startTime = DateTime.Now;
    [NonSerialized]
    protected string errorMessage = "";

    public TransferBase()
    {
    }

    #region Properties

    [CategoryAttribute("Info"), ReadOnly(true),
    Browsable(false), 
    DescriptionAttribute("Name of this transfer job"),]
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    [Browsable(false),]
    public string ID
    {
      get { return uniqueID; }
    }

    [Browsable(false),]
    public Stream SourceStream
    {
      get 
      {
        // The file is opened on first use; if opening fails, ErrorMessage marks the job ErrorAbort
        // and null is returned, and the next get tries to open it again.
        if (srcStream == null)
        {
          try
          {
            srcStream = new FileStream(srcFilePath, FileMode.Open, FileAccess.Read);
          }
          catch
          {
            ErrorMessage = string.Format(ResourceMgr.Main.Localized("Unable to open source file '{0}'."), srcFilePath);
          }
        }
        return srcStream;
      }
      set
      {
        srcStream = value;
        // The assigned stream must be non-null and able to report its Length.
        totalLength = srcStream.Length;
      }
    }

    [Browsable(false),]
    public Stream DestinationStream
    {
      get 
      {
        // A missing destination folder is created first; FileMode.Create overwrites an existing
        // file. A failure sets ErrorMessage and returns null.
        if (destStream == null)
        {
          try
          {
            string destFolder = Path.GetDirectoryName(destFilePath);
            if (destFolder != null && !Directory.Exists(destFolder))
            {
              Directory.CreateDirectory(destFolder);
            }

            destStream = new FileStream(destFilePath, FileMode.Create, FileAccess.ReadWrite);
          }
          catch
          {
            ErrorMessage = string.Format(ResourceMgr.Main.Localized("Unable to open destination file '{0}'."), destFilePath);
          }
        }
        return destStream;
      }
      set
      {
        destStream = value;
      }
    }

    [CategoryAttribute("Info"), ReadOnly(true),
    Browsable(false), 
    DescriptionAttribute("Source file path."),]
    public string SourceFilePath
    {
      get { return srcFilePath; }
      set
      {
        FileInfo fi = new FileInfo(value);
        // Only an existing, non-empty file is taken; otherwise the previous path and length are
        // kept and ErrorMessage sets ErrorAbort, so Process will only report completion. A 0-byte
        // file, for example, ends up here.
        if (fi.Exists && fi.Length > 0)
        {
          srcFilePath = value;
          totalLength = fi.Length;
        }
        else
        {
          ErrorMessage = string.Format(ResourceMgr.Main.Localized("Source file doesn't exist or is empty '{0}'."), value);
        }
      }
    }

    [CategoryAttribute("Info"), ReadOnly(true),
    Browsable(false), 
    DescriptionAttribute("Destination file path."),]
    public string DestinationFilePath
    {
      get { return destFilePath; }
      set
      {
        destFilePath = value;
      }
    }

    [Browsable(false),]
    public long TotalSizeInBytes
    {
      get { return totalLength; }
      set { totalLength = value; }
    }

    [Browsable(false)]
    public long BytesProcessed
    {
      get { return bytesProcessed; }
      set { bytesProcessed = value; }
    }

    [Browsable(false)]
    public TimeSpan ElapsedTime
    {
      get {  return DateTime.Now - startTime; }
    }

    [Browsable(false)]
    public TransferProgressHandler ProgressHandler
    {
      get { return progressHandler; }
      set { progressHandler = value; }
    }

    [Browsable(false)]
    public TransferCompleteHandler CompleteHandler
    {
      get { return completeHandler; }
      set { completeHandler = value; }
    }

    [Browsable(false)]
    public ETransferStatus Status
    {
      get { return status; }
    }

    [Browsable(false)]
    public string ErrorMessage
    {
      get { return errorMessage; }
      set 
      { 
        // Setting a message is also how failures are signalled: ErrorAbort ends the copy loop at
        // its next status check, and setting allDone lets the wait in Process return.
        errorMessage = value;
        status = ETransferStatus.ErrorAbort;
        if (allDone != null)
        {
          allDone.Set();
        }
      }
    }

    #endregion

    /// <summary>
    /// Returns false only for a null or missing source; an empty source still returns true but
    /// leaves the job in ErrorAbort through SourceFilePath. The ID defaults to the hash code of the
    /// source path, and the name defaults to the file name without its extension, e.g.
    /// "C:\a\clip.mp4" gives "clip".
    /// </summary>
    public virtual bool Create(string uniqueID, string srcPath, string destPath)
    {
      if (srcPath == null || !File.Exists(srcPath))
      {
        return false;
      }

      this.uniqueID = uniqueID;
      
      SourceFilePath = srcPath;
      DestinationFilePath = destPath;

      if (uniqueID == null || this.uniqueID.Length < 1)
      {
        this.uniqueID = srcPath.GetHashCode().ToString();
      }

      if (name == null || name.Length < 1)
      {
        name = Path.GetFileNameWithoutExtension(srcPath);
      }

      return true;
    }

    /// <summary>
    /// Stream variant: the ID is kept as given and no name is set; the streams take the place of
    /// the files that would otherwise be opened on first use.
    /// </summary>
    public virtual bool Create(string uniqueID, Stream sStream, Stream dStream)
    {
      if (sStream == null || dStream == null )
      {
        return false;
      }

      this.uniqueID = uniqueID;

      SourceStream = sStream;
      DestinationStream = dStream;

      return true;
    }

    protected virtual void Process()
    {
      // A job already aborted by the user, or one that failed before starting, only reports
      // completion.
      if (status == ETransferStatus.ErrorAbort || status == ETransferStatus.UserAbort)
      {
        if (completeHandler != null)
        {
          completeHandler(ID);
        }

        return;
      }
      status = ETransferStatus.Inprogress;

      FileInfo srcFile = null;
      long     srcFileSize = 0;
      try
      {
        srcFile = new FileInfo(SourceFilePath);
      }
      catch
      {
      }
      finally
      {
        if (srcFile != null && srcFile.Exists)
        {
          srcFileSize = srcFile.Length;
        }
      }

      // If the source could not be read, srcFileSize stays 0 and this check passes. A 5 GB source
      // aimed at a drive with 2 GB free aborts here before any stream is opened; the message takes
      // the first character of the destination path as the drive.
      long destFreeSpace = FileTools.DriveFreeSpace(Path.GetPathRoot(DestinationFilePath));

      if (srcFileSize > destFreeSpace)
      {
        status = ETransferStatus.ErrorAbort;
        errorMessage = string.Format(ResourceMgr.Main.Localized("Out of space at destination {0}:."), DestinationFilePath.Substring(0,1));
        try
        {
          // The fields: the destination is not opened, and emptied, only to be closed.
          if (srcStream != null)
          {
            srcStream.Close();
          }
          if (destStream != null)
          {
            destStream.Close();
          }
        }
        catch
        {
        }
        if (completeHandler != null)
        {
          completeHandler(ID);
        }
        return;
      }

      // Unsignalled until the copy ends, fails or is halted.
      allDone = new ManualResetEvent(false);
      try
      {
        allDone.Reset();
        startTime = DateTime.Now;

        DateTime lastTime = DateTime.Now;

        byte[] buffer = new byte[srcBufferSize];
        int numBytesRead;
        do
        {
          numBytesRead = 0;
          try
          {
            // A read error sets ErrorAbort through ErrorMessage and leaves numBytesRead at 0, so
            // the status check below breaks out of the loop.
            numBytesRead = SourceStream.Read(buffer, 0, srcBufferSize);
          }
          catch
          {
            ErrorMessage = string.Format(ResourceMgr.Main.Localized("Error reading from file '{0}'."), srcFilePath);
          }

          // A failed read or write, or HaltProcess, ends the copy. The write holds the job's lock,
          // so HaltProcess does not close the stream under it.
          lock (this)
          {
            if (status != ETransferStatus.Inprogress)
            {
              break;
            }
            try
            {
              // At the end of the source the last pass writes 0 bytes, and the loop then stops
              // because numBytesRead is 0.
              DestinationStream.Write(buffer, 0, numBytesRead);
            }
            catch
            {
              ErrorMessage = string.Format(ResourceMgr.Main.Localized("Error writing to file '{0}'."), destFilePath);
            }
          }

          // Progress follows the source position, and the handler is called at most about twice a
          // second rather than on every chunk.
          BytesProcessed = SourceStream.Position;
          if (DateTime.Now - lastTime > TimeSpan.FromSeconds(.5))
          {
            lastTime = DateTime.Now;
            if (progressHandler != null)
            {
              progressHandler(ID);
            }
          }
        } while (numBytesRead != 0);

        if (status == ETransferStatus.Inprogress)
        {
          // Ensures the final check below sees BytesProcessed >= TotalSizeInBytes after a clean
          // run.
          BytesProcessed = TotalSizeInBytes;
        }
        allDone.Set();
      }
      catch (System.Threading.ThreadInterruptedException)
      {
        // Abort interrupts the thread after HaltProcess has already set UserAbort, so only the
        // event needs setting here.
        allDone.Set();
      }
      catch (System.Threading.ThreadAbortException)
      {
        allDone.Set();
      }
      catch (Exception ex)
      {
        status = ETransferStatus.ErrorAbort;
        errorMessage = ex.Message;
        allDone.Set();
      }
      finally
      {
        try
        {
          // Every path through the try above sets allDone, so this wait returns at once.
          allDone.WaitOne();
        }
        catch (System.Threading.ThreadInterruptedException)
        {
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        try // Close the streams (the fields: a stream HaltProcess has closed is not opened again)
        {
          if (srcStream != null)
          {
            srcStream.Close();
          }
          if (destStream != null)
          {
            destStream.Close();
          }
        }
        catch
        {
        }
        // Only a copy that ran to the full length without an error or abort is Completed; a user
        // abort stays UserAbort, and a run that stops early otherwise ends as ErrorAbort.
        if (status == ETransferStatus.Inprogress && BytesProcessed >= TotalSizeInBytes)
        {
          status = ETransferStatus.Completed;
        }
        else if (status != ETransferStatus.UserAbort)
        {
          status = ETransferStatus.ErrorAbort;
        }
        if (completeHandler != null)
        {
          completeHandler(ID);
        }
      }
    }

    /// <summary>
    /// A job that is running or not yet started becomes UserAbort and its run reports completion
    /// itself. A job in any other state except ErrorAbort becomes UserAbort and is reported here,
    /// since no run will report it. The cleanup below also runs for ErrorAbort, so a failed job's
    /// destination file is deleted.
    /// </summary>
    public void HaltProcess()
    {
      if (status == ETransferStatus.Completed)
      {
        return; // transfer completed ok - nothing to do
      }

      if (status == ETransferStatus.Inprogress || status == ETransferStatus.NotStarted)
      {
        status = ETransferStatus.UserAbort;
        if (allDone != null)
        {
          allDone.Set();
        }
      }
      else if (status != ETransferStatus.ErrorAbort)
      {
        status = ETransferStatus.UserAbort;
        if (completeHandler != null)
        {
          completeHandler(ID);
        }
      }

      // always attempt to clean up but not if transfer was completed!
      // The lock waits for a write in progress on the copy thread.
      lock (this)
      try
      {
        string path = destFilePath; // cleared before the stream is closed, so the copy thread can't create the file again
        destFilePath = null;
        if (destStream != null)
        {
          destStream.Close();
          destStream = null;
        }
        if (path != null)
        {
          // Deletes whatever the run has written; Completed returns before reaching this point, so
          // a finished file is kept.
          File.Delete(path);
          destFilePath = null;
        }
      }
      catch(Exception ex)
      {
        // Cleanup errors are recorded without changing the status.
        errorMessage = ex.Message;
        return;
      }
    }

    #region Controls

    public void Start()
    {
      // With no handlers, the copy runs synchronously on the caller's thread and Start returns
      // only when it has finished.
      if (CompleteHandler == null && ProgressHandler == null)
      {
        Process();
      }
      else if (thread == null || !thread.IsAlive)
      {
        thread = new Thread(new ThreadStart(Process));
        // The caller's cultures are copied so localized messages from the copy thread match the
        // caller's language.
        if (thread.CurrentUICulture != Thread.CurrentThread.CurrentUICulture)
        {
          thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        }
        if (thread.CurrentCulture != Thread.CurrentThread.CurrentCulture)
        {
          thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
        }
        thread.Name = this.GetType().Name + " " + Name;
        try
        {
          // IsBackground and Priority are set before Start: Mono ends the process when the
          // priority of a thread that has already ended is set.
          thread.IsBackground = true;
          thread.Priority = ThreadPriority.BelowNormal;
          thread.Start();
        }
        catch(System.Threading.ThreadStateException)
        {}

      }
    }

    public void Abort()
    {
      // HaltProcess sets UserAbort and signals allDone first; the interrupt then wakes the thread
      // if it is blocked, and Join waits at most 100 ms for it to end.
      HaltProcess();

      try
      {
        if (thread != null && thread.IsAlive)
        {
          thread.Interrupt();
          thread.Join(100);
        }
      }
      catch (System.Threading.ThreadStateException)
      {
      }
    }

    #endregion Controls

    #region Dispose

    public virtual void Dispose(bool disposing)
    {
      try
      {
        // Handlers are cleared first, so no callbacks arrive after disposal begins.
        CompleteHandler = null;
        ProgressHandler = null;

        if (disposing && thread != null && thread.IsAlive && thread != Thread.CurrentThread)
        {
          // The abort is caught inside Process, which then closes the streams. Not from the
          // transfer's own thread (its completion removing it from the queue): that abort would end
          // the thread inside the queue's lock.
          thread.Abort();
          thread = null; // let finalize clean it up
        }
        else
        {
          // Reached from the finalizer (disposing is false), when no thread is running, or when
          // called from the transfer's own thread; the job is halted and its destination deleted.
          HaltProcess();
        }
      }
      catch(System.Threading.ThreadStateException)
      {}
      catch 
      {
        throw;
      }
    }

    public void Dispose()
    {
      // Runs the managed cleanup, then tells the garbage collector to skip the finalizer.
      Dispose(true);
      GC.SuppressFinalize(this); // Take yourself off the Finalization queue 
    }

    // This finalizer is called when Garbage collection occurs, but only if the IDisposable.Dispose method wasn't already called.
    ~TransferBase()
    {
      // Passes false, so the copy thread is not aborted; only HaltProcess runs.
      Dispose(false);
    }

    #endregion Dispose
  }
}
