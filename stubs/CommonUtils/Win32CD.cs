// Stand-in for the drive-type query of the maker's CommonUtils library (Win32 GetDriveType; the
// drives here are mount points, not devices). A drive listed in the setting (environment variable)
// D2P_CDROM_DRIVES is a CD drive, one listed in D2P_REMOVABLE_DRIVES a removable drive (the phone's
// card), any other a fixed drive. Each setting is a list of mount points separated by ';', e.g.
// D2P_CDROM_DRIVES=/mnt/cd;/media/cdrom  D2P_REMOVABLE_DRIVES=/ . A trailing separator ('/' or '\')
// and letter case don't matter.
using System;

namespace Sony.MediaSoftware.CommonUtils
{
	public static class Win32CD
	{
		public enum DriveTypes
		{
			DRIVE_REMOVABLE = 2,
			DRIVE_FIXED = 3,
			DRIVE_CDROM = 5
		}

		public static DriveTypes GetDriveType(string drive)
		{
			if (Listed("D2P_CDROM_DRIVES", drive))
				return DriveTypes.DRIVE_CDROM;
			if (Listed("D2P_REMOVABLE_DRIVES", drive))
				return DriveTypes.DRIVE_REMOVABLE;
			return DriveTypes.DRIVE_FIXED;
		}

		static bool Listed(string setting, string drive)
		{
			string list = Environment.GetEnvironmentVariable(setting);
			if (list == null)
				return false;
			foreach (string entry in list.Split(';'))
			{
				if (entry.Length > 0 && string.Equals(Bare(entry), Bare(drive), StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		static string Bare(string path)
		{
			string bare = path.Replace('\\', '/').TrimEnd('/');
			return bare.Length > 0 ? bare : "/";
		}
	}
}
