// Replacement for the Windows Media decoder of Sony.MediaSoftware.CommonUtils (outside code that can't be
// had here): Debian's ffmpeg decodes the file to a temporary PCM WAV file, which is read as a WaveStream
// and deleted when the stream is closed.
using System.Diagnostics;
using System.IO;
using Sony.MediaSoftware.CommonUtils.Wave;

namespace Sony.MediaSoftware.CommonUtils.WMF
{
	public class WMAStream : WaveStream
	{
		public WMAStream(string path) : base(Decode(path))
		{
		}

		static Stream Decode(string path)
		{
			string wav = Path.GetTempFileName();
			ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", string.Format("-v error -nostdin -y -i \"{0}\" -f wav -acodec pcm_s16le \"{1}\"",
				path.Replace('\\', '/').Replace("\"", "\\\""), wav));
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			using (Process p = Process.Start(psi))
			{
				string error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
				{
					File.Delete(wav);
					throw new IOException(error.Trim());
				}
			}
			return new FileStream(wav, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.DeleteOnClose);
		}
	}
}
