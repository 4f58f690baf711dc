// Replacement for the recycle-bin helper of the maker's CommonUtils library (Windows shell file
// operation with a progress dialog). There is no recycle bin here: the files are deleted, with no
// progress shown. Paths may use '\' as the program builds them.
using System.IO;

namespace Sony.MediaSoftware.CommonUtils
{
	public static class Recycle
	{
		/// <summary>
		/// Deletes the file path, or for "folder\*.*" every file and subfolder in folder (the folder
		/// itself stays). A file that can't be deleted throws IOException or UnauthorizedAccessException.
		/// </summary>
		public static void RecycleWithProgress(string path)
		{
			path = path.Replace('\\', Path.DirectorySeparatorChar);
			if (Path.GetFileName(path) == "*.*")
			{
				string folder = Path.GetDirectoryName(path);
				foreach (string file in Directory.GetFiles(folder))
					File.Delete(file);
				foreach (string dir in Directory.GetDirectories(folder))
					Directory.Delete(dir, true);
			}
			else
			{
				File.Delete(path);
			}
		}
	}
}
