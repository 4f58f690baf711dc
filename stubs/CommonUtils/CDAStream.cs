// Stand-in for the CD drive (a device that can't be had here), part of the replacement for
// Sony.MediaSoftware.CommonUtils: an audio track TrackNN.cda of the CD stand-in is a file of raw 16-bit
// stereo 44.1 kHz samples, read as a WaveStream.
using System.IO;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace Sony.MediaSoftware.CommonUtils
{
	public class CDAStream : WaveStream
	{
		public CDAStream(string cdaPath) : base(new FileStream(cdaPath, FileMode.Open, FileAccess.Read), new WaveFormat(44100, 16, 2))
		{
		}
	}
}
