/*
 * Overlays a 16-bit value as unsigned, as signed and as two single bytes in the same memory, so
 * writing one view changes the others.
 */
using System;
using System.Runtime.InteropServices;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Provides access to an int16.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct Int16Union
	{
		/// <summary>
		/// Allows access via the value as unsigned short.
		/// </summary>
		[FieldOffset(0)]
		public UInt16 m_ushort;

		/// <summary>
		/// Allows access via the value as signed short.
		/// </summary>
		[FieldOffset(0)]
		public Int16 m_short;

		[FieldOffset(0)]
		public byte m_byte0;

		[FieldOffset(1)]
		public byte m_byte1;

		/// <summary>
		/// Writes m_byte0 at iPos and m_byte1 at iPos + 1, in memory order.
		/// </summary>
		public void ToArray(int iPos, byte[] by)
		{
			by[iPos++] = m_byte0;
			by[iPos] = m_byte1;
		}
	}
}
