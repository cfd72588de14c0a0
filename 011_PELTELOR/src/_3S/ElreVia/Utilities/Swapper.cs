/*
 * Reverses the byte order of 16-, 32- and 64-bit integers, but only when the instance was built
 * with the swap flag set; otherwise every overload returns its argument unchanged. The flag is
 * fixed at construction, so one instance serves one byte order for all later calls. The signed
 * overloads reinterpret their bits as unsigned and reuse the unsigned code.
 */
namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Helper class to swap the bytes of numbers.
	/// </summary>
	/// <example><code>Swapper sw = new Swapper(true);
	/// int i = sw.Swap(1);</code></example>
	public class Swapper
	{
		/// <summary>
		/// Initializes a new instance of <see cref="Swapper"/>.
		/// </summary>
		/// <param name="bMotorolaByteOrder">Swap if set to <c>true</c>.</param>
		public Swapper(bool bMotorolaByteOrder)
		{
			// Stored once and never changed, so every Swap call on this instance behaves the same
			// way.
			_bSwap = bMotorolaByteOrder;
		}

		/// <summary>
		/// Swaps the specified int value.
		/// </summary>
		/// <param name="n">Value to swap.</param>
		/// <returns>Swapped value.</returns>
		public int Swap(int n)
		{
			// The cast to uint keeps the bit pattern, so negative values swap like any other, e.g.
			// -2 (0xFFFFFFFE) becomes 0xFEFFFFFF.
			if (_bSwap)
				return (int)Swap((uint)n);
			else
				return n;
		}

		/// <summary>
		/// Swaps the specified short value.
		/// </summary>
		/// <param name="s">Value to swap.</param>
		/// <returns>Swapped value.</returns>
		public short Swap(short s)
		{
			if (_bSwap)
				return (short)Swap((ushort)s);
			else
				return s;
		}

		/// <summary>
		/// Swaps the specified long value.
		/// </summary>
		/// <param name="l">Value to swap</param>
		/// <returns>Swapped value.</returns>
		public long Swap(long l)
		{
			if (_bSwap)
				return (long)Swap((ulong)l);
			else
				return l;
		}

		/// <summary>
		/// Swaps the specified unsigned int value.
		/// </summary>
		/// <param name="ui">Value to swap.</param>
		/// <returns>Swapped value.</returns>
		public uint Swap(uint ui)
		{
			if (_bSwap)
			{
				uint uiRet = 0;
				// Each pass moves the current low byte of ui onto the right end of the result
				// while earlier bytes shift left, so 0x11223344 yields 0x44, 0x4433, 0x443322,
				// then 0x44332211.
				for (int n = 0; n < 4; ++n)
				{
					uiRet = (uiRet << 8) | (ui & 0xFF);
					ui >>= 8;
				}
				return uiRet;
			}
			else
				return ui;
		}

		/// <summary>
		/// Swaps the specified unsigned short value.
		/// </summary>
		/// <param name="us">Value to swap.</param>
		/// <returns>Swapped value.</returns>
		public ushort Swap(ushort us)
		{
			if (_bSwap)
				return (ushort)(((us & 0xFF) << 8) | ((us >> 8) & 0xFF));
			else
				return us;
		}

		/// <summary>
		/// Swaps the specified unsigned long value.
		/// </summary>
		/// <param name="ul">Value to swap.</param>
		/// <returns>Swapped value.</returns>
		public ulong Swap(ulong ul)
		{
			if (_bSwap)
			{
				ulong ulRet = 0;
				// Same scheme as the 32-bit loop, run over eight bytes.
				for (int n = 0; n < 8; ++n)
				{
					ulRet = (ulRet << 8) | (ul & 0xFF);
					ul >>= 8;
				}
				return ulRet;
			}
			else
				return ul;
		}

		/// <summary>
		/// Flag if bytes should be swapped.
		/// </summary>
		private bool _bSwap;
	}
}
