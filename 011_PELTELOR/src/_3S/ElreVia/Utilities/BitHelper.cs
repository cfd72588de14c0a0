/*
 * Collects static bit and byte helpers: byte-order reversal for integer and floating-point types,
 * extraction and combination of words and bytes, reading and writing bit fields and single bits,
 * range checks for signed and unsigned bit fields, sign extension, alignment and power-of-two
 * detection. The ref overloads do the work and the value-returning overloads wrap them. Signed
 * integers are cast to their unsigned counterpart first, so the same loops handle both.
 * Floating-point swaps route the value through the explicit-layout union held in one static field,
 * so the float or double bits are reversed as an integer of the same width.
 */
using System;
using System.Runtime.InteropServices;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Union of long and double.
	/// </summary>
	[StructLayout( LayoutKind.Explicit )]
	internal struct Int64Union
	{
		/// <summary>
		/// Double value.
		/// </summary>
		[FieldOffset( 0 )]
		public double m_double;

		/// <summary>
		/// Float value (first 32 bits).
		/// </summary>
		[FieldOffset( 0 )]
		public float m_float;
		
		/// <summary>
		/// Integer value (first 32 bits).
		/// </summary>
		[FieldOffset( 0 )]
		public uint m_uint0;

		/// <summary>
		/// Integer value (last 32 bits).
		/// </summary>
		[FieldOffset( 4 )]
		public uint m_uint1;

		/// <summary>
		/// Long value.
		/// </summary>
		[FieldOffset( 0 )]
		public ulong m_ulong;
	};

	/// <summary>
	/// Helper class for bit operations.
	/// </summary>
	public abstract class BitHelper
	{
		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="i">Value to swap.</param>
		public static void Swap( ref int i )
		{
			// The cast keeps the two's-complement bits, so the unsigned swap reverses exactly the
			// stored bytes; casting back takes the sign from the new top byte.
			uint ui = (uint)i;
			Swap( ref ui );
			i = (int)ui;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="i">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static int Swap( int i )
		{
			Swap( ref i );
			return i;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="ui">Value to swap.</param>
		public static void Swap( ref uint ui )
		{
			// Builds the result from the low byte upward: each pass shifts the result left by one
			// byte and appends the current low byte of ui, so 0x11223344 becomes 0x44332211 after
			// four passes.
			uint uiRet = 0;
			for( int n = 0; n < 4; ++n )
			{
				uiRet = ( uiRet << 8 ) | ( ui & 0xFF );
				ui = ui >> 8;
			}
			ui = uiRet;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="ui">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static uint Swap( uint ui )
		{
			Swap( ref ui );
			return ui;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="s">Value to swap.</param>
		public static void Swap( ref short s )
		{
			UInt16 us = (UInt16)s;
			Swap( ref us );
			s = (short)us;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="s">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static short Swap( short s )
		{
			Swap( ref s );
			return s;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="us">Value to swap.</param>
		public static void Swap( ref ushort us )
		{
			// Moves the low byte into the high position and the high byte into the low position,
			// e.g. 0x1234 becomes 0x3412.
			UInt16 usRet = (ushort)( ( us & 0xFF ) << 8 );
			usRet |= (ushort)( ( us >> 8 ) & 0xFF );
			us = usRet;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="us">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static ushort Swap( ushort us )
		{
			Swap( ref us );
			return us;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="l">Value to swap.</param>
		public static void Swap( ref long l )
		{
			ulong ul = (ulong)l;
			Swap( ref ul );
			l = (long)ul;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="ul">Value to swap.</param>
		public static void Swap( ref ulong ul )
		{
			ulong ulRet = 0;
			// Eight passes of the 32-bit scheme, so 0x0102030405060708 becomes 0x0807060504030201.
			for( int n = 0; n < 8; ++n )
			{
				ulRet = ( ulRet << 8 ) | ( ul & 0xFF );
				ul = ul >> 8;
			}
			ul = ulRet;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="l">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static long Swap( long l )
		{
			Swap( ref l );
			return l;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="ul">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		public static ulong Swap( ulong ul )
		{
			Swap( ref ul );
			return ul;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="f">Value to swap.</param>
		[Obsolete( "Do not call this method." )]
		public static void Swap( ref float f )
		{
			// Writing the float and reading m_uint0 reinterpret the same four bytes, since both
			// fields start at offset 0; the swapped integer is then read back as a float.
			ms_union.m_float = f;
			Swap( ref ms_union.m_uint0 );
			f = ms_union.m_float;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="f">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		[Obsolete( "Do not call this method." )]
		public static float Swap( float f )
		{
			Swap( ref f );
			return f;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="d">Value to swap.</param>
		[Obsolete( "Do not call this method." )]
		public static void Swap( ref double d )
		{
			// Same reinterpretation as the float overload, over all eight bytes through m_ulong.
			ms_union.m_double = d;
			Swap( ref ms_union.m_ulong );
			d = ms_union.m_double;
		}

		/// <summary>
		/// Swaps the bytes of the specified value.
		/// </summary>
		/// <param name="d">Value to swap.</param>
		/// <returns>Value with swapped bytes.</returns>
		[Obsolete( "Do not call this method." )]
		public static double Swap( double d )
		{
			Swap( ref d );
			return d;
		}

		/// <summary>
		/// Extracts the low DWORD (32-bits) from a 64-bit value.
		/// </summary>
		/// <param name="ul">64-bit value to operate on.</param>
		/// <returns>The low 32 bits as an unsigned integer.</returns>
		public static uint LoDWord( ulong ul )
		{
			// For example, 0x1122334455667788 gives 0x55667788 here and 0x11223344 from HiDWord.
			return (uint)( ul & 0xFFFFFFFF );
		}

		/// <summary>
		/// Extracts the high DWORD (32-bits) from a 64-bit value.
		/// </summary>
		/// <param name="ul">64-bit value to operate on.</param>
		/// <returns>The high 32 bits as an unsigned integer</returns>
		public static uint HiDWord( ulong ul )
		{
			return (uint)( ul >> 32 );
		}

		/// <summary>
		/// Extracts the low word (16-bits) from a 32-bit value.
		/// </summary>
		/// <param name="ui">32-bit value to operate on.</param>
		/// <returns>The low 16 bits as an unsigned short.</returns>
		public static ushort LoWord( uint ui )
		{
			return (ushort)( ui & 0xFFFF );
		}

		/// <summary>
		/// Extracts the high word (16-bits) from a 32-bit value.
		/// </summary>
		/// <param name="ui">32-bit value to operate on.</param>
		/// <returns>The high 16 bits as an unsigned short</returns>
		public static ushort HiWord( uint ui )
		{
			return (ushort)( ui >> 16 );
		}

		/// <summary>
		/// Extracts the low byte (8-bits) from a 16-bit value.
		/// </summary>
		/// <param name="us">16-bit value to operate on.</param>
		/// <returns>The low 8 bits as a byte.</returns>
		public static byte LoByte( ushort us )
		{
			return (byte)( us & 0xFF );
		}

		/// <summary>
		/// Extracts the high byte (8-bits) from a 16-bit value.
		/// </summary>
		/// <param name="us">16-bit value to operate on.</param>
		/// <returns>The high 8 bits as a byte.</returns>
		public static byte HiByte( ushort us )
		{
			return (byte)( us >> 8 );
		}

		/// <summary>
		/// Combines two 16-bit values to a 32-bit value.
		/// </summary>
		/// <param name="us1">Value to operate on.</param>
		/// <param name="us2">Value to operate on.</param>
		public static uint MakeLong( ushort us1, ushort us2 )
		{
			// us2 becomes the high word and us1 the low word, so MakeLong(0x1234, 0xABCD) returns
			// 0xABCD1234.
			return (uint)( ( us2 << 16 ) | ( us1 ) );
		}

		/// <summary>
		/// Sets bits in a 32-bit value.
		/// </summary>
		/// <param name="ui">Value to operate on.</param>
		/// <param name="nPos">Begin position.</param>
		/// <param name="nLen">Number of bits to set.</param>
		/// <param name="uiValue">Values to set.</param>
		public static void SetBits( ref uint ui, int nPos, int nLen, uint uiValue )
		{
			// Example with nPos 4 and nLen 3: offset is 29, 0xFFFFFFFF << 29 gives 0xE0000000, and
			// shifting right by 25 leaves the mask 0x70 covering bits 4 to 6.
			int offset = 32 - nLen;
			uint bitmask = ( 0xFFFFFFFF << offset ) >> ( 32 - nLen - nPos );
			// Clears the target field before the new value is ORed in, so old bits there never
			// survive.
			ui = ui & ~bitmask;
			// Shifting left then right by offset drops every bit of uiValue above nLen, so a value
			// too wide for the field is truncated instead of spilling into neighbouring bits.
			uiValue = ( uiValue << offset ) >> offset;
			ui = ui | ( uiValue << nPos );
		}

		/// <summary>
		/// Gets bits of a 32-bit value.
		/// </summary>
		/// <param name="ui">Value to operate on.</param>
		/// <param name="nPos">Begin position.</param>
		/// <param name="nLen">Number of bits to get.</param>
		/// <returns>Value fo the specified bits.</returns>
		public static uint GetBits( uint ui, int nPos, int nLen )
		{
			// The left shift pushes bits above nPos + nLen out of the word, and the right shift
			// then drops the bits below nPos; e.g. 0xABCD with nPos 4 and nLen 8: 0xABCD << 20 is
			// 0xBCD00000, and >> 24 gives 0xBC.
			uint uiResult = ui << ( 32 - ( nPos + nLen ) );
			return ( uiResult >> ( 32 - nLen ) );
		}

		/// <summary>
		/// Sets a bit of a 32-bit value.
		/// </summary>
		/// <param name="ui">Value to operate on.</param>
		/// <param name="nPos">Bit to set.</param>
		/// <param name="bValue">Bit Value.</param>
		public static void SetBit( ref uint ui, int nPos, bool bValue )
		{
			// For nPos 31 the int 1 << 31 is negative, but the cast to uint yields 0x80000000, so
			// the top bit is handled too.
			if( bValue )
				ui = ui | (uint)( 1 << nPos );
			else
				ui = ui & ~(uint)( 1 << nPos );
		}

		/// <summary>
		/// Gets a bit of a 32-bit value.
		/// </summary>
		/// <param name="ui">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static uint GetBit( uint ui, int nPos )
		{
			return ( ( ui >> nPos ) & (uint)1 );
		}

		/// <summary>
		/// Gets a bit of an integer value.
		/// </summary>
		/// <param name="n">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static int GetBit( int n, int nPos )
		{
			return ( ( n >> nPos ) & 1 );
		}

		/// <summary>
		/// Gets a bit of a 64-bit value.
		/// </summary>
		/// <param name="ul">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static ulong GetBit( ulong ul, int nPos )
		{
			return ( ( ul >> nPos ) & 1 );
		}

		/// <summary>
		/// Gets a bit of a long value.
		/// </summary>
		/// <param name="l">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static long GetBit( long l, int nPos )
		{
			return ( ( l >> nPos ) & 1 );
		}

		/// <summary>
		/// Gets a bit of a short value.
		/// </summary>
		/// <param name="s">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static short GetBit( short s, int nPos )
		{
			// Casting to int sign-extends, so for a negative short any nPos above 15 still returns
			// 1; the byte and ushort overloads widen to uint and return 0 there.
			return (short)GetBit( (int)s, nPos );
		}

		/// <summary>
		/// Gets a bit of an unsigned short value.
		/// </summary>
		/// <param name="us">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static ushort GetBit( ushort us, int nPos )
		{
			return (ushort)GetBit( (uint)us, nPos );
		}

		/// <summary>
		/// Gets a bit of a byte.
		/// </summary>
		/// <param name="by">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static byte GetBit( byte by, int nPos )
		{
			return (byte)GetBit( (uint)by, nPos );
		}

		/// <summary>
		/// Gets a bit of a signed byte value.
		/// </summary>
		/// <param name="sby">Value to operate on.</param>
		/// <param name="nPos">Bit to get.</param>
		/// <returns>Value of the specified bit.</returns>
		public static sbyte GetBit( sbyte sby, int nPos )
		{
			return (sbyte)GetBit( (int)sby, nPos );
		}

		/// <summary>
		/// Checks if the specified value fits into a range of <paramref name="nBitLength"/> signed bits.
		/// </summary>
		/// <param name="uiSignedValue">Value to test.</param>
		/// <param name="nBitLength">Size of the bit range.</param>
		/// <returns>True if the range is big enough, otherwise false.</returns>
		public static bool FitsInSigned( uint uiSignedValue, int nBitLength )
		{
			// The right shift of a negative int is arithmetic, so for nBitLength 8 it shifts by 24
			// and yields 0xFFFFFF80: the sign bit of the field plus every bit above it.
			int nBitmask = int.MinValue;
			nBitmask >>= ( 32 - nBitLength );
			uint uiMaskedValue = uiSignedValue & (uint)nBitmask;
			// The value fits only when those bits are all set or all clear. With 8 bits,
			// 0xFFFFFF90 (-112) masks to 0xFFFFFF80 and passes, while 0x80 (128) masks to 0x80 and
			// fails.
			if( ( (int)uiMaskedValue == nBitmask ) || ( uiMaskedValue == 0 ) )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Checks if the specified value fits into a range of <paramref name="nBitLength"/> signed bits.
		/// </summary>
		/// <param name="nSignedValue">Value to test.</param>
		/// <param name="nBitLength">Size of the bit range.</param>
		/// <returns>True if the range is big enough, otherwise false.</returns>
		public static bool FitsInSigned( int nSignedValue, int nBitLength )
		{
			return FitsInSigned( (uint)nSignedValue, nBitLength );
		}

		/// <summary>
		/// Checks if the specified value fits into a range of <paramref name="nBitLength"/> unsigned bits.
		/// </summary>
		/// <param name="uiSignedValue">Value to test.</param>
		/// <param name="nBitLength">Size of the bit range.</param>
		/// <returns>True if the range is big enough, otherwise false.</returns>
		public static bool FitsInUnsigned( uint uiSignedValue, int nBitLength )
		{
			long nBitmask = long.MinValue;
			// The 64-bit mask covers only the bits above the field: for nBitLength 8 its low 32
			// bits are 0xFFFFFF00, so 255 fits and 256 does not; for 32 they are 0.
			nBitmask >>= ( 64 - nBitLength - 1 );
			return ( ( uiSignedValue & (uint)nBitmask ) == 0 );
		}

		/// <summary>
		/// Checks if the specified value fits into a range of <paramref name="nBitLength"/> unsigned bits.
		/// </summary>
		/// <param name="nSignedValue">Value to test.</param>
		/// <param name="nBitLength">Size of the bit range.</param>
		/// <returns>True if the range is big enough, otherwise false.</returns>
		public static bool FitsInUnsigned( int nSignedValue, int nBitLength )
		{
			return FitsInUnsigned( (uint)nSignedValue, nBitLength );
		}

		/// <summary>
		/// Sign extends a value.
		/// </summary>
		/// <param name="uiValue">Value to sign.</param>
		/// <param name="nBits">Bits.</param>
		/// <returns>Signed value.</returns>
		public static int SignExtend( uint uiValue, int nBits )
		{
			// The left shift puts the field's top bit into bit 31 and the arithmetic right shift
			// copies it back down, e.g. 0xC with nBits 4 becomes 0xC0000000 and comes back as -4.
			int nShift = 32 - nBits;
			return ( (int)uiValue << nShift ) >> nShift;
		}

		/// <summary>
		/// Aligns a value.
		/// </summary>
		/// <param name="ui">Value to align.</param>
		/// <param name="by">Alignment.</param>
		/// <returns>Aligned value.</returns>
		public static uint Align( uint ui, byte by )
		{
			// A zero alignment returns the value untouched, which also avoids a division by zero;
			// otherwise integer division rounds down to a multiple of by, so 13 aligned to 4 gives
			// 12.
			if( by == 0 )
				return ui;
			else
				return (uint)( by * ( ui / by ) );
		}

		/// <summary>
		/// Check if a given number is power of two.
		/// </summary>
		/// <param name="ulNum">Number to test.</param>
		/// <param name="nShift">Power of two.</param>
		/// <returns>True if ulNum is power of two.</returns>
		public static bool IsPowerOfTwo( ulong ulNum, out int nShift )
		{
			nShift = 0;
			// ulNum & (ulNum - 1) clears the lowest set bit, so the result is zero only when
			// exactly one bit is set; zero itself is rejected first and leaves nShift at 0.
			if( ( ulNum == 0 ) || ( ( ulNum & ( ulNum - 1 ) ) != 0 ) )
				return false;
			else
			{
				// Counts the shifts needed to bring the single set bit down to position 0, so 8
				// gives nShift 3.
				while( ulNum != 1 )
				{
					ulNum >>= 1;
					++nShift;
				}
				return true;
			}
		}

		//static constructor
		static BitHelper()
		{
		}

		/// <summary>
		/// Union of long and double.
		/// </summary>
		[ThreadStatic]
		private static Int64Union ms_union;
	}
}
