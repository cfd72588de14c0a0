/*
 * Deletes a directory tree after clearing the read-only flag on its files, and creates a directory
 * after first creating each missing ancestor, both by recursion.
 */
using System.IO;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Summary description for FileSystemHelper.
	/// </summary>
	public abstract class FileSystemHelper
	{
		/// <summary>
		/// Without Readonly attributes recurse directory
		/// </summary>
		/// <param name="stDirectory">The directory.</param>
		public static void RemoveDirectoryRecurseForce(string stDirectory)
		{
			// A missing directory is ignored. Subdirectories are emptied and removed before this
			// directory's files, so Directory.Delete finds the directory empty.
			if (Directory.Exists(stDirectory))
			{
				string[] direcotries = Directory.GetDirectories(stDirectory);
				foreach (string st in direcotries)
					RemoveDirectoryRecurseForce(st);

				string[] files = Directory.GetFiles( stDirectory );
				foreach (string st in files)
				{
					// Clears only the ReadOnly flag and keeps the other attributes; directory
					// attributes are left as they are.
					AuthFile.SetAttributes(st, AuthFile.GetAttributes(st) & ~FileAttributes.ReadOnly);
					AuthFile.Delete(st);
				}
				Directory.Delete(stDirectory);
			}
		}

		/// <summary>
		/// Creates the directory if not existing including subdirectories.
		/// </summary>
		/// <param name="stDirectory">Directory to be created including hierarchy</param>
		public static void CreateDirectoryIfNotExisting(string stDirectory)
		{
			if (!Directory.Exists(stDirectory))
			{
				// Recursion stops at an existing ancestor or at the root, where GetDirectoryName
				// returns null.
				string stParent = Path.GetDirectoryName(stDirectory);
				if (!string.IsNullOrEmpty(stParent))
					CreateDirectoryIfNotExisting(stParent);
				Directory.CreateDirectory(stDirectory);
			}
		}
	}
}
