/*
 * Declares the contracts for two kinds of long-running jobs, one that moves data and one that
 * converts it between data types, each with a matching status enum and callback delegates. A job
 * takes the string ID given to Create, which binds it either to file paths or to streams, and
 * Start and Abort then drive it. The progress and complete callbacks receive only that ID, so
 * listeners read the byte counts, elapsed time, status and error text back through the job's
 * properties.
 */
using System;
using System.IO;

namespace D2P
{
	public enum ETransferStatus
	{
		/// <summary>
		/// The two abort values keep a job cancelled by the user apart from one stopped by an
		/// error.
		/// </summary>
		NotStarted, Inprogress, UserAbort, ErrorAbort, Completed
	};

	public enum ETranscodeStatus
	{
		NotStarted, Inprogress, UserAbort, ErrorAbort, Completed
	};

	/// <summary>
	/// Each callback carries only the job's ID, so one handler shared by several jobs can tell them
	/// apart by it.
	/// </summary>
	public delegate void TransferProgressHandler(string transferID);
	public delegate void TransferCompleteHandler(string transferID);
	public delegate void TranscodeProgressHandler(string transcodeID);
	public delegate void TranscodeCompleteHandler(string transcodeID);

	public interface ITransfer : IDisposable
	{
		string Name { get; set; }
		string ID { get; }
		string SourceFilePath { get; set; }
		string DestinationFilePath { get; set; }
		Stream SourceStream { get; set; }
		Stream DestinationStream { get; set; }
		long TotalSizeInBytes { get; set; }
		long BytesProcessed { get; }
		System.TimeSpan ElapsedTime { get; }
		TransferProgressHandler ProgressHandler { get; set; } 
		TransferCompleteHandler CompleteHandler { get; set; }
		ETransferStatus Status { get; }
		string ErrorMessage { get; }

		/// <summary>
		/// Both overloads return a bool that reports whether the job could be set up from the given
		/// paths or streams.
		/// </summary>
		bool Create(string uniqueID, string srcPath, string destPath);
		bool Create(string uniqueID, Stream srcStream, Stream destStream);
		void Start();
		void Abort();
	}

	public interface ITranscode : IDisposable
	{
		string Name { get; set; }
		string ID { get; }
		string SourceFilePath { get; set; }
		string DestinationFilePath { get; set; }
		Stream SourceStream { get; set; }
		Stream DestinationStream { get; set; }
		string SourceDataType { get; set; }
		string DestinationDataType { get; set; }

		long TotalSizeInBytes { get; set; }
		long BytesProcessed { get; }
		System.TimeSpan ElapsedTime { get; }

		TranscodeProgressHandler ProgressHandler { get; set; }
		TranscodeCompleteHandler CompleteHandler { get; set; }
		ETranscodeStatus Status { get; }
		string ErrorMessage { get; }

		bool CanProcess(string srcDataType, string destDataType);
		bool CanProcess();
		bool Create(string uniqueID, string srcPath, string destPath);
		bool Create(string uniqueID, Stream srcStream, Stream destStream);
		void Start();
		void Abort();
	}
}
