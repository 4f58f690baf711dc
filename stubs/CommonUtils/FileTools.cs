// Replacement for the maker's utility library Sony.MediaSoftware.CommonUtils (outside code that can't be had
// here): free space of the file system that holds a path, file-name cleaning and the volume label (a
// mount point's label is its folder name).
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Sony.MediaSoftware.CommonUtils
{
	public static class FileTools
	{
		// struct statvfs of 64-bit Linux: 11 longs (f_bsize, f_frsize, f_blocks, f_bfree, f_bavail, ...) and 6 ints
		[DllImport("libc")]
		static extern int statvfs(string path, ulong[] buf);

		/// <summary>
		/// Bytes free for the user on the file system that holds path (0 if there is no such path).
		/// </summary>
		public static long DriveFreeSpace(string path)
		{
			ulong[] buf = new ulong[14];
			if (statvfs(path.Replace('\\', '/'), buf) != 0)
				return 0;
			return (long)(buf[4] * buf[1]);
		}

		/// <summary>
		/// Replaces the characters not allowed in a file or folder name; separators are kept.
		/// </summary>
		public static string ValidateFilePath(string path)
		{
			StringBuilder sb = new StringBuilder(path);
			for (int i = 0; i < sb.Length; i++)
			{
				if (sb[i] < ' ' || "<>:\"|?*".IndexOf(sb[i]) >= 0)
					sb[i] = '_';
			}
			return sb.ToString();
		}

		public static bool GetVolumeInformation(string rootPath, StringBuilder volumeName, int volumeNameSize, out uint serialNumber,
			out uint maxComponentLength, out uint fileSystemFlags, StringBuilder fileSystemName, int fileSystemNameSize)
		{
			serialNumber = maxComponentLength = fileSystemFlags = 0;
			string name = Path.GetFileName(rootPath.Replace('\\', '/').TrimEnd('/'));
			volumeName.Length = 0;
			volumeName.Append(name.Length > 0 ? name : rootPath);
			return Directory.Exists(rootPath);
		}
	}
}
