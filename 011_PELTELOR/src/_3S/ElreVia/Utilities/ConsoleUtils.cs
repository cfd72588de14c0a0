/*
 * Reads one line from the console key by key with echo turned off, drawing each accepted character
 * (or an asterisk) itself and erasing on Backspace. An optional callback sees every key first and
 * can let it through, drop it, beep, finish or cancel; after that come Enter, Backspace, the
 * Ctrl-Z cancel and the character filter, in that order. The result is the typed text, or null
 * when cancelled.
 */
using System;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Utility processing console input.
	/// </summary>
	/// <remarks>
	/// Provides a command line similar to Visual Studio's Package Manager Console.
	/// Hit Ctrl-Z to cancel command line editing.
	/// </remarks>
	/// <example>
	/// <code>
	/// static void Main()
	/// {
	///		do
	///		{
	///			Console.Write( "C" );
	/// 
	///			string stLine = null;
	///			while( stLine == null )
	///				stLine = ElreVia.Utilities.ConsoleUtils.ReadLine();
	/// 
	///		} while( true );
	/// }
	/// </code>
	/// </example>
	public static class ConsoleUtils
	{
		/// <summary>
		/// Result of key processing.
		/// </summary>
		public enum ProcessState
		{
			/// <summary>
			/// Continue ReadLine's normal processing.
			/// </summary>
			Continue = 1,
			/// <summary>
			/// Don't log key and don't change to next key.
			/// </summary>
			Swallow = 2,
			/// <summary>
			/// System sound.
			/// </summary>
			Beep = 3,
			/// <summary>
			/// Accept input and return.
			/// </summary>
			Return = 4,
			/// <summary>
			/// Cancel input and return.
			/// </summary>
			Abort = 5,
		};

		/// <summary>
		/// Reads the line.
		/// </summary>
		/// <param name="bCancellable">if set to <c>true</c> the input can be aborted by pressing ctrl-z.</param>
		/// <param name="isAccepted">Callback to call when processing possible character. Can be null to indicate that all but control characters should be entered.</param>
		/// <param name="bHidden">if set to <c>true</c> all characters are hidden by an asterisk (e.g. for entering passwords).</param>
		/// <param name="checkKey">Callback to provide advanced processing: the callback takes the text string,
		/// the key pressed and returns states as to be exractly processed.
		/// </param>
		/// <returns>Text entered or null if cancelled.</returns>
		public static string ReadLine(
			bool bCancellable = true,
			Predicate<char> isAccepted = null,
			bool bHidden = false,
			Func<System.Text.StringBuilder, ConsoleKeyInfo, ProcessState> checkKey = null )
		{
			// By default any non-control character is accepted, so keys such as Tab or Escape are
			// rejected with a beep.
			if( isAccepted == null )
				isAccepted = c => !char.IsControl( c );

			// Remember cursor's start position.
			int nCursorLeftStart = Console.CursorLeft + 1;

			// Holds the full text even after the screen stops echoing, so the returned string can
			// be longer than what is shown.
			System.Text.StringBuilder line = new System.Text.StringBuilder();
			do
			{
				// Read key.
				ConsoleKeyInfo key = Console.ReadKey( true );

				// Run callback if any.
				if( checkKey != null )
				{
					// The callback receives the live builder, so it can also change the text
					// before the built-in handling runs.
					ProcessState state = checkKey( line, key );
					switch( state )
					{
						case ProcessState.Continue:
							// Process normally.
							break;

						// continue jumps to the loop condition, which is always true, so the next
						// key is read.
						case ProcessState.Swallow:
							// Swallow key and continue processing.
							continue;

						case ProcessState.Beep:
							// Emit beep, swallow and continue processing.
							Console.Beep();
							continue;

						case ProcessState.Abort:
							// Discard input and return.
							Console.WriteLine();
							return null;

						case ProcessState.Return:
							// Accept input and return.
							Console.WriteLine();
							return line.ToString();

						// Only the five declared values are handled; any other value ends the line
						// on screen and throws.
						default:
							Console.WriteLine();
							throw new ArgumentException( string.Format(
								"CheckKey delegate returned unknown ProcessState value {0}", state ), "checkKey" );
					}
				}

				// Process return.
				if( key.Key == ConsoleKey.Enter )
				{
					// Accept input and return.
					Console.WriteLine();
					// Enter itself never becomes part of the returned text.
					return line.ToString();
				}

				// Process backspace.
				if( key.Key == ConsoleKey.Backspace )
				{
					// Remove character iff not at start of line.
					if( line.Length > 0 )
					{
						// Update display iff cursor still in visible area, i.e. not too long input
						// and hopefully not confused by lines splitting.
						if( line.Length <= Console.BufferWidth - nCursorLeftStart )
						{
							// Steps back one column, overwrites the character with a space and
							// steps back again, so the cursor sits where the next character goes.
							Console.SetCursorPosition( Console.CursorLeft - 1, Console.CursorTop );
							Console.Write( ' ' );
							Console.SetCursorPosition( Console.CursorLeft - 1, Console.CursorTop );
						}

						// Remove last character.
						line.Length = line.Length - 1;
					}
					continue;
				}

				// Check for cancelling command.
				if( key.Key == ConsoleKey.Z && key.Modifiers.HasFlag( ConsoleModifiers.Control ) && bCancellable )
				{
					// Only reached when bCancellable is true; otherwise Ctrl-Z passes on to the
					// character filter below.
					Console.WriteLine();
					return null;
				}

				// Check if someone thinks we can actually process the key we just got.
				if( !isAccepted( key.KeyChar ) )
				{
					// We can't, sorry.
					Console.Beep();
					// Rejected keys are neither echoed nor appended.
					continue;
				}

				// Update display.
				if( line.Length < Console.BufferWidth - nCursorLeftStart ) // Due to Console's line splitting update should stop before the right margin, at the same point the Backspace handling uses.
					Console.Write( bHidden ? '*' : key.KeyChar );

				// Append char to account for next input key.
				line.Append( key.KeyChar );
			}
			while( true );
		}
	}
}
