using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;

namespace D2P
{
	/// <summary>
	/// MP3 stream class provides a Read-Only access to an MP3 file. This class <b>expects</b>
	/// source MP3 file to have a PCM decodable format.
	/// </summary>
	public class MP3Stream : Sony.MediaSoftware.CommonUtils.Wave.WaveStream
	{
		/// <summary>
		/// Read only access to the duration of the source.
		/// </summary>
		public int Duration
		{
			// Whole seconds, truncated from the byte count after the ID3 tag divided by the
			// scanned average bytes per second.
			get { return duration; }
		}

		/// <summary>
		/// Read only access to the bit rate of source.
		/// </summary>
		public int BitRate
		{
			get 
			{
				// -1 means no open source stream or decode context.
				int bitRate = -1;
				if(mp3Stream != null && mp3Ctx != null)
				{
					// Bits per second: the constructor stores the scanned nAvgBytesPerSec times 8,
					// so 16000 bytes/s reads back as 128000.
					bitRate = mp3Ctx.nSrcBitrate;
				}

				return bitRate;
			}
		}

		/// <summary>
		/// Source MP3 file stream.
		/// </summary>
		protected FileStream mp3Stream;

		// Read ID3 header, remove it from stream
		private int ID3HeaderOffset(ref FileStream inStream)
		{
			// Stays 0 when there is no ID3 tag, so the caller's seek leaves the stream at the
			// start.
			int headerLength = 0;
			byte[] headerData = new byte[10];

			// Check for ID3 header at start of file
			inStream.Position = 0;
			// The result of this Read is not checked; a file shorter than 10 bytes leaves the rest
			// of the array zero, which cannot match the "ID3" test.
			inStream.Read(headerData, 0, headerData.Length);
			// Rewinds so the stream position is the same whether or not a tag is found.
			inStream.Position = 0;
			// Each size byte holds 7 bits, so bytes 00 00 02 01 give (2 << 7) | 1 = 257, plus 10
			// for the header = 267.
			if((headerData[0] == 'I') && (headerData[1] == 'D') && (headerData[2] == '3'))
			{
				// Get size bytes in 'synch safe' integer format, see spec
				headerLength = ((headerData[6] & 0x7F) << 21) |
					((headerData[7] & 0x7F) << 14) | 
					((headerData[8] & 0x7F) << 7) |
					(headerData[9] & 0x7F);

				// Size excludes the 10 byte header itself
				headerLength += headerData.Length;
			}

			// Return the offset to the end of the ID3 header
			return headerLength;
		}

		private Mp3.MpegLayer3WaveFormat mp3wf = null;
		private Mp3.Dec2Context mp3Ctx = null;
		private byte[] srcBuffer = null;
		private byte[] dstBuffer = null;
		private Mp3.Dec2Data mp3Src = null;
		private Mp3.Dec2Data mp3Dst = null;
		/// <summary>
		/// Byte offset of the PCM handed out by Read, counted from the first decoded byte.
		/// </summary>
		private long streamPos = 0;
		/// <summary>
		/// bufferStart and bufferEnd are the PCM offsets held in dstBuffer; Read copies from index
		/// streamPos - bufferStart.
		/// </summary>
		private int bufferStart = 0;
		private int bufferEnd = 0;
		private int duration = 0;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inStream">Open source MP3 stream</param>
		public MP3Stream(FileStream inStream) : base(new MemoryStream())
		{
			string inputFileName = inStream.Name;

			// Check for mp3dec.dll
			try
			{
				// Any exception here, such as a missing native DLL, is reported as the decoder not
				// being found.
				Mp3.Dec2GetVersion();
			}
			catch
			{
				throw new Exception(CommonGUI.ResourceMgr.Main.Localized("Cannot locate mp3dec.dll."));
			}

			// Save external stream reference
			mp3Stream = inStream;

			// Find and remove ID3 header
			int id3Offset = ID3HeaderOffset(ref mp3Stream);
			// Everything after this works on the data past the tag, so the native decoder never
			// sees the ID3 bytes.
			mp3Stream.Position = id3Offset;

			// Compute source mp3 length
			int Source_Mp3Length = (int)(mp3Stream.Length - mp3Stream.Position);

			// Prepare mp3 format, init to defaults
			mp3wf = new Mp3.MpegLayer3WaveFormat();

			// Read a chunk of MP3 file for scanning
			srcBuffer = new byte[4096];
			int result;
			int bytesProcessed = 0;
			try
			{
				bytesProcessed = mp3Stream.Read(srcBuffer, 0, srcBuffer.Length);
				// The scan read moved the position; reset it so the first decode starts at the
				// first frame.
				mp3Stream.Position = id3Offset;
			}
			catch
			{
				throw new Exception(String.Format(CommonGUI.ResourceMgr.Main.Localized("Cannot read file '{0}'."),inputFileName));
			}

			// At most 2048 of the bytes read are scanned, even though up to 4096 may have been
			// read.
			result = Mp3.Dec2ScanBufferFormat(srcBuffer, Math.Min(bytesProcessed, 2048), mp3wf, 0);
			if(result < 0)
			{
				throw new Exception(String.Format(CommonGUI.ResourceMgr.Main.Localized("MP3 file '{0}' is unreadable."), inputFileName));
			}

			// Calculate duration in seconds
			duration = (int)(Source_Mp3Length / mp3wf.wfx.nAvgBytesPerSec);

			// Init MP3 decode context
			mp3Ctx = new Mp3.Dec2Context();
			// Restores bits per second from bytes per second; BitRate reports this value.
			mp3Ctx.nSrcBitrate = (int)mp3wf.wfx.nAvgBytesPerSec * 8;
			mp3Ctx.nSrcChannels = mp3wf.wfx.nChannels;
			mp3Ctx.nSrcSFreq = (int)mp3wf.wfx.nSamplesPerSec;
			mp3Ctx.nSrcBlockSize = mp3wf.nBlockSize;
			mp3Ctx.nSrcFramesPerBlock = mp3wf.nFramesPerBlock;
			mp3Ctx.nDstChannels = mp3Ctx.nSrcChannels;
			mp3Ctx.nDstSFreq = mp3Ctx.nSrcSFreq;
			
			// Output pcm sample format, 16-bit is normal
			mp3Ctx.nDstBitsPerSample = 16;

			// Set up decoder src and dest buffer, using unmanaged mem
			mp3Src = new Mp3.Dec2Data();
			// The native calls take unmanaged buffers, so managed data is copied in and out of
			// these on every decode.
			mp3Src.buf = Marshal.AllocCoTaskMem(srcBuffer.Length);
			mp3Src.cbLength = srcBuffer.Length;
			mp3Src.cbLengthUsed = 0;
			mp3Dst = new Mp3.Dec2Data();
			mp3Dst.buf = IntPtr.Zero;
			mp3Dst.cbLength = 0;
			mp3Dst.cbLengthUsed = 0;

			// Setup wave format for PCM output
			waveFormat = new Sony.MediaSoftware.CommonUtils.Wave.WaveFormat(mp3wf.wfx.nSamplesPerSec,16,mp3wf.wfx.nChannels);

			// Determine the decode buffer size
			result = Mp3.Dec2BufferSize(mp3Ctx, mp3Src, mp3Dst, 1);

			// A nonzero result means mp3Dst.cbLength cannot be used to size dstBuffer.
			if(result != 0)
			{
				throw new Exception(CommonGUI.ResourceMgr.Main.Localized("Problem creating MP3 decode buffers."));
			}

			// dstBuffer and the unmanaged mp3Dst.buf have the same size, so one decode result
			// always fits.
			dstBuffer = new byte[mp3Dst.cbLength];
			mp3Dst.buf = Marshal.AllocCoTaskMem(dstBuffer.Length);

			// Open the MP3 decoder for decoding
			result = Mp3.Dec2Open(mp3Ctx, 0);
			if(result != 0)
			{
				throw new Exception(CommonGUI.ResourceMgr.Main.Localized("Problem opening MP3 for decode."));
			}

			// Force a read of the encode file
			mp3Src.cbLength = 0;
			// A zero cbLength makes DecodeMp3 read from the file, so PCM is ready before the first
			// Read.
			DecodeMp3();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fileName">File name of source MP3 file to open</param>
		public MP3Stream(string fileName) : this(new FileStream(fileName, FileMode.Open, FileAccess.Read))
		{
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~MP3Stream()
		{
			// Dispose closes the file and the decoder context and frees the CoTaskMem buffers.
			Dispose();
		}

		/// <summary>
		/// Dispose this instance of the MP3Stream.
		/// </summary>
		public override void Dispose()
		{
			if(mp3Stream != null)
			{
				mp3Stream.Close();
			}

			if(mp3Ctx != null)
			{
				Mp3.Dec2Close(mp3Ctx);
			}

			// Zeroed once freed, so a second Close or Dispose frees nothing twice.
			if(mp3Src != null)
			{
				Marshal.FreeCoTaskMem(mp3Src.buf);
				mp3Src.buf = IntPtr.Zero;
			}

			if(mp3Dst != null)
			{
				Marshal.FreeCoTaskMem(mp3Dst.buf);
				mp3Dst.buf = IntPtr.Zero;
			}
			
			// Suppresses the finalizer so a later collection does not repeat the close.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Read only access to CanRead property
		/// </summary>
		public override bool CanRead
		{
			get 
			{
				// Reflects the wrapped file; after Dispose this is false because the file is
				// closed.
				return mp3Stream.CanRead;
			}
		}

		/// <summary>
		/// Read only access to CanSeek property
		/// </summary>
		public override bool CanSeek
		{
			get 
			{
				// Decoding moves forward only, so seeking is never supported.
				return false;
			}
		}

		/// <summary>
		/// Read only access to CanWrite property
		/// </summary>
		public override bool CanWrite
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Read only access to length property
		/// </summary>
		public override long Length
		{
			get 
			{
				// Compressed file length, including any ID3 tag, not the PCM length Read produces.
				return mp3Stream.Length;
			}
		}

		/// <summary>
		/// Read only access to the stream position.
		/// </summary>
		public override long Position
		{
			get 
			{
				// Position in the compressed file, not in the PCM; the transcoders use it as their
				// progress count.
				return mp3Stream.Position;
			}
			set 
			{
				throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Seek functionality is not supported.
		/// </summary>
		/// <param name="pos">Seek position relative to o</param>
		/// <param name="o">Start of seek position</param>
		/// <returns></returns>
		public override long Seek(long pos, System.IO.SeekOrigin o)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Decode MP3 data
		/// </summary>
		private void DecodeMp3()
		{
			// Assumes the buffer size has been calculated. Assumes subclass has
			// configured context properly.

			// Only read data if requested, i.e. pcm is in sync
			if(mp3Src.cbLength == 0)
			{
				// Fill the whole thing up
				int fillSize = srcBuffer.Length - mp3Src.cbLength;

				// Round to an mp3 block boundary for decoder.
				if(mp3Ctx.nSrcBlockSize > 1)
				{
					// Drops any partial block; for example 4096 with a 418-byte block gives 9
					// blocks, or 3762 bytes.
					int numBlocks = fillSize / mp3Ctx.nSrcBlockSize;
					fillSize = numBlocks * mp3Ctx.nSrcBlockSize;
				}
				
				// Read the source data from disk
				int dataRead = mp3Stream.Read(srcBuffer, 0, fillSize);

				// If we did read data, give it to context
				if(dataRead >= 0)
				{
					// A Read that returns 0 leaves cbLength at 0, which is the end-of-file state
					// tested after decoding.
					mp3Src.cbLength += dataRead;
				}
			}

			// Clear return state
			mp3Src.cbLengthUsed = 0;
			// Clears the outputs so the decoder reports only what this call consumed and produced.
			mp3Dst.cbLengthUsed = 0;

			// Point conversion API at our buffers
			Marshal.Copy(srcBuffer, 0, mp3Src.buf, mp3Src.cbLength);

			// Decode MP3 CODEC data in source buffer
			int Mp3RetVal = Mp3.Dec2Convert(mp3Ctx, mp3Src, mp3Dst);

			// Transfer converted data to host buffer
			Marshal.Copy(mp3Dst.buf, dstBuffer, 0, mp3Dst.cbLengthUsed);

			// Test return state of convert
			if(Mp3RetVal != 0)
			{
				// Thrown after the copy, so any bytes already produced still reach dstBuffer.
				throw new Exception(CommonGUI.ResourceMgr.Main.Localized("Problem converting MP3 to PCM."));
			}

			// Test for end of file or nothing done
			if((mp3Src.cbLength == 0)&&(mp3Dst.cbLengthUsed == 0)) return;
			
			// Handle issue where Dec2 internal buffers don't cleanly align to
			// our buffers. This is actually the cache of data provided
			// by the user/app during the read file operations (Src or source buffer
			// is mp3 file data).
			if((mp3Src.cbLengthUsed != 0)&&(mp3Src.cbLengthUsed < mp3Src.cbLength))
			{
				// Shift bytes forward
				for(int i=0; i<(mp3Src.cbLength - mp3Src.cbLengthUsed); i++)
				{
					// Moves the bytes the decoder did not consume to the front so the next call
					// picks them up first.
					srcBuffer[i] = srcBuffer[mp3Src.cbLengthUsed + i];
				}
			}

			// Adjust length of encoded data in src buffer
			mp3Src.cbLength = mp3Src.cbLength - mp3Src.cbLengthUsed;

			// Update our start and end from decoded block
			bufferStart = bufferEnd;
			// The new block comes directly after the previous one in PCM offsets, with no gap.
			bufferEnd = bufferStart + mp3Dst.cbLengthUsed;
		}

		/// <summary>
		/// Read count bytes of data from stream
		/// </summary>
		/// <param name="buf">Caller supplied buffer for reading used for reading</param>
		/// <param name="ofs">Offset into buf for where read starts</param>
		/// <param name="count">Number of bytes caller wants to read</param>
		/// <returns></returns>
		public override int Read(byte[] buf, int ofs, int count)
		{
			// Limit read to number of bytes in buffer
			int bytesRequested = count;

			// Test if caller wants all the data we currently have, or more
			// Must check stream 'Length' to get true EOF. See Note below.
			if((streamPos + bytesRequested) >= bufferEnd)
			{

				// NOTE: Audio output devices, like direct sound or wav out, can handle it when
				// the Read call returns a byte count less than was requested, this is NOT
				// an EOF error. BUT Midi objects, like a conductor, can't handle this and
				// will cause an unexpected app termination, since the conductor does NOT
				// test for EOF. BOO, BOO to Midi objects.

				// Adjust number of bytes caller can have
				bytesRequested = (int)(bufferEnd - streamPos);
			
				// Need more mp3 data, get some before satisfying request
				if(bytesRequested > 0)
					Buffer.BlockCopy(dstBuffer, (int)(streamPos - bufferStart), buf, ofs, bytesRequested);

				// Now request the next buffer
				DecodeMp3();
			}
			else
			{
				// Copy request from buffer to caller
				if(bytesRequested > 0)
					Buffer.BlockCopy(dstBuffer, (int)(streamPos - bufferStart), buf, ofs, bytesRequested);
			}

			// Update current stream position
			streamPos += bytesRequested;

			// Return the number of bytes transfered to caller
			return (bytesRequested);
		}

		/// <summary>
		/// Write-only stream access not allowed.
		/// </summary>
		/// <param name="buf">Pointer to a buffer</param>
		/// <param name="ofs">Buffer offset</param>
		/// <param name="count">Buffer size</param>
		public override void Write(byte[] buf, int ofs, int count)
		{
			// The stream is read-only.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// method to close the stream. Don't call this unless you know what you're doing.
		/// Use Dispose instead.
		/// </summary>
		public override void Close()
		{
			// Close and Dispose do the same thing, so calling both repeats the close.
			Dispose();
		}
	}
}
