/*
 * Shortens strings with a trailing ellipsis and builds the online or offline status text; the two
 * status words are loaded once from string resources in the static constructor and reused by every
 * later call.
 */
using System;
using System.Text;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Helper class for strings.
	/// </summary>
	public abstract class StringHelper
	{

		/// <summary>
		/// static constructor
		/// </summary>
		static StringHelper()
		{
			// get a resource manager for stringhelper
			System.Resources.ResourceManager resMgr = new System.Resources.ResourceManager(typeof(Strings));

			// Looked up for the UI culture current at type initialization and cached in readonly
			// fields, so a later culture change does not alter them.
			ONLINE = resMgr.GetString("Online");
			OFFLINE = resMgr.GetString("Offline");
		}

		/// <summary>
		/// Creates a limited string.
		/// SStrings shorter than <paramref name="nLength"/> are unchanged.
		/// Strings longer than <paramref name="nLength"/> are cut to <paramref name="nLength"/> and three dots are added.
		/// </summary>
		/// <param name="st">String to limit.</param>
		/// <param name="nLength">Resultant string (without dots) must not exceed this number of characters.</param>
		/// <returns>Limited string.</returns>
		public static string LimitString( string st, int nLength )
		{
			if (st == null)
				throw new ArgumentNullException("st");
			if (nLength <= 0)
				throw new ArgumentOutOfRangeException("nLength");

			// Only strings strictly longer than nLength are cut, so "abcdef" with nLength 3 gives
			// "abc..." (six characters) while "abc" is returned as is.
			if(st.Length > nLength)
				return st.Substring(0, nLength) + "...";
			else
				return st;
		}

		/// <summary>
		/// Gets the online state string.
		/// </summary>
		/// <param name="onlineApplication">Guid of online application.</param>
		/// <param name="stInstancePath">Instance path.</param>
		/// <returns>OFFLINE if <paramref name="onlineApplication"/> is empty, <see cref="ONLINE"/> if <paramref name="stInstancePath"/> is null or empty,
		/// ONLINE: &lt;<paramref name="stInstancePath"/>&gt; otherwise.</returns>
		public static string GetOnlineStateString(Guid onlineApplication, string stInstancePath )
		{
			if (onlineApplication == Guid.Empty)
				return OFFLINE;
			// A path of only whitespace counts as missing, so the plain online word is returned
			// without a colon.
			if (stInstancePath == null || stInstancePath.Trim().Length == 0)
				return ONLINE;
			return ONLINE + ": " + stInstancePath;
		}

		/// <summary>
		/// The string for online state.
		/// </summary>
		private static readonly string ONLINE;
		/// <summary>
		/// The string for offline state.
		/// </summary>
		private static readonly string OFFLINE;		
				
	}
}
