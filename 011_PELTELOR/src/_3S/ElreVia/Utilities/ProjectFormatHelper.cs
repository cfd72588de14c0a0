/*
 * Reports whether a file starts with the expected eight-byte ASCII marker of the old project
 * format, and returns false on any failure.
 */
using System;
using System.IO;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// This class provides additional methods which are usefull when dealing with the DeployReaderWiter.
	/// </summary>
	public abstract class ProjectFormatHelper
	{
		#region Public

		/// <summary>
		/// This method checks if a file is an old ElreVia project or not.
		/// </summary>
		/// <param name="stPath">Path of the file to be checked.</param>
		/// <returns>Returns true if the specified file is an old ElreVia project,
		/// otherwise it returns false.</returns>
		public static bool CheckOldProjectFormat(string stPath)
		{
			Stream oStream = null;
			try
			{
				oStream = AuthFile.OpenRead(stPath);
				byte[] btFormat = new byte[8];
				// Read may return fewer than eight bytes; the unfilled bytes stay zero, so a
				// shorter file does not match.
				oStream.Read(btFormat, 0, btFormat.Length);
				string stFormat = new String(System.Text.Encoding.ASCII.GetChars(btFormat));
				if (stFormat == "ElreVia+")
					return true;
				return false;
			}
			#region catch
			catch
			{
				// Any exception, such as a missing or unreadable file, gives false instead of
				// propagating.
				return false;
			}
			#endregion catch
			#region finally
			finally
			{
				if (oStream != null)
					oStream.Close();
			}
			#endregion finally
		}
		#endregion
	}
}
