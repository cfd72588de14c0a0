/*
 * Yields every declared member of the input's enumeration type whose bits are all contained in the
 * input, in the order Enum.GetValues returns them.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// helper to check for flags integrated into .NET versions greater 4.0
	/// </summary>
	public static class EnumHelper
	{
			/// <summary>Gets all values of the enumeration type of <paramref name="input"/> whose flags are set in <paramref name="input"/>.</summary>
			/// <returns>The values of the enumeration type that are set in the specified enumeration value.</returns>
			/// <param name="input">An enumeration value, for example <see cref="T:System.TypeCode"/>.</param>
			public static IEnumerable<System.Enum> GetFlags(System.Enum input)
			{
				// Runs lazily, so a null input fails only when enumeration starts; a zero-valued
				// member is always yielded.
				foreach (Enum value in Enum.GetValues(input.GetType()))
				{
					if (input.HasFlag(value))
					{
						yield return value;
					}
				}
			}

	}
}
