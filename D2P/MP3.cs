using System;
using System.Runtime.InteropServices;

namespace D2P
{
	/// <summary>
	/// MP3 encoder/decoder DLL interface
	/// </summary>
	internal class Mp3
	{
		#region -- Constructor --

		public Mp3()
		{
		}
		#endregion

		#region MP3 DLL Wrapper Definitions


		#region -- Enums --

		public enum EDec2Return:int
		{
			OK = 0,
			ERR_INITFAILED = 1,
			ERR_DONEFAILED = 2,
			ERR_OPENFAILED = 3,
			ERR_CLOSEFAILED = 4,
			ERR_RESETFAILED = 5,
			ERR_CONVERT = 6,
			ERR_NOTALLOWED = 7,
			ERR_ILLEGALCOMBINATION = 8,
			ERR_WRONGPARA = 9,
			ERR_WRONGSTRUCTSIZE = 10,
			ERR_NOTOPEN = 11
		}

		public enum EEncInputFormat:int
		{
			Short = 0,
			Float = 1
		}

		public enum EEncAncMode:int
		{
			MP3ANCRAW = 0,
			MP3ANCFHG = 1
		}

		public enum EEncPaddingMode:int
		{
			ISO = 0,	/* ISO specification defined criteria */
			Never,	/* Never let the encoder use padding */
			Always	/* Always use padding */
		}

		#endregion


		#region -- Classes --

		/// <summary>
		/// Sequential layout mirrors the native output-format struct field for field; reordering,
		/// adding or retyping a field shifts every later offset the encoder reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class EncOutputFormat
		{
			/// <summary>
			/// Zero leaves the sample rate unset; the default bit rate of 128*1000 is expressed in
			/// bits per second, so 128 kbps.
			/// </summary>
			public uint sampleRate = 0;          /* Sample rate for output      */
			public uint numChannels = 0;         /* Number of channels for input/output  */
			public uint bitRate = 128*1000;          /* Bit rate for output         */
		}

		/// <summary>
		/// Passed back by reference from the encoder, so the layout here has to match the list the
		/// DLL returns.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class EncOutputFormatList
		{
			public uint numEntries = 0;         /*  Number of entries in list  */
			/// <summary>
			/// Points to numEntries EncOutputFormat entries laid out one after another, read with
			/// Marshal.PtrToStructure.
			/// </summary>
			public IntPtr format = IntPtr.Zero;
		}

		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class EncAncillary
		{
			/* Define format of ancillary data */
			public EEncAncMode ancMode = EEncAncMode.MP3ANCRAW;
			public uint ancRate = 0;               /* Ancillary data rate in bps */
		}

		/// <summary>
		/// Exchanged whole with the encoder through EncGetCurrentConfiguration and
		/// EncSetConfiguration, so field order and sizes must match the native configuration struct
		/// exactly.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class EncConfiguration
		{
			public EEncInputFormat  inputFormat = EEncInputFormat.Short;    /*  input file format - UI driven (no dll internal use)  */
			public EEncPaddingMode  paddingMode = EEncPaddingMode.ISO;      /*  padding format - UI driven (no dll internal use)  */
			/// <summary>
			/// Flags are uint rather than bool so each one keeps the 4-byte width of the native
			/// field.
			/// </summary>
			public uint					dualMono = 0;		/* TRUE=Mono(Left) and Mono(Right), FALSE=Stereo    */
			public uint                 stereo = 1;         /*  Mono=FALSE, Stereo=TRUE  */
			public uint                 allowIntensity = 1; /*  Enable intensity coding - usually true  */
			public uint                 allowMidside = 1;   /*  Enable mid-side coding - usually true  */
			public uint                 allowDownmix = 1;   /*  Allow downsampling of 48, 44.1 & 32 *  to 24, 22.05 & 16 kHz  */
			public uint                 writeCRCheck = 1;   /*  Enable CRC checks  */
			public uint                 vbrMode = 0;        /*  Enable variable bit rate  */
			public uint					privateBit = 0;			/* Encoder private bit - no functional imporance */
			public uint					copyrightBit = 0;		/* Encoder copyright bit - no functional imporance */
			public uint					originalBit = 0;		/* Encoder original bit - no functional imporance */
			public float                maximumBandwidth = 0;   /*  LPF Audio Bandwidth  */
			/// <summary>
			/// Read-only fields keep their slots in the layout: removing them would move ancillary
			/// to a different offset.
			/// </summary>
			public readonly UInt32		codecDelay = 0;			/* Read-Only */
			public readonly UInt32		nFramesInMeta = 0;		/* Read-Only */
			public readonly UInt32		cbMetaframeSize = 0;	/* Read-Only */
			/// <summary>
			/// Embedded class instance laid out inline after the read-only fields; it must never be
			/// null when the configuration is marshalled.
			/// </summary>
			public EncAncillary      ancillary = new EncAncillary();
		} 

		/// <summary>
		/// Public class WaveFormatEx
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]  
		public class WaveFormatEx
		{ 
			/// <summary>
			/// Format tag 1 with one channel is a mono PCM default.
			/// </summary>
			public ushort      wFormatTag = 1;              /* format type */
			public ushort      nChannels = 1;               /* number of channels (i.e. mono, stereo...) */
			public uint        nSamplesPerSec = 0;       /* sample rate */
			public uint        nAvgBytesPerSec = 0;      /* for buffer estimation */
			public ushort      nBlockAlign = 0;             /* block size of data */
			public ushort      wBitsPerSample = 0;          /* number of bits per sample of mono data */
			public ushort      cbSize = 0;                  /* the count in bytes of the size of extra */
		}								 /* information (after cbSize) */ 

		/// <summary>
		/// Public class MpegLayer3WaveFormat
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]   
		public class MpegLayer3WaveFormat
		{ 
			/// <summary>
			/// Must be allocated here so the decoder's scan can write into an inline header.
			/// </summary>
			public WaveFormatEx wfx = new WaveFormatEx();                     /* Internal class for header */  
			public ushort        wID = 0;                                     /* Encoder parameters see acm files for clarity */
			public uint       fdwFlags = 0;                           
			public ushort        nBlockSize = 0;                              
			public ushort        nFramesPerBlock = 0;                         
			public ushort        nCodecDelay = 0;                             
		}

		/// <summary>
		/// The decoder checks cbSize against its own struct size; a changed layout shows up as
		/// ERR_WRONGSTRUCTSIZE.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class Dec2Context
		{
			/// <summary>
			/// 40 is the byte size of the nine ints and one uint that follow, at 4 bytes each; it
			/// must be updated if a field is added or removed.
			/// </summary>
			public int cbSize = 40;
			/// <summary>
			/// Source fields start at 1 for the values later used as divisors, such as bitrate and
			/// block size.
			/// </summary>
			public int nSrcBitrate = 1;      /* [Kb/s]  */
			public int nSrcChannels = 0; /* 1 or 2  */
			public int nSrcSFreq = 0;        /* [Hz]    */
			public int nSrcBlockSize = 1;    /* [bytes] */
			public int nSrcFramesPerBlock = 1;
			public int nDstChannels = 0;     /* desired number of output channels - 1 or 2 */
			public int nDstSFreq = 0;        /* desired output sampling frequency  */
			public int nDstBitsPerSample = 0;
			/// <summary>
			/// Declared as a 32-bit uint, so a pointer stored here only fits in a 32-bit process.
			/// </summary>
			public uint lpClientData = 0;
		}

		/// <summary>
		/// Buffer descriptor used for both source and destination in the decoder calls.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=8)]
		public class Dec2Data
		{
			/// <summary>
			/// 16 is four 4-byte fields, which holds only where IntPtr is 4 bytes; in a 64-bit
			/// process buf is 8 bytes and this size no longer matches the layout.
			/// </summary>
			public int cbSize = 16;
			public int cbLength;
			public int cbLengthUsed;
			/// <summary>
			/// Points to unmanaged memory that must stay valid and fixed while a Dec2Convert call
			/// runs.
			/// </summary>
			public IntPtr buf;

		}
		#endregion

        #region External functions from the Mp3 encoder and decoder

        //(sampleRate,numChannels,qualityMode)
        [DllImport("mp3enc.dll", EntryPoint="mp3EncDllOpen")]
		public static extern uint EncOpen(uint sampleRate, uint numChannels, EEncQuality qualityMode);

		// close encoder. stop encoding
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllClose")]
		public static extern Int32 EncClose(uint hEncoder);

		// encode one frame. use bytesConsumed to specify the number of bytes input to be encoded
		// a value of 0 implies that all input was encoded without leftover bytes. Successive calls to
		// this function should specify input buffer by passing in the pointer to the buffer plus by passing
		// in the number of bytes left. 
		//
		// if bytesInput is specified as a non-zero value then it is the number of valid bytes in the input buffer.
		// all bytes available in input buffer need not be encoded, but must specified their count with bytesConsumed
		// before the next call to encode because number of ancillary bytes valid after encode returns is the number of ancillary
		// for the number of valid bytes consumed during the function call.

        [DllImport("mp3enc.dll", EntryPoint="mp3EncDllEncode", CallingConvention = CallingConvention.StdCall)]
		public static extern Int32 EncEncode(uint hEncoder, 
											[In, Out] byte[] inputBuffer, uint bytesInput, ref uint bytesConsumed,
											[In, Out] byte[] outputBuffer, uint bufferSize,
											[In, Out] byte[] ancBytes, ref uint numAncBytes);

		/// <summary>
		/// This is the list of all possible sample rates, bit rates and channel modes that the encoder can deliver the output stream
		/// in.
		/// </summary>
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllGetSupportedFormatList", CallingConvention = CallingConvention.StdCall)]
		[return: MarshalAsAttribute(UnmanagedType.LPStruct)]
		public static extern EncOutputFormatList  EncGetSupportedFormatList(uint hEncoder);

		// set output stream format.  returns 0 if good
		//
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllSetOutputFormat", CallingConvention = CallingConvention.StdCall)]
		public static extern Int32 EncSetOutputFormat(uint hEncoder, [In, MarshalAs(UnmanagedType.LPStruct)] EncOutputFormat format);

		// get the configuration of the encoder
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllGetCurrentConfiguration", CallingConvention = CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.LPStruct)]
		public static extern EncConfiguration  EncGetCurrentConfiguration(uint hEncoder);
	
		// set the configuration of the encoder
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllSetConfiguration", CallingConvention = CallingConvention.StdCall)]
		public static extern Int32 EncSetConfiguration(uint hEncoder, [In, MarshalAs(UnmanagedType.LPStruct)] EncConfiguration config);

		/*** Determine the size of interleaved VBR headers ***
		 *
		 * This function returns the value VBR header request.  To get a request for the next file
         * segment make a call to this function with a NULL value for outputBuffer. For the second and 
		 * all further calls to this function should pass a valid pointer to a buffer to be filled with
	     * the VBR headers for the file segment and a return value of 0 after fuction returns indicates 
		 * that all the VBR headers has been passed back to the caller.
	     * 
		 * A value of NULL for outputBuffer indicates that
	     * the caller wants only to know the amount of space required in the buffer to store the encoded VBR headers
		 */

		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllGetVBRIndexTable", CallingConvention = CallingConvention.StdCall)]
		public static extern Int32 EncGetVBRIndexTable(uint hEncoder, [In, Out]byte []outputBuffer, uint bufferSize);

		/// <summary>
		/// Reports the output format the encoder has actually taken on, which may differ from the
		/// one requested.
		/// </summary>
		[DllImport("mp3enc.dll", EntryPoint="mp3EncDllGetFormat", CallingConvention = CallingConvention.StdCall)]
		[return: MarshalAs(UnmanagedType.LPStruct)]
		public static extern EncOutputFormat EncGetFormat(uint hEncoder);

		// get the version string of the current MP3 decoder when the called function
		// is used to determine what version of decoder is installed on the system.
		//
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2GetVersion")]
		public static extern UInt32 Dec2GetVersion();

		// automatically determines the format of a buffer from a valid location in the audio stream.
		// the function is merely a convenience function that calls mp3dec2BufferSize and fills out
		// a minimum MpegLayer3WaveFormat structure for initialing the decoder context.  Try to pass a pointer
		// to a buffer with 1K of lookahead to provide the best chances for successfully finding a VBR valid
		// header.  Fill the structure with the data that's not flagged.

		[DllImport("mp3dec.dll", EntryPoint="mp3dec2ScanBufferFormat")]
		public static extern Int32 Dec2ScanBufferFormat(byte[] pBuffer, Int32 cbSize, 
			[In, Out, MarshalAs(UnmanagedType.LPStruct)] MpegLayer3WaveFormat pwf, Int32 fForceBlocksize);

		// query for needed length of source buffer before calling mp3dec2Convert
		// This function will fill the following members of lpDst with the supplied values.
		//    (-1 indicates automatic selection on part of dec2BufferSize)
		//
		//  lpDst->cbSize = sizeof(Mp3dec2Data);        
		//  lpDst->cbLength = 0;                         /* length of buffer allocated [bytes] */
		//  lpDst->cbLengthUsed = 0;                     /* length of valid data in buffer [bytes] */
		//  lpDst->buf = NULL;                           /* sample buffer */
		// The actual sample buffer provided should provide room for at least lpDst->cbLength bytes.  
		// 
		// If lpSrc is not NULL, fill it with the following parameters:
		//  lpSrc->cbSize = sizeof(Mp3dec2Data);         
		//  lpSrc->cbLength = 0;                        /* length of whole source buffer [bytes] */
		//  lpSrc->cbLengthUsed = 0;                    /* length of portion of source buffer we use  during       */
		//                                               conversion [bytes] 
		//  lpSrc->buf = NULL;                         /* source buffer */
		// Retrieve the destination sample format in
		//  lpContext->nDstChannels = 1;                /* sample format */
		//  lpContext->nDstSFreq = 44100;               /* sample format */
		//  lpContext->nDstBitsPerSample = 16;          /* sample format */
		//
		// 
	
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2BufferSize")]
		public static extern Int32 Dec2BufferSize([In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Context lpContext, 
			[In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Data lpSrc, 
			[In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Data lpDst, Int32 fSrcBufferGiven);

		// In order to decode call mp3dec2Open(&context) to initialize the context, then
		// call mp3dec2Convert until all of the source is converted;
		// if mp3dec2Convert fails, you can't call mp3dec2Convert anymore
		//
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2Open")]
		public static extern Int32 Dec2Open([In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Context lpContext, Int32 fQuery);

		/// <summary>
		/// Ends a context opened by Dec2Open.
		/// </summary>
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2Close")]
		public static extern Int32 Dec2Close([In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Context lpContext);

		// This function does the decoding for you.  When it is called, fill in the members of lpSrc (source)
		// and lpDst (destination)
		//
		//  lpSrc->cbSize = sizeof(Mp3dec2Data);        
		//  lpSrc->cbLength = 0;                         /* length of whole source buffer [bytes] */
		//  lpSrc->cbLengthUsed = 0;                     /* length of portion of source buffer we use
		//                                                  during conversion [bytes] */
		//  lpSrc->buf = NULL;                           /* source buffer */
		//
		// The next structure is used to refer to the output buffer and its content.
		//  lpDst->cbSize = sizeof(Mp3dec2Data);         
		//  lpDst->cbLength = 0;                         /* length of buffer allocated [bytes] */
		//  lpDst->cbLengthUsed = 0;                     /* length of valid data in buffer [bytes] */
		//  lpDst->buf = NULL;                           /* sample buffer */
		//
		// Before the conversion takes place fill the following members of context to specify what
		// sample format you want from the decoder
		//  lpContext->nDstChannels = 1;                 /* sample format */
		//  lpContext->nDstSFreq = 44100;                /* sample format */
		//  lpContext->nDstBitsPerSample = 16;           /* sample format */
		//
		//
	
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2Convert")]
		public static extern Int32 Dec2Convert([In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Context lpContext,
			[In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Data lpSrc, [In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Data lpDst);

		// reset the context to the state after mp3dec2Open(,0) 
		// can only be used after successful calls to mp3dec2Open and mp3dec2Convert
		//
		[DllImport("mp3dec.dll", EntryPoint="mp3dec2Reset")]
		public static extern Int32 Dec2Reset([In, Out, MarshalAs(UnmanagedType.LPStruct)] Dec2Context lpContext);

		#endregion
		#endregion
	}
}
