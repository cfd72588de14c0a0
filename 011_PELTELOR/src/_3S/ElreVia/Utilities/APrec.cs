using System;
using System.Text;
using System.Diagnostics;

namespace _3S.ElreVia.Utilities
{
    public static class APrec
	{
        // Things are similar but not the same as normalized IEEE754 float/double (e.g., hidden bit, no special values)
        private const int MANTISSA_PREC_DBL = 1 + 52;
		private const int EXP_PREC_DBL = 11;
		private const int MANTISSA_PREC_FLT = 1 + 23;
        private const int EXP_PREC_FLT = 8;

		// GCD
		public static Int GCD(Int u, Int v)
		{
			return new Int(GCD(Int.Abs(u), Int.Abs(v)));
		}

		/// <summary>
		/// GCD (effective) for Integral Range Values (using the binary algorithm)
		/// </summary>
		/// <param name="u">first value</param>
		/// <param name="v">second value</param>
		/// <returns>effective greatest common divisor of u and v</returns>
		public static Int GCD2(Int u, Int v)
		{
			return new Int(GCD2(Int.Abs(u), Int.Abs(v)));
		}

		/// <summary>
		/// GCD (effective) for Natural Values (using Euclid's algorithm)
		/// </summary>
		/// <param name="u">first value</param>
		/// <param name="v">second value</param>
		/// <returns>Effective greatest common divisor of u and v</returns>
		public static Nat GCD(Nat u, Nat v)
		{
			if (u == null || v == null)
			{
				throw new ArgumentNullException();
			}

			Nat s;
			Nat t;
			Nat _u;
			Nat _v;

			s = u; t = v;

			for (_u = s, _v = t; _v != 0; _u = _v, _v = t)
			{
				Nat.DivRem(_u, _v, out s, out t);
			}

			return _u;
		}

		/// <summary>
		/// GCD (binary algorithm on the digit arrays)
		/// </summary>
		/// <param name="u">Value u</param>
		/// <param name="v">Value v</param>
		/// <returns>Greatest common Divisor of u and v</returns>
		public static Nat GCD2(Nat u, Nat v)
		{
			if (u == null || v == null)
			{
				throw new ArgumentNullException();
			}

			if (u == 1 || v == 1)
			{
				return new Nat(1);
			}

			if (u.NumDigits > v.NumDigits && v != 0)
			{
				Nat quotient, remainder;
				Nat.DivRem(u, v, out quotient, out remainder);
				u = v;
				v = remainder;
			}
			else if (v.NumDigits > u.NumDigits && u != 0)
			{
				Nat quotient, remainder;
				Nat.DivRem(v, u, out quotient, out remainder);
				v = u;
				u = remainder;
			}

			if (u == 0)
			{
				return v;
			}
			else if (v == 0)
			{
				return u;
			}

			int tmp;
			int i = Nat.LeadingZeros(u);
			int j = Nat.LeadingZeros(v);
			uint[] fst, snd;
			fst = u.GetDigits(u.NumDigits + (i >> 5) + 1);
			snd = v.GetDigits(v.NumDigits + (i >> 5) + 1);

			int num_u = u.NumDigits;
			int num_v = v.NumDigits;

			int indicator = Math.Min(i, j);

			Shr(fst, i, ref num_u);
			Shr(snd, j, ref num_v);

			while (!Eq(fst, num_u, snd, num_v))
			{
				if (Greater(fst, num_u, snd, num_v))
				{
					Subtract(fst, ref num_u, snd, num_v);
					tmp = LeadingZeros(fst);
					Shr(fst, tmp, ref num_u);
				}
				else
				{
					Subtract(snd, ref num_v, fst, num_u);
					tmp = LeadingZeros(snd);
					Shr(snd, tmp, ref num_v);
				}
			}

			Shl(fst, indicator, ref num_u);
			return Nat.Create(fst, num_u);
		}

		/// <summary>
		/// Subtract two UInt Arrays
		/// </summary>
		public static void Subtract(uint[] a, ref int iNa, uint[] b, int iNb)
		{
			Debug.Assert(iNa >= iNb);
			int carry = 0;
			for (int i = 0; i != iNb; i++)
			{
				ulong _d = (ulong)a[i] - b[i] + (ulong)carry;
				a[i] = (uint)(_d & 0xFFFFFFFF);
				carry = (int)(_d >> 32);
			}
			for (int i = iNb; carry != 0 && i != iNa; i++)
			{
				ulong _d = (ulong)a[i] + (ulong)carry;
				a[i] = (uint)(_d & 0xFFFFFFFF);
				carry = (int)(_d >> 32);
			}
			Debug.Assert(carry == 0);
			while (iNa != 1 && a[iNa - 1] == 0)
			{
				--iNa;
			}
		}

		/// <summary>
		/// Comparator 'Greater Than'
		/// </summary>
        /// <returns>
        /// true, if UInt array a is greater than array b.
        /// false, if less or equal than array b.
        /// </returns>
		private static bool Greater(uint[] a, int iNa, uint[] b, int iNb)
		{
			if (iNa == iNb)
			{
				for (int i = iNa - 1; i >= 0; i--)
				{
					if (a[i] > b[i])
					{
						return true;
					}
					else if (a[i] < b[i])
					{
						return false;
					}
				}
				return false;
			}
			else
			{
				return iNa > iNb;
			}
		}

		/// <summary>
		/// Equal-comparator
		/// </summary>
        /// <returns>
        /// true, if UInt arrays a and b are equal.
        /// false, if they are not equal.
        /// </returns>
		private static bool Eq(uint[] a, int iNa, uint[] b, int iNb)
		{
			if (iNa != iNb)
			{
				return false;
			}

			for (int i = 0; i != iNa; i++)
			{
				if (a[i] != b[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Right shift
		/// </summary>
		/// <returns>UInt array v, shifted by iK bits.</returns>
		public static void Shr(uint[] v, int iK, ref int iN)
		{
			Debug.Assert(0 < iN);
			Debug.Assert(iN <= v.Length);
			Debug.Assert(0 <= iK);

			int _f = (int)(iK & 31);
			int _b = (int)(iK >> 5);

			if (iK < 32)
			{
				Shr1(v, iK, ref iN);
				return;
			}

			if (_b >= iN)
			{
				v[0] = 0;
				iN = 1;
				return;
			}

			if (iK != 0)
			{
				if (_f == 0)
				{
					for (int i = iN - _b, j = 0; j < i; j++)
					{
						v[j] = v[j + _b] >> _f;
					}
				}
				else
				{
					uint _mask = ((uint)1 << _f) - 1;
					int j = 0;
					int i = j + _b + 1;
					for (; i < iN; i++)
					{
						uint _mv0 = ((v[i] & _mask) << (32 - _f));
						v[j] = (v[i - 1] >> _f) | _mv0;
						j++;
					}
					if (j != iN)
					{
						v[j] = v[i - 1] >> _f;
					}
				}

				iN = iN - _b;

				if (iN != 1 && v[iN - 1] == 0)
				{
					iN = iN - 1;
				}
			}
		}

        /// <summary>
        /// Right shift (by less than one digit)
        /// </summary>
        /// <param name="v">UInt array</param>
        /// <param name="iK">Displacement</param>
        /// <param name="iN">Array lenght</param>
        /// <returns>UInt array v, shifted by iK bits.</returns>
        public static void Shr1(uint[] v, int iK, ref int iN)
		{
			Debug.Assert(0 <= iK && iK < 32);

			uint _fmv = 0;
			uint _fmask = ((uint)1 << iK) - 1;

			for (int i = iN - 1; i >= 0; i--)
			{
				uint tmp = v[i];
				v[i] = (tmp >> iK) | _fmv;
				_fmv = (tmp & _fmask) << (32 - iK);
			}

			if (iN != 1 && v[iN - 1] == 0)
			{
				iN = iN - 1;
			}
		}

		/// <summary>
		/// Left shift
		/// </summary>
		/// <returns>UInt array v, shifted by iK bits.</returns>
		public static void Shl(uint[] v, int iK, ref int iN)
		{
			Debug.Assert(0 < iN);
			Debug.Assert(iN <= v.Length);
			Debug.Assert(0 <= iK);

			if (iK < 32)
			{
				Shl1(v, iK, ref iN);
				return;
			}

			if (iK != 0)
			{
				int _c = (int)iK & 31;
				int _d = (int)(iK >> 5);

				Debug.Assert(_d + iN + 1 <= v.Length);

				if (_c == 0)
				{
					v[_d + iN] = 0;
					for (int i = _d + iN - 1; i >= _d; i--)
					{
						v[i] = v[i - _d];
					}
				}
				else
				{
					int j = iN - 1;
					int i = j + _d;
					v[i + 1] = (v[j] >> (32 - _c));
					while (j > 0)
					{
						v[i] = (v[j] << _c) | (v[j - 1] >> (32 - _c));
						j--;
						i--;
					}
					v[i] = v[j] << _c;
				}

				for (int i = _d - 1; i >= 0; i--)
				{
					v[i] = 0;
				}

				iN = iN + _d;
				if (v[iN] != 0)
				{
					iN = iN + 1;
				}
			}
		}

		/// <summary>
		/// Left shift (by less than one digit)
		/// </summary>
		/// <param name="v">UInt array</param>
		/// <param name="iK">Displacement</param>
		/// <param name="iN">Array lenght</param>
		/// <returns>UInt array v, shifted by iK bits.</returns>
		public static void Shl1(uint[] v, int iK, ref int iN)
		{
			Debug.Assert(iN + 1 <= v.Length);
			Debug.Assert(0 <= iK && iK < 32);

			ulong _carry = 0;

			for (int i = 0; i != iN; i++)
			{
				ulong _rd = ((ulong)v[i] << iK) | _carry;
				v[i] = (uint)(_rd & 0xFFFFFFFF);
				_carry = _rd >> 32;
			}

			if (_carry != 0)
			{
				v[iN] = (uint)_carry;
				iN = iN + 1;
			}
		}

		/// <summary>
		/// Number of zero bits below the lowest bit one
		/// </summary>
		/// <param name="ds">UInt array</param>
		/// <returns>Number of zero bits below the lowest bit one in UInt array</returns>
		public static int LeadingZeros(uint[] ds)
		{
			int _r = 0;
			while (_r != ds.Length && ds[_r] == 0)
			{
				_r++;
			}
			if (_r == ds.Length)
			{
				return _r * 32;
			}
			else
			{
				return _r * 32 + LeadingZeros(ds[_r]);
			}
		}

		/// <summary>
		/// Power function
		/// </summary>
		/// <returns>q^n</returns>
		public static Rational Pow(Rational q, int iN)
		{
			return Rational.Pow(q, iN);
		}

		/// <summary>
		/// Power function
		/// </summary>
		/// <returns>q^k</returns>
		public static Rational Pow(Rational q, Int k)
		{
			return Rational.Pow(q, k);
		}

		/// <summary>
		/// Power function
		/// </summary>
		/// <returns>n^k</returns>
		public static Int Pow(Int n, int k)
		{
			if (k < 0)
			{
				throw new ArgumentException("power is negative");
			}
			Nat _val = Pow(Int.Abs(n), k);
			bool _positive = (Int.Sign(n) == 1) || ((k & 1) == 0);
			return new Int(_val) * (_positive ? 1 : -1);
		}

		/// <summary>
		/// Power function
		/// </summary>
		/// <returns>n^k</returns>
		public static Nat Pow(Nat n, int k)
		{
			if (k < 0)
			{
				throw new ArgumentException("power is negative");
			}

			if (n == 1)
			{
				return n;
			}

			Nat _num = n;
			int _exp = k;
			Nat _val = new Nat(1L);

			while (_exp != 0)
			{
				if ((_exp & 1) == 0)
				{
					_num *= _num;
					_exp = _exp >> 1;
				}
				else
				{
					_val *= _num;
					_exp = _exp - 1;
				}
			}

			return _val;
		}

		/// <summary>
		/// Power function
		/// </summary>
		/// <returns>n^k</returns>
		public static Int Pow(Int n, Int k)
		{
			if (k < 0)
			{
				throw new ArgumentException("power is negative");
			}

			if (n == 1)
			{
				return n;
			}

			Int _num = n;
			Int _exp = k;
			Int _val = new Int(1L);

			while (_exp != 0)
			{
				if (Int.IsEven(_exp))
				{
					_num *= _num;
					_exp = _exp >> 1;
				}
				else
				{
					_val *= _num;
					_exp -= 1;
				}
			}

			return _val;
		}

		/// <summary>
		/// Integer absolute
		/// </summary>
		/// <returns>|i|</returns>
		public static Int Abs(Int i)
		{
			if (Int.Sign(i) == 1)
			{
				return i;
			}
			else
			{
				return -i;
			}
		}

		/// <summary>
		/// Convert a Floating-Point number ("double")
		/// to a Rational q, which has the same numeric
		/// value.
		/// </summary>
		public static Rational FromDouble(double d)
		{
			if (double.IsInfinity(d) || double.IsNaN(d))
			{
				throw new ArgumentException("Not a number");
			}

			int iSign;
			long lMantissa;
			int iExp;

			ExtractDouble(d, out iSign, out lMantissa, out iExp);
			return FromMantissaExp(iSign, lMantissa, iExp);
		}

		/// <summary>
		/// Convert a Rational number to a Floating-Point
		/// number ("double"), which is the nearest
		/// to the Rational value.
		/// </summary>
		public static double ToDouble(Rational r)
		{
			int k_min = MinExpFP(MANTISSA_PREC_DBL, EXP_PREC_DBL) + MANTISSA_PREC_DBL;
			int k_max = MaxExpFP(MANTISSA_PREC_DBL, EXP_PREC_DBL) + MANTISSA_PREC_DBL;

			int k0 = (r == 0) ? k_min : Math.Max(k_min, FloorLogB(Abs(r), 2) + 1);
			if (k0 > k_max)
				throw new OverflowException(); // (without MinValue and MaxValue handling)
			Rational two_pow_k0 = Pow((Rational)2ul, k0);

			Rational rem = Abs(r) / two_pow_k0;
			Debug.Assert(rem < 1);

			long lMantissa = 0;
			for (int i = 52; i >= 0; i--)
			{
				Int q;
				APrec.IntRem(2 * rem, out q, out rem);
				Debug.Assert(0 <= q && q < 2);
				lMantissa <<= 1;
				lMantissa += (uint)(long)q;
			}

			if (2 * rem > 1 || (2 * rem == 1 && (lMantissa & 1) != 0))
			{
				++lMantissa;
			}
			if (lMantissa == 1L << MANTISSA_PREC_DBL)
			{
				// rounding carried into the next power of two
				lMantissa >>= 1;
				++k0;
			}

            return ToDouble(Sign(r), lMantissa, k0 - MANTISSA_PREC_DBL);
		}

        /// <summary>
        /// Absolute function of rational
        /// </summary>
        /// <returns>q if q is greater or equal than zero, else -q.</returns>
		public static Rational Abs(Rational q)
		{
			if (q.Numerator >= 0)
			{
				return q;
			}
			else
			{
				return -q;
			}
		}

        /// <summary>
        /// Returns -1, if q is less than zero.
        /// Returns 0, if q is equal zero.
        /// Returns 1, if q is greater than zero.
        /// </summary>
		public static int Sign(Rational q)
		{
			return Int.Sign(q.Numerator);
		}

		// convert the parts of an IEEE754 double
		// to a double value (reverse function to ExtractDouble)
		private static double ToDouble
            (int iSign, long lMantissa, int k)
		{
			// lMantissa must be in the normalized range; 
			// k must lie between MinExp/MaxExp...

			int MinExp = MinExpFP(MANTISSA_PREC_DBL, EXP_PREC_DBL);
			int MaxExp = MaxExpFP(MANTISSA_PREC_DBL, EXP_PREC_DBL);
			Debug.Assert(MinExp <= k && k <= MaxExp);

			Debug.Assert(!(lMantissa == 0 && k != MinExp));
			Debug.Assert(
				!(lMantissa != 0 && lMantissa < (1L << (MANTISSA_PREC_DBL - 1)) && k != MinExp));

			// intexp field : exponent + 1075 (bias)
			// for normalized numbers with hidden leading bit, 
			// Exp = intexp - 1075, value of exp in [-1074, 971]...
			// 0 and subnormal numbers: stored as normalized numbers with exp = -1074
			int intexp = (lMantissa >= (1L << (MANTISSA_PREC_DBL - 1))) ? k + 0x433 : 0;

			ulong sign = (iSign == -1) ? 0x8000000000000000 : 0;
			ulong ullv = sign // sign
				| (((ulong)(intexp & 0x7FF)) << 52) // exponent field 11 bits
			    // fraction field 52 bits, without leading bit 
				| ((ulong)(lMantissa & (long)((1L << (MANTISSA_PREC_DBL - 1)) - 1)));

			return (BitConverter.ToDouble(BitConverter.GetBytes(ullv), 0));
		}

		/// <summary>
		/// Convert a Floating-Point number ("float")
		/// to a Rational q, which has the same numeric
		/// value.
		/// </summary>
		public static Rational FromFloat(float f)
		{
			if (float.IsInfinity(f) || float.IsNaN(f))
			{
				throw new ArgumentException("Not a number");
			}

			int iSign;
			long lMantissa;
			int iExp;

			ExtractFloat(f, out iSign, out lMantissa, out iExp);
			return FromMantissaExp(iSign, lMantissa, iExp);
		}

		/// <summary>
		/// Construct a rational number q_1 from a sign iSign in {-1, +1}, 
		/// an integer lMantissa >= 0, and a signed integer iExp by 
		/// calculating iSign * lMantissa * 2^iExp
		/// (reverse function to ExtractFloat)
		/// </summary>
		public static Rational FromMantissaExp(int iSign, long lMantissa, int iExp)
		{
			return (iSign * lMantissa) * (Rational.Pow((Rational)2L, iExp));
		}

		/// <summary>
		/// Extract the parts of an IEEE754 double.
		/// (sign, mantissa and exponent)
		/// </summary>
		public static void ExtractDouble(double d, out int iSign, out long lMantissa, out int iExp)
		{
			Debug.Assert(!(double.IsInfinity(d) || double.IsNaN(d)));

			ulong ullParts = BitConverter.ToUInt64(BitConverter.GetBytes(d), 0);
			bool fSign = (ullParts & 0x8000000000000000) != 0;
			int intexp = (int)((ullParts >> 52) & 0x7ffUL);
			ulong mantissa = ullParts & 0xfffffffffffffUL;

			/* Convert to a real number. */
			if (intexp == 0)
				intexp = 1;
			else
				mantissa |= (1UL << 52);

			iExp = intexp - (1023 + 52);
			lMantissa = (long)mantissa;
			iSign = fSign ? -1 : 1;
		}

		/// <summary>
		/// Extract the parts of an IEEE754 single.
		/// (sign, mantissa and exponent)
		/// </summary>
		public static void ExtractFloat(float f, out int iSign, out long lMantissa, out int iExp)
		{
			Debug.Assert(!(float.IsInfinity(f) || float.IsNaN(f)));

			uint intparts = BitConverter.ToUInt32(BitConverter.GetBytes(f), 0);
			bool fSign = (intparts & 0x80000000) != 0;
			int intexp = (int)((intparts >> 23) & 0xff);
			uint mantissa = (intparts & 0x7fffff);

			/* Convert to a real number. */
			if (intexp == 0)
				intexp = 1;
			else
				mantissa |= (1U << 23);

			iExp = intexp - (127 + 23);
			lMantissa = mantissa;
			iSign = fSign ? -1 : 1;
		}

		public static Rational PrevDouble(long lMantissa, int iExp)
		{
			return PrevFP(lMantissa, iExp, MANTISSA_PREC_DBL, EXP_PREC_DBL);
		}

		public static Rational NextDouble(long lMantissa, int iExp)
		{
			return NextFP(lMantissa, iExp, MANTISSA_PREC_DBL, EXP_PREC_DBL);
		}

		public static Rational PrevFloat(long lMantissa, int iExp)
		{
			return PrevFP(lMantissa, iExp, MANTISSA_PREC_FLT, EXP_PREC_FLT);
		}

		public static Rational NextFloat(long lMantissa, int iExp)
		{
			return NextFP(lMantissa, iExp, MANTISSA_PREC_FLT, EXP_PREC_FLT);
		}

		// lMantissa and iExp: representation of an IEEE754 number
		// iMantissaBits and iExpBits: parameters of this format
		// (hidden bit is included in number of mantissa bits...)
		// 
		// this procedure returns the PREVIOUS IEEE754 FP number, 
		// as a Rational value.

		public static Rational PrevFP(long lMantissa, int iExp,
			int iMantissaBits, int iExpBits)
		{
			int MinExp = MinExpFP(iMantissaBits, iExpBits);
			int MaxExp = MaxExpFP(iMantissaBits, iExpBits);

			Debug.Assert(0 <= lMantissa && lMantissa < (1L << iMantissaBits));
			Debug.Assert(MinExp <= iExp && iExp <= MaxExp);

			long lMinMantissa = 1L << (iMantissaBits - 1);
			Rational Separation;

			if (iExp == MinExp ||					// minimum exponent reached
				lMantissa != lMinMantissa)			// or mantissa <> minimum mantissa ->
			{	                                                        // in these cases:
															// usual subtraction ...
				Separation = Pow((Rational)2L, iExp);
																
			}
			else // MinExp != iExp & lMantissa == lMinMantissa		// otherwise (standard mantissa):
			{										// special rule ...
				Separation = Pow((Rational)2L, iExp - 1);
			}

			return FromMantissaExp(1, lMantissa, iExp) - Separation;
		}

		public static Rational NextFP(long lMantissa, int iExp,
			int iMantissaBits, int iExpBits)
		{
			int MinExp = MinExpFP(iMantissaBits, iExpBits);
			int MaxExp = MaxExpFP(iMantissaBits, iExpBits);

			Debug.Assert(0 <= lMantissa && lMantissa < (1L << iMantissaBits));
			Debug.Assert(MinExp <= iExp && iExp <= MaxExp);

			Rational Separation = Pow((Rational)2L, iExp);
			return FromMantissaExp(1, lMantissa, iExp) + Separation;
		}

		private static int MaxExpFP(int iMantissaBits, int iExpBits)
		{
			return (1 << (iExpBits - 1)) - iMantissaBits;
		}

		private static int MinExpFP(int iMantissaBits, int iExpBits)
		{
			return 3 - ((1 << (iExpBits - 1)) + iMantissaBits);
		}

		public static Rational Floor(Rational r)
		{
			return new Rational(r.Numerator / r.Denumerator);
		}

		public static Int FloorInt(Rational r)
		{
			return r.Numerator / r.Denumerator;
		}

		public static void IntRem(Rational q, out Int i, out Rational r)
		{
			Int rem;
			Int.DivRem(q.Numerator, q.Denumerator, out i, out rem);
			r = new Rational(rem, q.Denumerator);
		}

		public static int FloorLogB(Rational q, Int B)
		{
			Rational r;
			return FloorLogB(q, B, out r);
		}

		// precondition:
		//   q > 0 && 2 <= B
		// effect:
		//   determine k = [log_B(q)]_- and B_k = B^k
		// return:
		//   k
		public static int FloorLogB(Rational q, Int B, out Rational B_k)
		{
			Debug.Assert(q.Numerator > 0 && B >= 2);
			int k;

			if (q.Numerator < q.Denumerator)
			{
				Rational oneperq = Rational.Inverse(q);
				Int B_l;
				k = FloorLogB_(oneperq, B, out B_l);
				if (oneperq != B_l)
				{
					k = -(k + 1);
					B_l *= B;
				}
				else
				{
					k = -k;
				}
				B_k = (Rational)Rational.Inverse(B_l);
			}
			else
			{
				Int B_l;
				k = FloorLogB_(q, B, out B_l);
				B_k = B_l;
			}
			return k;
		}

		// precondition:
		//   q >= 1 && 2 <= B
		// effect:
		//   determine k = [log_B(q)]_- and B_l = B^k
		// return:
		//   k
		public static int FloorLogB_(Rational q, Int B, out Int B_l)
		{
			Debug.Assert(q.Numerator >= q.Denumerator && B >= 2);

			Int n = FloorInt(q);
			int k = 0;
			B_l = 1;

			// invariant n0 = floor(q) = n * b^k
			while (n >= B)
			{
				Int b_e = B, b_2e = B * B;
				int tk = 1;
				while (b_2e <= n)
				{
					tk *= 2;
					b_e = b_2e;
					b_2e = b_e * b_e;
				}
				k += tk;
				n /= b_e;
				B_l *= b_e;
			}
			return k;
		}

		// precondition:
		//   q > 0 && 2 <= B
		// effect:
		//   determine k = [log_B(q)]_+ and B_l = B^k
		// return:
		//   k
		public static int CeilLogB(Rational r, Int B, out Rational B_k)
		{
			int k = FloorLogB(r, B, out B_k);
			if (B_k != r)
			{
				k++;
				B_k = B_k * B;
			}
			return k;
		}

        public static int LeadingZeros(uint ui)
		{
			ui = (ui ^ (ui - 1)) >> 1;
			int i = 0;
			while (ui != 0)
			{
				ui >>= 1;
				++i;
			}
			return i;
		}

		public static Rational Min(Rational r, Rational q)
		{
			if (r <= q)
			{
				return r;
			}
			else
			{
				return q;
			}
		}
		
		public static Rational Max(Rational r, Rational q)
		{
			if (r >= q)
			{
				return r;
			}
			else
			{
				return q;
			}
		}
	}
}
