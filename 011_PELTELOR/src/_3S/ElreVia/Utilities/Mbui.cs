/*
 * Encodes unsigned integers as a variable-length byte sequence with seven value bits per byte,
 * lowest group first, and the high bit of each byte set while more bytes follow. GetLength
 * predicts the size the plain Write produces, the fixed-length Write pads to a requested size, and
 * Read decodes either form.
 */
using System;
using System.IO;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Class for MBUI encoding.
	/// </summary>
	/// <remarks>
	/// <para>See <paramref name="http://www.erk.tu-berlin.de/lehre/skripte/RObIn/ExBus-Handbuch.pdf"/> page 67 ff.</para>
	/// </remarks>
	/// <example><code>You want to write a MBUI 0x1E to a stream:
	/// You do this by
	/// Stream s;
	/// Mbui.Write(0x1E, s);
	/// This will encode the number 0x1E into the according array of bytes and write it to the stream.</code></example>
	public abstract class Mbui
	{
		/// <summary>
		/// Gets the length of the specified value as a mbui encoded value.
		/// </summary>
		/// <param name="nValue">Value to test.</param>
		/// <returns>Byte-length.</returns>
		public static int GetLength(uint nValue)
		{
			// The do loop always counts at least one byte, so 0 and 127 give 1, 128 gives 2 and
			// uint.MaxValue gives 5.
			int n = 0;
			do
			{
				nValue >>= 7;
				n++;
			}
			while (nValue > 0);
			return n;
		}

		/// <summary>
		/// Writes a mbui value with a specified size into a byte array.
		/// </summary>
		/// <param name="nValue">The unsigned integer value to write.</param>
		/// <param name="nLength">The number of bytes to use to write the value.</param>
		/// <param name="writer">The stream to write into.</param>
		/// <returns>The number of bytes written.</returns>
		public static int Write(uint nValue, int nLength, BinaryWriter writer)
		{
			if (nLength <= 0)
				throw new ArgumentOutOfRangeException("'nLength' must be positive.");
			if (writer == null)
				throw new ArgumentNullException("writer");
			uint nBytesValue = nValue;
			// Every byte but the last carries the continuation bit even when the remaining value
			// is zero, so 5 written in 3 bytes becomes 0x85 0x80 0x00.
			for (int n = 0; n < nLength - 1; ++n)
			{
				writer.Write((byte)((nBytesValue & 0x7F) | 0x80));
				nBytesValue >>= 7;
			}
			writer.Write((byte)(nBytesValue & 0x7F));
			// The check runs after all nLength bytes are written, so on failure the writer already
			// holds them.
			if (nBytesValue >> 7 != 0)
				throw new ArgumentException(String.Format("0x{0:X} cannot be written as an MBUI with {1} bytes", nValue, nLength));
			return nLength;
		}

			
		/// <summary>
		/// Writes a MBUI into a stream.
		/// </summary>
		/// <param name="nValue">Number to write.</param>
		/// <param name="writer">Stream to write into.</param>
		/// <returns>Count of bytes written.</returns>
		public static int Write(uint nValue, BinaryWriter writer)
		{
			int nLength = 1;
			// Example 300 (0x12C): the first byte is 0x2C | 0x80 = 0xAC, the remaining 2 is below
			// 0x80 and goes out as 0x02, and 2 is returned.
			while( nValue >= 0x80 )
			{
				writer.Write((byte)((nValue & 0x7F) | 0x80));
				nValue >>= 7;
				++nLength;
			}

			writer.Write((byte)nValue);
			return nLength;
		}

		/// <summary>
		/// Reads a MBUI-encoded value from a stream.
		/// </summary>
		/// <param name="reader">Stream to read from.</param>
		/// <returns>MBUI value.</returns>
		public static uint Read(BinaryReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader");
			uint i = 0;
			int shift = 0;
			byte b = 0;
			do
			{
				// ReadByte throws at end of stream, so a truncated sequence raises instead of
				// returning a partial value; decoding 0xAC 0x02 gives 0x2C | (2 << 7) = 300.
				b = reader.ReadByte();
				i |= (uint)(b & 0x7F) << shift;
				shift += 7;
			}
			while ((b & 0x80) != 0);
			return i;
		}
	}
}
