// Stand-in for the audio-CD drive reader of the maker's CommonUtils library (a device that can't be
// had here). The drive is a folder (a mount point listed in D2P_CDROM_DRIVES, see Win32CD): its audio
// tracks are the files TrackNN.cda (NN the track number, 1-based) holding raw 16-bit stereo 44.1 kHz
// samples, so a track lasts bytes / 176400 seconds and is bytes / 2352 frames (75 a second) long.
// A track number below the highest with no such file is a data track. An empty or missing folder is
// a drive without a disc.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Sony.MediaSoftware.CommonUtils
{
	public class CDDrive
	{
		const int BytesPerSecond = 176400;
		const int BytesPerFrame = 2352;

		string drive;
		// Bytes of each track by track number - 1; -1 for a data track
		long[] trackBytes;

		public CDDrive(string drive)
		{
			this.drive = drive;
			Refresh();
		}

		/// <summary>Reads the drive's tracks again (after a disc change).</summary>
		public void Refresh()
		{
			long[] bytes = new long[100];
			int numTracks = 0;
			if (Directory.Exists(drive))
			{
				for (int i = 0; i < bytes.Length; i++)
					bytes[i] = -1;
				foreach (string file in Directory.GetFiles(drive))
				{
					Match m = Regex.Match(Path.GetFileName(file), @"^Track(\d\d)\.cda$", RegexOptions.IgnoreCase);
					if (!m.Success || m.Groups[1].Value == "00")
						continue;
					int trackNo = int.Parse(m.Groups[1].Value);
					bytes[trackNo - 1] = new FileInfo(file).Length;
					numTracks = Math.Max(numTracks, trackNo);
				}
			}
			trackBytes = new long[numTracks];
			Array.Copy(bytes, trackBytes, numTracks);
		}

		public int GetNumTracks()
		{
			return trackBytes.Length;
		}

		public int GetNumAudioTracks()
		{
			int count = 0;
			foreach (long bytes in trackBytes)
			{
				if (bytes >= 0)
					count++;
			}
			return count;
		}

		/// <summary>trackNo is 1-based.</summary>
		public bool IsAudioTrack(int trackNo)
		{
			return trackNo >= 1 && trackNo <= trackBytes.Length && trackBytes[trackNo - 1] >= 0;
		}

		/// <summary>The length in whole seconds of audio track trackNo (1-based).</summary>
		public int GetTrackLength(int trackNo)
		{
			return (int)(trackBytes[trackNo - 1] / BytesPerSecond);
		}

		/// <summary>
		/// The disc's table of contents as the CDDB lookup takes it: the start of each audio track
		/// in frames, the first at 150 (the 2-second lead-in), then the lead-out, separated by
		/// single spaces, e.g. "150 13380 27015". "" for a drive without audio tracks.
		/// </summary>
		public string Toc
		{
			get
			{
				StringBuilder toc = new StringBuilder();
				long frame = 150;
				foreach (long bytes in trackBytes)
				{
					if (bytes < 0)
						continue;
					toc.Append(frame).Append(' ');
					frame += bytes / BytesPerFrame;
				}
				return toc.Length > 0 ? toc.Append(frame).ToString() : "";
			}
		}
	}
}
