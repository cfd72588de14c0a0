/*
 * Replaces chosen characters in a string with '%', their decimal UTF-16 code and a space, and
 * reverses this. The static constructor builds one sorted set of the characters invalid in paths
 * or file names plus '%', and every escape call looks characters up in a sorted array by binary
 * search. Escape takes a caller's character set and always adds '%' to it, while EscapePathChars
 * uses the prebuilt set.
 */
using System;
using System.IO;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Escape strings to avoid invalid characters.
	/// </summary>
	/// <remarks>
	/// Escapes are represented by the UTF16 value of the character preceded
	/// with % followed by a space.
	/// E.g. the "." character is %46 .
	/// When escaping a string, escaping the '%' character is necessary
	/// because the '%' in the escape is also a character.
	/// </remarks>
	public static class EscapeHelper
	{
		/// <summary>
		/// Static constructor.
		/// </summary>
		static EscapeHelper()
		{
			// collect all characters invalid in paths and filenames
			// in one array.
			System.Collections.Generic.Dictionary<char, object> invalidChars = 
				new System.Collections.Generic.Dictionary<char, object>();
			// Dictionary keys drop characters that appear in both lists.
			foreach( char c in Path.GetInvalidPathChars() )
				invalidChars[c] = null;
			foreach( char c in Path.GetInvalidFileNameChars() )
				invalidChars[c] = null;
			// The field initializer for the escape character runs before this constructor body, so
			// its value is already set here.
			invalidChars[s_EscapeChar] = null;

			s_InvalidChars = new char[invalidChars.Count];
			invalidChars.Keys.CopyTo( s_InvalidChars, 0 );
			// Sorted once because DoEscape relies on Array.BinarySearch.
			Array.Sort( s_InvalidChars );
		}

		/// <summary>
		/// Escapes an arbitrary string by a suited innocent equivalent.
		/// </summary>
		/// <param name="st">String to escape.</param>
		/// <param name="charsToEscape">Characters to be escaped.</param>
		/// <returns>Escaped string.</returns>
		/// <remarks>
		/// The method sorts the characters in <paramref name="charsToEscape"/>.
		/// </remarks>
		public static string Escape( string st, char[] charsToEscape )
		{
			if( st == null )
				throw new ArgumentNullException( "st" );

			// The helper escapes a sorted copy that includes '%', so the caller's array is left
			// unchanged.
			return DoEscape( st, charsToEscape, false );
		}

		/// <summary>
		/// Escapes the path characters in an arbitrary string by a suited innocent equivalent.
		/// </summary>
		/// <param name="st">String to escape.</param>
		/// <returns>Escaped string.</returns>
		public static string EscapePathChars( string st )
		{
			if( st == null )
				throw new ArgumentNullException( "st" );

			// The prebuilt set already contains '%', so no copy is made.
			return DoEscape( st, s_InvalidChars, true );
		}

		/// <summary>
		/// Unescapes an arbitrary escaped string.
		/// </summary>
		/// <param name="st">Escaped string to unescape.</param>
		/// <returns>Unescaped string.</returns>
		public static string Unescape( string st )
		{
			if( st == null )
				throw new ArgumentNullException( "st" );

			System.Text.StringBuilder result = new System.Text.StringBuilder();

			for( int i = 0; i < st.Length; ++i )
			{
				if( st[i] == s_EscapeChar )
				{
					// % found, substring to next space is escaped char
					int nBlank = st.IndexOf( ' ', i + 1 );
					// The text between '%' and the next space is read as a decimal code, e.g. "%37
					// " yields '%'; setting i to the space lets the loop's increment skip it.
					char c = Convert.ToChar( Int32.Parse( st.Substring( i + 1, nBlank - i - 1 ) ) );
					result.Append( c );

					i = nBlank;
				}
				else
				{
					result.Append( st[i] );
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Performs the escape.
		/// </summary>
		/// <param name="st">String to escape.</param>
		/// <param name="chars">Characters to escape, sorted.</param>
		/// <param name="bContainsEsc">Determines whether the <paramref name="chars"/>
		/// contain the s_EscapeChar.</param>
		/// <returns>Escaped string.</returns>
		private static string DoEscape( string st, char[] chars, bool bContainsEsc )
		{
			// add escape char, this is mandatory, otherwise escaping of
			// the text "%47" is ambiguous
			if( !bContainsEsc )
			{
				System.Collections.Generic.List<char> invalidChars = new System.Collections.Generic.List<char>();
				invalidChars.AddRange( chars );
				invalidChars.Add( s_EscapeChar );

				chars = invalidChars.ToArray();
				Array.Sort( chars );
			}

			System.Text.StringBuilder result = new System.Text.StringBuilder();

			foreach( char c in st )
			{
				// BinarySearch answers correctly only because chars is sorted. Escaping "a/b" with
				// '/' yields "a%47 b".
				if( Array.BinarySearch( chars, c ) >= 0 )
				{
					result.Append( String.Format(
						"{0}{1} ", s_EscapeChar, Convert.ToInt32( c ) ) );
				}
				else
				{
					result.Append( c );
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// The escape character.
		/// </summary>
		private static char s_EscapeChar = '%';
		/// <summary>
		/// Array of characters the current os considers invalid.
		/// </summary>
		private static char[] s_InvalidChars;
	}
}
