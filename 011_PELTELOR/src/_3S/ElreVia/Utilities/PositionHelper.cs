/*
 * Packs a position ID into the low 48 bits and a signed 16-bit offset into the high 16 bits of one
 * long, and unpacks them again.
 */
namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// A helper class for position operations.
	/// </summary>
	/// <remarks>
	/// The lower 48 bits of a position number encode the position in the file,
	/// the higher 16 bits encode the next structure.
	/// </remarks>
	public abstract class PositionHelper
	{
		/// <summary>
		/// Combine the two numbers.
		/// </summary>
		/// <param name="nPositionId">The lower position.</param>
		/// <param name="nPositionOffset">The offset which should be added to the position.</param>
		/// <returns>The combined position.</returns>
		public static long CombinePosition(long nPositionId, short nPositionOffset)
		{
			// The shift binds tighter than |, so the offset lands in bits 48 to 63; ID 0x1234 with
			// offset 2 gives 0x0002000000001234. The ID must fit in 48 bits, otherwise its upper
			// bits are ORed into the offset field.
			return nPositionId | ((long)nPositionOffset) << 48;
		}

		/// <summary>
		/// Splits the position.
		/// </summary>
		/// <param name="nPosition">The position to split.</param>
		/// <param name="nPositionId">The split position in the file.</param>
		/// <param name="nPositionOffset">The difference from the split position to the next structure.</param>
		public static void SplitPosition(long nPosition, out long nPositionId, out short nPositionOffset)
		{
			nPositionId = nPosition & 0x0000FFFFFFFFFFFF;
			// The arithmetic shift and the cast restore the offset with its sign, so a combined
			// offset of -1 comes back as -1.
			nPositionOffset = (short)(nPosition >> 48);
		}
	}
}
