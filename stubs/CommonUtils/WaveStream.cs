// Replacement for the maker's utility library Sony.MediaSoftware.CommonUtils (outside code that can't be had
// here): a RIFF WAV file over a stream. A stream with content is read (its header parsed, Read gives the
// samples of the data chunk); an empty one is written (Write adds samples after the header; Close
// fills in the RIFF and data sizes). Length and Position are those of the underlying stream.
using System;
using System.IO;
using System.Text;

namespace Sony.MediaSoftware.CommonUtils.Wave
{
	public class WaveStream : Stream
	{
		protected WaveFormat waveFormat;
		Stream stream;
		bool writing;
		long dataEnd;		// reading: where the samples end
		long dataStart = -1;	// writing: where the samples start, once the header is written

		public WaveStream(Stream stream)
		{
			this.stream = stream;
			writing = stream.Length == 0;
			if (writing)
				return;
			BinaryReader r = new BinaryReader(stream);
			r.ReadBytes(8);
			if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "WAVE")
				throw new InvalidDataException("Not a WAV file.");
			while (true)
			{
				string id = Encoding.ASCII.GetString(r.ReadBytes(4));
				long size = r.ReadUInt32();
				if (id == "data")
				{
					dataEnd = stream.Position + size;
					break;
				}
				long next = stream.Position + size + (size & 1);
				if (id == "fmt ")
				{
					r.ReadUInt16();
					ushort channels = r.ReadUInt16();
					uint rate = r.ReadUInt32();
					r.ReadBytes(6);
					waveFormat = new WaveFormat(rate, r.ReadUInt16(), channels);
				}
				stream.Position = next;
			}
		}

		/// <summary>
		/// Raw samples of the given format with no header (the whole stream is data).
		/// </summary>
		protected WaveStream(Stream stream, WaveFormat format)
		{
			this.stream = stream;
			waveFormat = format;
			dataEnd = stream.Length;
		}

		public WaveFormat Format
		{
			get { return waveFormat; }
			set { waveFormat = value; }
		}

		public override bool CanRead { get { return stream.CanRead; } }
		public override bool CanSeek { get { return stream.CanSeek; } }
		public override bool CanWrite { get { return stream.CanWrite; } }
		public override long Length { get { return stream.Length; } }

		public override long Position
		{
			get { return stream.Position; }
			set { stream.Position = value; }
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			stream.SetLength(value);
		}

		public override void Flush()
		{
			stream.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, (int)Math.Max(0, Math.Min(count, dataEnd - stream.Position)));
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (dataStart < 0)
				WriteHeader();
			stream.Write(buffer, offset, count);
		}

		void WriteHeader()
		{
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(Encoding.ASCII.GetBytes("RIFF"));
			w.Write(0);
			w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write(waveFormat.wFormatTag);
			w.Write(waveFormat.nChannels);
			w.Write(waveFormat.nSamplesPerSec);
			w.Write(waveFormat.nAvgBytesPerSec);
			w.Write(waveFormat.nBlockAlign);
			w.Write(waveFormat.wBitsPerSample);
			w.Write(Encoding.ASCII.GetBytes("data"));
			w.Write(0);
			w.Flush();
			dataStart = stream.Position;
		}

		public override void Close()
		{
			if (writing && stream.CanWrite)
			{
				if (dataStart < 0)
					WriteHeader();
				long end = stream.Position;
				BinaryWriter w = new BinaryWriter(stream);
				stream.Position = 4;
				w.Write((uint)(end - 8));
				stream.Position = dataStart - 4;
				w.Write((uint)(end - dataStart));
				w.Flush();
			}
			stream.Close();
			base.Close();
		}

		public new virtual void Dispose()
		{
			Close();
		}
	}
}
