/*
 * Overlays a 32-bit value as unsigned, signed and float, as two 16-bit halves and as four bytes,
 * all in the same four bytes of memory. Writing any view changes the others, so a float can be
 * read back as raw bits through m_uint or copied byte by byte to and from arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Provides access to an int32.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct Int32Union
	{
		/// <summary>
		/// Allows access via the value as unsigned int.
		/// </summary>
		[FieldOffset(0)]
		public UInt32 m_uint;

		/// <summary>
		/// Allows access via the value as signed int.
		/// </summary>
		[FieldOffset(0)]
		public Int32 m_int;

		/// <summary>
		/// Allows access via the value as floating point.
		/// </summary>
		[FieldOffset(0)]
		public float m_float;

		#region INT

		/// <summary>
		/// Little endian. Allows access via the value as signed short.
		/// </summary>
		[FieldOffset(0)]
		public Int16 m_short0;

		/// <summary>
		/// Big endian. Allows access via the value as signed short.
		/// </summary>
		[FieldOffset(2)]
		public Int16 m_short1;

		/// <summary>
		/// Little endian. Allows access via the value as unsigned short.
		/// </summary>
		[FieldOffset(0)]
		public UInt16 m_ushort0;

		/// <summary>
		/// Big endian. Allows access via the value as unsigned short.
		/// </summary>
		[FieldOffset(2)]
		public UInt16 m_ushort1;

		#endregion INT

		#region BYTE

		/// <summary>
		/// m_byte0 is the byte at the lowest address, so which part of the value it holds follows
		/// the machine's byte order.
		/// </summary>
		[FieldOffset(0)]
		public byte m_byte0;

		[FieldOffset(1)]
		public byte m_byte1;

		[FieldOffset(2)]
		public byte m_byte2;

		[FieldOffset(3)]
		public byte m_byte3;

		#endregion BYTE

		public static Int32Union Empty()
		{
			// A new struct is already all zero; setting m_uint clears all four bytes and so every
			// overlapping view.
			Int32Union i32Ret = new Int32Union();
			i32Ret.m_uint = 0;

			return i32Ret;
		}

		/// <summary>
		/// Converts Int32-Value to Bytearray, which bytes are in the correct order.
		/// The first byte of the array receives the first byte of the Int32-Value.
		/// </summary>
		/// <param name="byteArray">Array into which the values will be written.</param>
		public void GetBytes(byte[] byteArray)
		{
			// Copies only as many bytes as the array holds: a two-element array receives m_byte0
			// and m_byte1, and entries beyond index 3 are left untouched.
			if (byteArray.Length > 0)
			{
				byteArray[0] = m_byte0;
			}

			if (byteArray.Length > 1)
			{
				byteArray[1] = m_byte1;
			}

			if (byteArray.Length > 2)
			{
				byteArray[2] = m_byte2;
			}

			if (byteArray.Length > 3)
			{
				byteArray[3] = m_byte3;
			}
		}

		/// <summary>
		/// Converts Bytearray of a BEImage to Int32-Value.
        /// The methods gets the array, for which the first byte is the first byte of the Int32-Value.
		/// </summary>
		/// <param name="byteArray">Values to be converted.</param>
		public void SetBytes(byte[] byteArray)
		{
			// Bytes not supplied keep their previous values, so a one-element array changes only
			// m_byte0.
			if (byteArray.Length > 0)
			{
				m_byte0 = byteArray[0];
			}

			if (byteArray.Length > 1)
			{
				m_byte1 = byteArray[1];
			}

			if (byteArray.Length > 2)
			{
				m_byte2 = byteArray[2];
			}

			if (byteArray.Length > 3)
			{
				m_byte3 = byteArray[3];
			}
				
		}

		/// <summary>
		/// Writes the four bytes to iPos through iPos + 3 and checks no length itself, so four free
		/// slots are needed.
		/// </summary>
		public void ToArray(int iPos, byte[] by)
		{
			by[iPos++] = m_byte0;
			by[iPos++] = m_byte1;
			by[iPos++] = m_byte2;
			by[iPos] = m_byte3;
		}
	}
}
