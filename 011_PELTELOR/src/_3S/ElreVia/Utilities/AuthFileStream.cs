/*
 * Holds two unrelated types. The first is a FileStream subclass that, unless authentication is
 * switched off, passes each newly opened file to AuthFile.CheckAuthentication. It copies every
 * write into a MemoryStream seeded with the bytes that check returned, and on Close hands that
 * copy to static signing delegates. The second is Nat, a non-negative big integer kept as
 * little-endian base-2^32 digits. The signing delegates are static, so one assignment configures
 * every AuthFileStream in the process, and it must be made before streams are written and closed.
 * Nat values are trimmed by Create, and its comparison and equality operators depend on that
 * trimmed form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace _3S.ElreVia.Utilities
{
	public class AuthFileStream : FileStream
	{
		/// <summary>
		/// Empty until FileName first reads Name, except in the handle constructor, which sets it
		/// from its path argument.
		/// </summary>
		string			_stFileName = string.Empty;
		string			_stSigningInformation = string.Empty;
		/// <summary>
		/// Set by Write, WriteByte, EndWrite and SetLength; Close signs only when it is true, and
		/// clears it before signing so a repeated Close does not sign twice.
		/// </summary>
		bool			_bDataChanged;
		/// <summary>
		/// Static, so it is shared by all instances. It maps file name and content to signature
		/// bytes. Close calls it only for signature paths of 260 characters or more, but needs it
		/// non-null to sign at all.
		/// </summary>
		static Func<string, byte[], byte[]>		_funcSignBytes;
		static Action<string, byte[], byte[]>	_actionVerifyBytes;
		/// <summary>
		/// Used by Close for shorter signature paths; mirroring into _streamForSignature only
		/// starts while this is non-null.
		/// </summary>
		static Action<string, byte[]>			_actionCreateSignatureFile;
		/// <summary>
		/// Created on the first Write, WriteByte or SetLength and seeded with _existingBytes, so it
		/// holds the earlier content followed by each written block in call order.
		/// </summary>
		MemoryStream	_streamForSignature;
		/// <summary>
		/// Cleared by the skip and custom-authentication constructors; when false nothing is
		/// mirrored or signed.
		/// </summary>
		bool			_bDoAuthentication = true;
		/// <summary>
		/// Reported by Share; constructors without a share argument leave it at Read.
		/// </summary>
		FileShare		_share = FileShare.Read;
		/// <summary>
		/// Result of AuthFile.CheckAuthentication; it stays null when the check is skipped, and the
		/// mirror then starts empty.
		/// </summary>
		byte[]			_existingBytes;

		#region ctors
		/// <summary>
		/// FileStream rejects Append with read access, so Write is chosen for Append and ReadWrite
		/// otherwise, and the same access is passed to the check.
		/// </summary>
		public AuthFileStream(string stPath, FileMode mode)
			: base(stPath, mode, mode == FileMode.Append ? FileAccess.Write : FileAccess.ReadWrite)
		{
			// The check runs after the base constructor has opened the file, so it receives this
			// open stream.
			_existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, mode == FileMode.Append ? FileAccess.Write : FileAccess.ReadWrite);
		}

		public AuthFileStream(string stPath, FileMode mode, FileAccess access)
			: base(stPath, mode, access)
		{
			_existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
		}

		public AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share)
			: base(stPath, mode, access, share)
		{
            _share = share;
            _existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
        }

		public AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share, int nBufferSize)
			: base(stPath, mode, access, share, nBufferSize)
		{
            _share = share;
            _existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
        }

		public AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share, int nBufferSize, FileOptions options)
			: base(stPath, mode, access, share, nBufferSize, options)
		{
            _share = share;
            _existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
        }

		public AuthFileStream(string path, FileMode mode, System.Security.AccessControl.FileSystemRights rights, FileShare share, int bufferSize, FileOptions options, System.Security.AccessControl.FileSecurity fileSecurity)
			: base(path, mode, rights, share, bufferSize, options, fileSecurity)
		{
			_share = share;
			// Opening by rights has no FileAccess, so ReadWrite is passed to the check whatever
			// rights were requested.
			_existingBytes = AuthFile.CheckAuthentication(this, path, mode, FileAccess.ReadWrite);
		}

		internal AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share, int bufferSize, bool useAsync, bool bSkipAuthentication)
			: base(stPath, mode, access, share, bufferSize, useAsync)
		{
            _share = share;
            // bSkipAuthentication turns off both the opening check and later signing.
            _bDoAuthentication = !bSkipAuthentication;
			if (_bDoAuthentication)
				_existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
		}

        internal AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options, bool bSkipAuthentication)
			: base(stPath, mode, access, share, bufferSize, options)
		{
            _share = share;
            _bDoAuthentication = !bSkipAuthentication;
			if (_bDoAuthentication)
				_existingBytes = AuthFile.CheckAuthentication(this, stPath, mode, access);
		}


		internal AuthFileStream(Microsoft.Win32.SafeHandles.SafeFileHandle handle, FileAccess access, int bufferSize, bool useAsync, string stPath, bool bSkipAuthentication)
			: base(handle, access, bufferSize, useAsync)
		{
			_stFileName = stPath;
			// A handle-based stream runs no opening check; signing is also off when the path ends
			// in .p7s in any letter case, so such a file gets no signature of its own.
			if (bSkipAuthentication || stPath.ToLowerInvariant().EndsWith(".p7s"))
				_bDoAuthentication = false;
		}

        public AuthFileStream(string stPath, FileMode mode, FileAccess access, FileShare share, bool bCustomAuthentication)
            : base(stPath, mode, access, share)
        {
            _share = share;
            // With custom authentication the check is not called, _existingBytes stays null and
            // Close never signs.
            _bDoAuthentication = !bCustomAuthentication;
        }
        #endregion

        public string FileName
        {
			get
			{
				// Falls back to FileStream.Name on first use and caches it.
				if (_stFileName == string.Empty)
					_stFileName = Name;
				return _stFileName;
			}
		}

		/// <summary>
		/// Static and settable from anywhere; a new value also applies to streams already open when
		/// they later close.
		/// </summary>
		public static Func<string, byte[], byte[]> FuncSignBytes
		{
			get
			{
				return _funcSignBytes;
			}
			set
			{
				_funcSignBytes = value;
			}
		}

		public static Action<string, byte[], byte[]> ActionVerifyBytes
		{
			get
			{
				return _actionVerifyBytes;
			}
			set
			{
                _actionVerifyBytes = value;
            }
        }

		public static Action<string, byte[]> ActionCreateSignatureFile
		{
			get
			{
				return _actionCreateSignatureFile;
			}
			set
			{
				_actionCreateSignatureFile = value;
			}
		}

        public FileShare Share
        {
            get
            {
                return _share;
            }
        }

		#region overrides
		public override void Close()
		{
			// The base close runs first, so the file is flushed and closed before the signature
			// over the mirrored bytes is written.
			base.Close();
			// A mirror exists only if _actionCreateSignatureFile was set when it was created;
			// _funcSignBytes must also be set, although only the long-path branch calls it.
			if (_bDoAuthentication && _bDataChanged && _streamForSignature != null && _funcSignBytes != null)
			{
				// Cleared before the work so that a second Close call skips signing, even if this
				// attempt throws.
				_bDataChanged = false;
				try
				{
					string stFileName = AuthFile.GetSignatureFileName(FileName);
					// Signature paths of 260 characters or more go through LongPathFile with long
					// paths enabled; shorter ones go to the static action.
					if (stFileName.Length >= 260)
					{
						// do not use File.Create since it is not implemeted for long paths
						bool useLongPaths = true;
							using (var stream = LongPathFile.Open(stFileName, FileMode.Create, FileAccess.Write, FileShare.None, 0, default(PInvoke.FileFlagsAndAttributes), useLongPaths))
						{
							byte[] bufSignature = _funcSignBytes(FileName, _streamForSignature.ToArray());
							// A null signature leaves the newly created file empty.
							if (bufSignature != null)
								stream.Write(bufSignature, 0, bufSignature.Length);
						}
					}
					else
						_actionCreateSignatureFile(FileName, _streamForSignature.ToArray());
				}
				finally
				{
					// Releases the mirror whether or not signing threw.
					_streamForSignature.Close();
				}
			}
		}

		public override void SetLength(long value)
		{
			// The flag is set before the base call, so a failing SetLength still marks the data
			// changed, but the mirror is left untouched.
			_bDataChanged = true;
			base.SetLength(value);
			// Creates the mirror even when nothing was written, so truncating alone leads to a
			// signature. The mirror is then cut or zero-extended to the same length; e.g. 10
			// seeded bytes and SetLength(4) keep the first 4.
			if (_streamForSignature == null && _bDoAuthentication && _actionCreateSignatureFile != null)
			{
				_streamForSignature = new MemoryStream();
				if (_existingBytes != null)
					_streamForSignature.Write(_existingBytes, 0, _existingBytes.Length);
			}
			if (_streamForSignature != null)
				_streamForSignature.SetLength(value);
		}

		public override void Write(byte[] array, int offset, int count)
		{
			_bDataChanged = true;
			// The file is written first; only if that succeeds is the block appended to the
			// mirror, e.g. seed "AB" plus Write "CD" gives "ABCD".
			base.Write(array, offset, count);
			if (_bDoAuthentication && _actionCreateSignatureFile != null)
			{
				if (_streamForSignature == null)
				{
					_streamForSignature = new MemoryStream();
					if (_existingBytes != null)
						_streamForSignature.Write(_existingBytes, 0, _existingBytes.Length);
				}
				_streamForSignature.Write(array, offset, count);
			}
		}

		public override void WriteByte(byte value)
		{
			_bDataChanged = true;
			// Same order as Write: the file gets the byte first, then the mirror, which is created
			// and seeded here if this is the first change.
			base.WriteByte(value);
			if (_bDoAuthentication && _actionCreateSignatureFile != null)
			{
				if (_streamForSignature == null)
				{
					_streamForSignature = new MemoryStream();
					if (_existingBytes != null)
						_streamForSignature.Write(_existingBytes, 0, _existingBytes.Length);
				}
				_streamForSignature.WriteByte(value);
			}
		}

		public override void EndWrite(IAsyncResult asyncResult)
		{
			// Marks the data changed after an asynchronous write so that Close considers signing.
			_bDataChanged = true;
			base.EndWrite(asyncResult);
		}
		#endregion

	}

	/// <summary>An arbitrary precision non-negative integer</summary>
	public class Nat : IComparable<Nat>, IComparable, IEquatable<Nat>
	{
		/// <summary>
		/// Digit base: each uint digit is worth 2^32 times the one below it.
		/// </summary>
		public const ulong		B			= 1ul << 32;

		/// <summary>
		/// Little-endian digits; the array may be longer than m_iN, and only the first m_iN digits
		/// count.
		/// </summary>
		uint []		m_ds;
		/// <summary>
		/// Number of significant digits, at least 1; zero is stored as a single 0 digit.
		/// </summary>
		int			m_iN;

		#region ctors
		public Nat(ulong ul)
		{
			// Values from B upward take two digits; e.g. 2^32 + 5 gives digits [5, 1].
			m_iN = ( ul >= B ) ? 2 : 1;
			m_ds = new uint [ m_iN ];
			m_ds[0] = ( uint ) ( ul & 0xffffffff );
			if (m_iN == 2)
			{
				m_ds[1] = ( uint ) ( ul >> 32 );
			}
		}

		/// <summary>
		/// Takes the array without copying or trimming, so callers must pass a count whose top
		/// digit is non-zero, or 1 for zero.
		/// </summary>
		Nat ( uint [] digits, int iN )
		{
			m_ds = digits;
			m_iN = iN;
		}
		#endregion

		#region static public
		/// <summary>
		/// Masks for FloorLog2(ulong): entry i selects the upper S[i] bits of a window 2·S[i] bits
		/// wide.
		/// </summary>
		static readonly ulong []	b = {
								 0x2ul
							,	 0xCul
							,	 0xF0ul
							,	 0xFF00ul
							,	 0xFFFF0000ul
							,	 0xFFFFFFFF00000000ul
							};
		static readonly uint []		bi = {
								 0x2u
							,	 0xCu
							,	 0xF0u
							,	 0xFF00u
							,	 0xFFFF0000u
							};
		static readonly int[]		S = { 1, 2, 4, 8, 16, 32 };

		/// <summary>
		/// Builds the value digit by digit: each step multiplies by 10 and adds the digit, e.g.
		/// "123" gives 1, 12, 123. Leading zeros are accepted; signs and spaces throw in CharToDig.
		/// </summary>
		public static Nat ParseLiteral ( string stBase10 )
		{
			if ( string.IsNullOrEmpty ( stBase10 ) ) {
				throw new ArgumentNullException ( "stBase10" );
			}

			Nat	nResult = new Nat ( 0u );
			for ( int iI = 0 ; iI != stBase10.Length ; iI++ ) {
				nResult = 10u * nResult + CharToDig ( stBase10 [ iI ] );
			}
			return nResult;
		}

		/// <summary>
		/// char.IsDigit also accepts other Unicode decimal digits, and GetNumericValue returns
		/// their value.
		/// </summary>
		static uint CharToDig ( char c )
		{
			if ( !char.IsDigit ( c ) ) {
				throw new ArgumentException ( "Invalid base-10 numeral" );
			}
			return ( uint ) char.GetNumericValue ( c );
		}

		#endregion

		public override string ToString ()
		{
			// Zero is handled first because the loop below emits nothing for it.
			if ( this == 0u ) {
				return "0";
			}

			List<byte> bytesDigits = new List<byte> ();
			Nat nRest = this;
			// Repeated division by 10 yields digits least significant first, which are then
			// appended in reverse; e.g. 205 yields 5, 0, 2 and then "205".
			while ( nRest != 0u ) {
				uint	uiDigit;
				DivRem ( nRest, 10u, out nRest, out uiDigit );
				bytesDigits.Add ( ( byte ) uiDigit );
			}

			StringBuilder	stbResult = new StringBuilder ( bytesDigits.Count );
			for ( int iI = bytesDigits.Count - 1 ; iI >= 0 ; iI-- ) {
				stbResult.Append ( DigToChar ( bytesDigits [ iI ] ) );
			}

			return stbResult.ToString ();
		}

		static char DigToChar ( uint ui )
		{
			Debug.Assert ( 0u <= ui && ui < 10u );
			switch ( ui ) {
			case 0:
				return '0';
			case 1:
				return '1';
			case 2:
				return '2';
			case 3:
				return '3';
			case 4:
				return '4';
			case 5:
				return '5';
			case 6:
				return '6';
			case 7:
				return '7';
			case 8:
				return '8';
			case 9:
				return '9';
			default:
				// Reached only for values outside 0–9 when asserts are off.
				return '?';
			}
		}

		public override bool Equals ( object obj )
		{
			// Equality is by value through CompareTo; non-Nat objects, including null, compare
			// unequal.
			if ( obj is Nat ) {
				return ( CompareTo ( ( Nat ) obj ) == 0 );
			}

			return false;
		}

		public override int GetHashCode ()
		{
			// Hashes the count and the significant digits only, so equal trimmed values hash alike
			// whatever the spare array slots hold.
			int	iHash = m_iN.GetHashCode ();
			for ( int iI = 0 ; iI != m_iN ; iI++ ) {
				iHash = ( iHash * 31 ) ^ m_ds [ iI ].GetHashCode ();
			}
			return iHash;
		}

		public uint [] GetDigits ( int iN )
		{
			Debug.Assert ( iN >= m_iN );

			// Fresh zero-padded copy of length iN, so callers can use the spare high digits for
			// carries and shifts without touching this value. If asserts are off and iN is
			// smaller, the copy is truncated.
			uint []	ds = new uint [ iN ];
			CopyN ( ds, m_ds, Math.Min ( iN, m_iN ) );

			return ds;
		}

		public int NumDigits
		{
			get
			{
				return m_iN;
			}
		}

		public static bool IsEven ( Nat n )
		{
			return ( n.m_ds [ 0 ] & 1u ) == 0u;
		}
		public static bool IsOdd ( Nat n )
		{
			return ( n.m_ds[ 0 ] & 1u ) != 0u;
		}


		public static explicit operator ulong ( Nat n )
		{
			// More than two digits cannot fit in 64 bits; e.g. [5, 1] converts to 2^32 + 5.
			if ( n.NumDigits > 2 ) {
				throw new OverflowException ();
			}

			ulong	ul = n.m_ds[ 0 ];
			if ( n.NumDigits == 2 ) {
				ul |= ( ( ulong ) n.m_ds[ 1 ] ) << 32;
			}
			return ul;
		}

		public static explicit operator Nat ( ulong ul )
		{
			return new Nat ( ul );
		}


		#region + & ++ operators
		/// <summary>
		/// Adds digit by digit with carry into a result one digit longer than the larger operand.
		/// Of the two tail loops, only the one for the longer operand runs. The top slot counts
		/// only when a final carry lands there, e.g. (2^32−1) + 1 gives [0, 1].
		/// </summary>
		public static Nat operator + ( Nat lhs, Nat rhs )
		{
			ulong		ulCarry = 0ul;
			uint []		aldigits = lhs.m_ds;
			uint []		ardigits = rhs.m_ds;
			int		aliN = lhs.m_iN, ariN = rhs.m_iN;

			// Holds the shorter digit count: the first loop covers the digits both operands have.
			int		uiMaxN = Math.Min ( aliN, ariN );
			uint []		ds = new uint [ Math.Max ( aliN, ariN ) + 1 ];

			for ( int iI = 0 ; iI != uiMaxN ; iI++ ) {
				ulong t = ( ulong ) aldigits [ iI ] + ( ulong ) ardigits [ iI ] + ulCarry;
				ds [ iI ] = ( uint ) ( t & 0xffffffff );
				ulCarry = t >> 32;
			}

			for ( int iI = uiMaxN ; iI < aliN ; iI++ ) {
				ulong t = aldigits [ iI ] + ulCarry;
				ds [ iI ] = ( uint ) ( t & 0xffffffff );
				ulCarry = t >> 32;
			}

			for ( int iI = uiMaxN ; iI < ariN ; iI++ ) {
				ulong t = ardigits [ iI ] + ulCarry;
				ds [ iI ] = ( uint ) ( t & 0xffffffff );
				ulCarry = t >> 32;
			}

			int		iN = ds.Length - 1;

			if ( ulCarry != 0ul ) {
				ds [ ds.Length - 1 ] = ( uint ) ulCarry;
				iN = ds.Length;
			}

			return new Nat ( ds, iN );
		}

		/// <summary>
		/// Adds ui to the lowest digit and carries upward; e.g. [0xFFFFFFFF] + 1 gives [0, 1].
		/// </summary>
		public static Nat operator + ( Nat n, uint ui )
		{
			int		iN = n.m_iN;
			uint []		ns = n.m_ds;
			uint []		ds = new uint [ iN + 1 ];

			ulong		t = ( ulong ) ns [ 0 ] + ui;
			ds [ 0 ] = ( uint ) ( t & 0xffffffff );
			ulong		ulCarry = t >> 32;

			for ( int i = 1 ; i != iN ; i++ ) {
				t = ns [ i ] + ulCarry;
				ds [ i ] = ( uint ) ( t & 0xffffffff );
				ulCarry = t >> 32;
			}

			int	iResultN = iN;
			if ( ulCarry != 0ul ) {
				ds [ iN ] = ( uint ) ulCarry;
				iResultN = iN + 1;
			}

			return new Nat ( ds, iResultN );
		}

		public static Nat operator + ( uint ui, Nat n )
		{
			return n + ui;
		}

		public static Nat operator ++ ( Nat n )
		{
			return n + 1u;
		}
		#endregion

		#region - & -- operators
		public static Nat operator -- ( Nat n )
		{
			// Zero throws ArgumentException through the subtraction's range check.
			return n - 1u;
		}

		public static Nat operator - ( Nat minuend, Nat subtrahend )
		{
			if ( minuend < subtrahend ) {
				throw new ArgumentException ( "Negative difference" );
			}

			int			N = minuend.NumDigits;
			// Subtracts in place on a copy of the minuend, with N passed by reference; Create then
			// trims zero top digits.
			uint []		result = minuend.GetDigits ( N );

			APrec.Subtract ( result, ref N, subtrahend.m_ds, subtrahend.m_iN );

			return Create ( result, N);
		}


		public static Nat operator - ( Nat minuend, uint uiSubtrahend )
		{
			if ( minuend < uiSubtrahend ) {
				throw new ArgumentException ( "Negative difference" );
			}

			// The borrow is a signed long: a negative t keeps its low 32 bits as the digit, and t
			// >> 32 gives −1. E.g. [0, 1] − 1: t = −1 gives digit 0xFFFFFFFF and borrow −1, then 1
			// − 1 = 0, and Create trims to [0xFFFFFFFF].
			long		lCarry = 0L;
			uint []		ms = minuend.m_ds;
			uint []		ds = new uint [ minuend.m_iN ];
			long		t;

			t = ( long ) ms [ 0 ] - ( long ) uiSubtrahend;
			ds [ 0 ] = ( uint )( t & 0xffffffff );
			lCarry = t >> 32;

			for ( int i = 1 ; i < ds.Length ; i++ ) {
				t = ms [ i ] + lCarry;  
				ds [ i ] = ( uint ) ( t & 0xffffffff );
				lCarry = t >> 32;
			}
			Debug.Assert ( lCarry == 0L );

			return Create ( ds );
		}
		#endregion

		#region Create
		/// <summary>
		/// Trims zero top digits but keeps at least one, so zero stays one 0 digit. The array is
		/// shared, not copied, and iN must be at least 1. E.g. [5, 0, 0] with iN 3 becomes the
		/// one-digit 5.
		/// </summary>
		public static Nat Create ( uint [] d, int iN )
		{
			Debug.Assert ( iN <= d.Length );
			int	i = iN - 1;
			for ( ; d [ i ] == 0u && i != 0 ; i-- ) {
			}

			return new Nat ( d, i + 1 );
		}

		public static Nat Create ( uint [] d )
		{
			return Create ( d, d.Length );
		}
		#endregion

		#region * operator
		/// <summary>
		/// Multiplies by rows. Row J adds ds1[J]·ds0[I] into ds[J+I]; the worst case (2^32−1) +
		/// (2^32−1)^2 + (2^32−1) = 2^64−1 fits in a ulong. The row's last carry is assigned, not
		/// added, because no earlier row has written slot J+lhs.m_iN.
		/// </summary>
		public static Nat operator * ( Nat lhs, Nat rhs )
		{
			uint []		ds0 = lhs.m_ds;
			uint []		ds1 = rhs.m_ds;

			uint []		ds = new uint [ lhs.m_iN + rhs.m_iN ];

			for ( int J = 0 ; J != rhs.m_iN ; J++ ) {
				ulong ulCarry = 0ul;
				ulong  ul1J = ds1 [ J ];
				for ( int I = 0 ; I != lhs.m_iN ; I++ ) {
					ulong t = ds [ J + I ] + ul1J * ds0 [ I ] + ulCarry;
					ds [ J + I ] = ( uint ) t;
					ulCarry = t >> 32;
				}
				Debug.Assert ( ulCarry <= 0xffffffff );
				ds [ J + lhs.m_iN ] = ( uint ) ulCarry;
			}

			return Create ( ds );
		}


		/// <summary>
		/// Single-row product; the extra top digit takes the last carry, and Create drops it when
		/// it is zero.
		/// </summary>
		public static Nat operator * ( Nat n, uint ui )
		{
			ulong		ulCarry = 0ul;
			uint []		ds = new uint [ n.m_iN + 1 ];

			for ( int i = 0 ; i != n.m_iN ; i++ ) {
				ulong		t = ( ulong ) n.m_ds [ i ] * ui + ulCarry;
				ds [ i ] = ( uint ) ( t & 0xffffffff );
				ulCarry = t >> 32;
			}
			ds [ n.m_iN ] = ( uint ) ulCarry;

			return Create ( ds );
		}

		public static Nat operator * ( uint ui, Nat n )
		{
			return n * ui;
		}
		#endregion

		#region DivRem
		/// <summary>
		/// Single-digit divisors take the uint path, and a smaller dividend gives quotient 0 with
		/// itself as the remainder. Everything else goes through DivRemInt, whose remainder is
		/// still shifted left by k.
		/// </summary>
		public static void DivRem ( Nat dividend, Nat divisor, out Nat q, out Nat r )
		{
			if ( divisor == 0u ) {
				throw new DivideByZeroException ( "DivRem" );
			}

			if ( divisor.m_iN == 1 ) {
				uint	uiR;
				DivRem ( dividend, divisor.m_ds [ 0 ], out q, out uiR );
				r = new Nat ( uiR );
				return;
			}

			if ( dividend < divisor ) {
				q = new Nat ( 0u );
				r = dividend;
				return;
			}

			uint []		qq, u;
			int		k;
			DivRemInt ( dividend, divisor, out qq, out u, out k);
			q = Create ( qq );
			r = UnnomralizeRemainder ( k, u, divisor.m_iN );
		}

		/// <summary>
		/// Same dispatch as DivRem, but the remainder is discarded.
		/// </summary>
		public static Nat Div ( Nat dividend, Nat divisor )
		{
			if ( divisor == 0u ) {
				throw new DivideByZeroException ( "DivRem" );
			}

			if ( divisor.m_iN == 1 ) {
				uint	uiR;
				Nat	q;
				DivRem ( dividend, divisor.m_ds [ 0 ], out q, out uiR );
				return q;
			}

			if ( dividend < divisor ) {
				return new Nat ( 0u );
			}

			uint []		qq, u;
			int		k;
			DivRemInt ( dividend, divisor, out qq, out u, out k );
			return Create ( qq );
		}

		/// <summary>
		/// Long division in base 2^32 on normalized copies. Each quotient digit, from the top, is
		/// estimated from two digits of u and one of v and refined with v's second digit. q·v is
		/// then subtracted from the current window of u. A final borrow means the estimate was one
		/// too large, so v is added back. On return u holds the remainder shifted left by k.
		/// </summary>
		static void DivRemInt ( Nat dividend, Nat divisor, out uint [] qq, out uint []u, out int k )
		{
			Debug.Assert ( divisor.m_iN  > 1 );		// Use single-digit division
			Debug.Assert ( dividend.m_iN >= divisor.m_iN );

			int		n = divisor.m_iN;
			int		m = dividend.m_iN - n;
			qq = new uint [ m + 1 ];

			// normalize divisor (most significant bit = 1)
			uint []		v;
			k = NormalizeDivisor ( dividend, divisor, out u, out v );

			// Long division
			for ( int j = m ; j >= 0 ; j-- ) {
				// (B−1)·B + (B−1) = 2^64−1, so the two-digit window always fits in a ulong.
				ulong	UoverD1 = u [ j + n ] * B + u [ j + n - 1 ];
				ulong	qHat = UoverD1 / v [ n - 1 ];
				ulong	rHat = UoverD1 % v [ n - 1 ];
				// qHat reaches B only when u[j+n] is not below v[n−1]. It is then capped at B−1,
				// with rHat = UoverD1 − (B−1)·v[n−1] = u[j+n−1] + v[n−1]. Refinement stops once
				// rHat ≥ B, where B·rHat would overflow and the test can no longer hold.
				while ( rHat < B && ( qHat >= B || qHat * v [ n - 2 ] > B * rHat + u [ j + n - 2 ] ) ) {
					if ( qHat >= B ) {
						qHat = 0xffffffff;
						rHat = u [ j + n - 1 ];
					} else {
						qHat--;
					}
					rHat += v [ n - 1 ];
				}

				// Multiply and subtract: u - q * d
				ulong	t = 0ul;
				// The borrow is kept as a ulong in two's complement: k1 is the high half of the
				// wrapped difference, and k1 − B is the negative carry into the next digit, or
				// zero when k1 is zero.
				for ( int i = 0 ; i != n ; i++ ) {
					long	p = ( long ) ( u [ j + i ] - qHat * v [ i ] + t );
					u [ j + i ] = ( uint ) ( p & 0xffffffff );
					ulong	k1 = ( ulong ) p >> 32;
					t = ( k1 == 0ul ) ? 0ul : k1 - B;
				}
				ulong	p2 = u [ j + n ] + t;
				u [ j + n ] = ( uint ) ( p2 & 0xffffffff );
				ulong	k2 = p2 >> 32;
				t = ( k2 == 0ul ) ? 0ul : k2 - B;

				// correction
				if ( t != 0ul ) {
					qHat--;
					ulong	u1 = 0ul;
					for ( int k11 = 0 ; k11 != n ; k11++ ) {
						ulong y = ( ulong ) u [ j + k11 ] + v [ k11 ] + u1;
						u [ j + k11 ] = ( uint ) ( y & 0xffffffff );
						u1 = y >> 32;
					}
					u [ j + n ] = ( uint ) ( ( u [ j + n ] + u1 ) & 0xffffffff );
				}

				Debug.Assert ( 0ul <= qHat && qHat < B );
				qq [ j ] = ( uint ) qHat;
			}
		}

		static int NormalizeDivisor ( Nat dividend, Nat divisor, out uint [] u, out uint [] v )
		{
			int	m = dividend.NumDigits;
			int	n = divisor.NumDigits;

			// k counts the leading zero bits of the divisor's top digit. Shifting both numbers
			// left by k sets that bit and leaves the quotient unchanged; e.g. top digit 0x00010000
			// has FloorLog2 16, so k = 15. u and v get one spare digit for the bits shifted out.
			int	k = 31 - FloorLog2 ( divisor.m_ds [ n - 1 ] );
			u = dividend.GetDigits ( m + 1 );
			v = divisor.GetDigits ( n + 1 );
			APrec.Shl1 ( u, k, ref m);
			APrec.Shl1 ( v, k, ref n );

			return k;
		}

		static Nat UnnomralizeRemainder ( int k, uint [] u, int n )
		{
			// The remainder sits in the low n digits of u, multiplied by 2^k; shifting right by k
			// and trimming restores it.
			APrec.Shr1 ( u, k, ref n );
			return Create ( u, n);
		}

		/// <summary>
		/// Finds the highest set bit by halving: from the widest mask down, if the upper part of
		/// the remaining window is non-zero, its width is added to k and the value is shifted down.
		/// E.g. 0x80000000 takes every branch, giving 16+8+4+2+1 = 31; zero and one both give 0.
		/// </summary>
		static int FloorLog2 ( uint ui )
		{
			int	k = 0;
			for ( int i = 4 ; i >= 0 ; i-- ) {
				if ( ( ui & bi [ i ] ) != 0u ) {
					k |= S[i];	ui >>= S[i];
				}
			}
			return k;
		}

		/// <summary>
		/// 64-bit variant with one more step, of width 32.
		/// </summary>
		static int FloorLog2 ( ulong ul )
		{
			int	k = 0;
			for ( int i = 5 ; i >= 0 ; i-- ) {
				if ( ( ul & b [ i ] ) != 0ul ) {
					k |= S[i];	ul >>= S[i];
				}
			}
			return k;
		}

		/// <summary>
		/// Short division from the top digit. The running remainder sits in uiRest[J+1] and stays
		/// below uiDivisor, so each quotient digit fits in a uint. The wrapped high half of k,
		/// added to uiRest[J+1], cancels it to zero. E.g. 2^32 / 3: J=1 gives 0, then J=0 gives
		/// 0x55555555 with remainder 1.
		/// </summary>
		public static void DivRem ( Nat dividend, uint uiDivisor, out Nat q, out uint uiR )
		{
			if ( uiDivisor == 0u ) {
				throw new DivideByZeroException ( "DivRem" );
			}

			uint []	uiRest = new uint [ dividend.m_iN + 1 ];
			CopyN ( uiRest, dividend.m_ds, dividend.m_iN );
			uiRest [ dividend.m_iN ] = 0u;

			uint []	ds = new uint [ dividend.m_iN ];
			for ( int J = dividend.m_iN - 1 ; J >= 0 ; J-- ) {
				uint	t = ( uint ) ( ( B * uiRest [ J + 1 ] + uiRest [ J ] ) / uiDivisor );
				ds[J] = t;

				ulong	k = uiRest [ J ] - ( ulong ) t * uiDivisor;
				uiRest [ J ] = ( uint ) ( k & 0xffffffff );
				ulong	ulCarry = k >> 32;
				ulong	u2 = uiRest [ J + 1 ] + ulCarry;
				uiRest [ J + 1 ] = ( uint ) ( u2 & 0xffffffff );
			}

			q = Create ( ds );
			uiR = uiRest [ 0 ];
		}

		static void CopyN < T > ( T [] dst, T [] src, int iN )
		{
			Debug.Assert ( iN <= dst.Length && iN <= src.Length );
			for ( int i = 0 ; i != iN ; i++  ) {
				dst [ i ] = src [ i ];
			}
		}

		public static Nat operator / ( Nat dividend, uint uiDivisor )
		{
			Nat	q;
			uint	r;
			DivRem ( dividend, uiDivisor, out q, out r );
			return q;
		}

		public static Nat operator / ( Nat dividend, Nat divisor )
		{
			return Div ( dividend, divisor );
		}
		#endregion

		#region << & >> operators
		public static Nat operator << ( Nat n, int k )
		{
			// Allocates k >> 5 whole digits plus one for bits crossing a digit boundary; e.g. a
			// one-digit value shifted by 40 gets a three-digit buffer.
			int	N = n.NumDigits + ( k >> 5 ) + 1;
			uint []	ds = n.GetDigits ( N );
			int	iN = n.NumDigits;
			APrec.Shl ( ds, k, ref iN );
			return Create ( ds, iN );
		}

		public static Nat operator >> ( Nat n, int k )
		{
			// Shifts a copy, so the operand is unchanged.
			uint []		ds = n.GetDigits ( n.NumDigits );
			int		iN = ds.Length;

			APrec.Shr ( ds, k, ref iN );
			return Create ( ds, iN );
		}
		#endregion

		#region < & > operators
		public static bool operator < ( Nat lhs, Nat rhs )
		{
			return lhs.CompareTo ( rhs ) < 0;
		}

		public static bool operator < ( Nat n, uint ui )
		{
			// Relies on the trimmed form: a multi-digit Nat is at least 2^32, so it is never below
			// a uint.
			return n.m_iN == 1 && n.m_ds[0] < ui;
		}

		public static bool operator <= ( Nat n, uint ui )
		{
			return n < ui || n == ui;
		}

		public static bool operator >= ( Nat n, uint ui )
		{
			return n > ui || n == ui;
		}

		public static bool operator > ( Nat n, uint ui )
		{
			// Any multi-digit Nat exceeds every uint, by the same trimmed form.
			return n.m_iN > 1 || n.m_ds[0] > ui;
		}

		public static bool operator <( uint ui, Nat n )
		{
			return n > ui;
		}
		public static bool operator <=( uint ui, Nat n )
		{
			return n >= ui;
		}

		public static bool operator >=( uint ui, Nat n )
		{
			return n <= ui;
		}
		public static bool operator >( uint ui, Nat n )
		{
			return n < ui;
		}


		public static bool operator <= ( Nat lhs, Nat rhs )
		{
			return lhs.CompareTo ( rhs ) <= 0;
		}

		public static bool operator > ( Nat lhs, Nat rhs )
		{
			return lhs.CompareTo ( rhs ) > 0;
		}

		public static bool operator >= ( Nat lhs, Nat rhs )
		{
			return lhs.CompareTo ( rhs ) >= 0;
		}

		public static bool operator == ( Nat lhs, Nat rhs )
		{
			// Checking ReferenceEquals first also makes null == null true; a single null operand
			// compares unequal.
			if ( Nat.ReferenceEquals ( lhs, rhs ) ) {
				return true;
			}
			if ( ( object ) lhs == null || ( object ) rhs == null ) {
				return false;
			}

			return lhs.CompareTo ( rhs ) == 0;
		}

		public static bool operator != ( Nat lhs, Nat rhs )
		{
			return !( lhs == rhs );
		}

		public static bool operator == ( Nat n, uint ui )
		{
			return n.m_iN == 1 && n.m_ds [ 0 ] == ui;
		}

		public static bool operator == ( uint ui, Nat n )
		{
			return n == ui;
		}

		public static bool operator != ( Nat n, uint ui )
		{
			return !( n == ui );
		}

		public static bool operator != ( uint ui, Nat n )
		{
			return !( n == ui );
		}

		#endregion

		#region IEquatable<Nat> implementation
		/// <summary>
		/// Compares digit counts first, then digits from the most significant down. Only the sign
		/// of the result matters, since it may be a count difference. Correct ordering needs both
		/// values trimmed, as Create ensures.
		/// </summary>
		public int CompareTo ( Nat other )
		{
			int	iDiff = m_iN - other.m_iN;
			for ( int iI = m_iN - 1 ; iDiff == 0 && iI >= 0 ; iI-- ) {
				iDiff = m_ds [ iI ].CompareTo ( other.m_ds [ iI ] );
			}
			return iDiff;
		}

		public int CompareTo ( object obj )
		{
			// Throws ArgumentException for null or a non-Nat object.
			Nat nat = obj as Nat;
			if ( nat == null ) {
				throw new ArgumentException ();
			}

			return CompareTo ( nat );
		}

		public bool Equals ( Nat other )
		{
			return CompareTo ( other ) == 0;
		}
		#endregion

		internal static int LeadingZeros ( Nat n )
		{
			return APrec.LeadingZeros ( n.m_ds );
		}
	}
}
