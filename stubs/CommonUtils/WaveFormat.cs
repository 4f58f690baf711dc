// Replacement for the maker's utility library Sony.MediaSoftware.CommonUtils (outside code that can't be had
// here): the PCM format of a WaveStream, laid out like WAVEFORMATEX.

namespace Sony.MediaSoftware.CommonUtils.Wave
{
	public class WaveFormat
	{
		public ushort wFormatTag = 1;
		public ushort nChannels;
		public uint nSamplesPerSec;
		public uint nAvgBytesPerSec;
		public ushort nBlockAlign;
		public ushort wBitsPerSample;

		public WaveFormat(uint samplesPerSec, int bitsPerSample, int channels)
		{
			nSamplesPerSec = samplesPerSec;
			wBitsPerSample = (ushort)bitsPerSample;
			nChannels = (ushort)channels;
			nBlockAlign = (ushort)(channels * bitsPerSample / 8);
			nAvgBytesPerSec = samplesPerSec * nBlockAlign;
		}
	}
}
