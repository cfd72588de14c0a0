using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// operations for floating-point values.
	/// Type T must implement IFPTraits.
	/// </summary>
	public static class FloatFormat
	{
		public static string Free(double d)
		{
			return (Free(
				(IFPTraits<double>)FPTraitsDouble.Inst,
				(IFormatTraits)new FormatTraitsBuiltIn(-5, 15),
				d));
		}

		public static string Free(float f)
		{
			return (Free(
				(IFPTraits<float>)FPTraitsFloat.Inst,
				(IFormatTraits)new FormatTraitsBuiltIn(-5, 7),
				f));
		}

		public static string FixedAbs(double d, int iDistFromRadixPoint)
		{
			return (FixedAbs(
				(IFPTraits<double>)FPTraitsDouble.Inst,
				(IFormatTraits)new FormatTraitsBuiltIn(-5, 15),
				d, iDistFromRadixPoint));
		}

		public static string FixedAbs(float f, int iDistFromRadixPoint)
		{
			return (FixedAbs(
				(IFPTraits<float>)FPTraitsFloat.Inst,
				(IFormatTraits)new FormatTraitsBuiltIn(-5, 7),
				f, iDistFromRadixPoint));
		}

		/// <summary>
		/// Algorithm Free-Format
		/// </summary>
		/// <typeparam name="T">generic type T</typeparam>
		/// <param name="traits">traits: operations for T: "putative floating-point number" type</param>
		/// <param name="ftraits">ftraits: output format information</param>
		/// <param name="t">t: floating-point number (type T)</param>
		/// <returns>string representation of t.</returns>
		public static string Free<T>(IFPTraits<T> traits, IFormatTraits ftraits, T t)
		{
			if (traits.IsNaN(t))
			{
				return "NaN";
			}
			else if (traits.IsPositiveInfinity(t))
			{
				return "+Infinity";
			}
			else if (traits.IsNegativeInfinity(t))
			{
				return "-Infinity";
			}

			int iExp;
			bool bNegative;
			List<Int> digs = FreeFormatDigits<T>(
				traits, t,
				new Int(ftraits.OutputBase),
				out bNegative, out iExp);

			return (DigitsToString(bNegative, iExp, ftraits, Int32.MaxValue, digs));
		}

		// Algorithm Fixed-Format:
		// Returns the string representation of t, with digits generated
		// down to the position iDistFromRadixPoint (power of the output base).
		public static string FixedAbs<T>(IFPTraits<T> traits, IFormatTraits ftraits, T t,
			int iDistFromRadixPoint)
		{
			if (traits.IsNaN(t))
			{
				return "NaN";
			}
			else if (traits.IsPositiveInfinity(t))
			{
				return "+Infinity";
			}
			else if (traits.IsNegativeInfinity(t))
			{
				return "-Infinity";
			}

			int iExp;
			bool bNegative;
			List<Int> digs = FixedAbsDigits<T>(traits, t,
				iDistFromRadixPoint,
				new Int(ftraits.OutputBase),
				out bNegative, out iExp);

			return (DigitsToString(bNegative, iExp, ftraits,
				iDistFromRadixPoint, digs));
		}

		private static string DigitsToString
            (bool bNegative, int iExp,
			IFormatTraits ftraits, int iFillSpacesUntilPosition, List<Int> digs)
		{
			if (digs[0] == 0)
			{
				if (digs.Count != 1)
				{
					// Nonzero
					// We have digits of the form [0.0001234]
					// => transform to the form [0.1234e-3]
					iExp--;
				}
				else
				{
					// Zero
					iExp = 0;
				}
				digs.RemoveAt(0);
			}

			int iBase10Exp = ftraits.GetOutputExponent(iExp);
			StringBuilder sb = new StringBuilder();

			if (bNegative)
			{
				sb.Append("-");
			}

			int firstPart = Math.Min(digs.Count, iExp - iBase10Exp + 1);
			for (int i = 0; i < firstPart; i++)
			{
				sb.Append(digs[i]);
			}

			int iLastDigit = 0;

			if (iExp - iBase10Exp + 1 < digs.Count)
			{
                if (firstPart <= 0)
                {
                    sb.Append("0");
                }

                sb.Append(".");
				for (int i = iExp - iBase10Exp + 1; i < 0; i++)
				{
					sb.Append("0");
					iLastDigit++;
				}
				for (int i = Math.Max(0, iExp - iBase10Exp + 1); i < digs.Count; i++)
				{
					sb.Append(digs[i]);
					iLastDigit++;
				}
			}
            else
            {
                int iIteratorExp = (iExp - iBase10Exp - digs.Count + 1);
				if (digs.Count == 0)
				{
					iIteratorExp = 1;
				}

                for (int i = iIteratorExp - 1; i >= 0; i--)
                {
                    sb.Append("0");
                }
            }

			for (int i = iLastDigit; iBase10Exp - i > iFillSpacesUntilPosition; i++)
			{
				sb.Append(" ");
			}

			if (iBase10Exp != 0)
			{
				if (iBase10Exp < 0)
				{
					sb.Append(ftraits.NegativeExponentSymbol);
				}
				else
				{
					sb.Append(ftraits.PositiveExponentSymbol);
				}
				sb.Append(Math.Abs(iBase10Exp));
			}

			return sb.ToString();
		}

		// Effect:	Returns the digits of t in free-format (in the output base).
		//		    Free-format: Minimum number of digits that allows unambiguous 
        //          reconstruction from a round-to-nearest-even string on input.
		// Return:	Generated digits, starting with a leading 0 digit.
		//		    iExponent is set to the exponent of the output base
		//		    that belongs to the generated digits.
		// Precondition:
		//		    B >= 2, t is finite
		public static List<Int> FreeFormatDigits<T>(IFPTraits<T> traits, T t, Int B,
			out bool bNegative, out int iExponent)
		{
			if (traits.IsInfinity(t) || (traits.IsNaN(t)))
			{
				throw new ArgumentException("Invalid floating-point number");
			}
			else if (B <= 1)
			{
				throw new ArgumentException("The output base is less than two");
			}

			int iSign;
			Int m, e;

			traits.Extract(t, out iSign, out m, out e);

			Rational v = traits.FromMantissaExp(1, m, e);

			bool bEven = Int.IsEven(m);
			Rational m_min = traits.PrevValue(m, e);
			Rational m_max = traits.NextValue(m, e);
			Rational u = (m_min + v) / 2; // Lower boundary
			Rational r = (v + m_max) / 2; // Upper boundary

			// Dragon4:
			// Iterate through significant output digits of v
			// until the generated value reaches the rounding interval (u, r).
			// Each iteration is for 1 digit.

			Rational B_k;
			int iExp = APrec.CeilLogB(r, B, out B_k);

			// Calculate initial digit
			// One iteration of long division per digit
			Rational v1 = v / B_k;
			Debug.Assert(0 <= v1 && v1 <= 1);

			List<Int> q = new List<Int>();
			q.Add(0);

			Rational sumq = 0;
			Rational sumq2 = B_k;
			Rational r2 = B_k;

			bool low = false, high = false;

			while (true)
			{
				// Truncated value above the lower boundary?
				low = sumq > u || bEven && sumq == u;
				// Rounded-up value below the upper boundary?
				high = sumq2 < r || bEven && sumq2 == r;
				if (low | high)
				{
					break;
				}

				Int nextdigit;
				APrec.IntRem(v1 * B, out nextdigit, out v1);
				q.Add(nextdigit);
				r2 /= B;
				sumq += nextdigit * r2;
				sumq2 = sumq + r2;
			}

			// Maybe round
			bool round = false;
			if (high && !low)
			{
				round = true;
			}
			else if (low && high)
			{
				Rational diffl = v - sumq;
				round = (sumq2 - v <= diffl);
			}
			if (round)
			{
				q[q.Count - 1] = q[q.Count - 1] + 1;
                Debug.Assert(q[q.Count - 1] < B);
			}

            bNegative = (iSign == -1);
            iExponent = iExp;

            return q;
		}

		public static List<Int> FixedAbsDigits<T>(IFPTraits<T> traits, T t, int j, Int B,
			out bool bNegative, out int iExponent)
		{
			if (traits.IsInfinity(t) || (traits.IsNaN(t)))
			{
				throw new ArgumentException("Invalid floating-point number");
			}
			else if (B <= 1)
			{
				throw new ArgumentException("The output base is less than two");
			}

			int iSign;
			Int m, e;

			traits.Extract(t, out iSign, out m, out e);

			Rational v = traits.FromMantissaExp(1, m, e);

			Rational m_min = traits.PrevValue(m, e);
			Rational m_max = traits.NextValue(m, e);
            
            // Half distance of position j: B^j / 2
			Rational B_kde2 = (Rational.Pow(B, j) / 2);

			Rational u = APrec.Min(v - B_kde2, (m_min + v) / 2); // Lower boundary
			Rational r = APrec.Max(v + B_kde2, (v + m_max) / 2); // Upper boundary

			Rational B_l;
			int iExp = 1 + APrec.FloorLogB(r, B, out B_l);

			// Calculate initial digit
			// One iteration of long division per digit
			B_l *= B;

			Rational v1 = v / B_l;
			Debug.Assert(0 <= v1 && v1 <= 1);

			List<Int> q = new List<Int>();
			q.Add(0);

			Rational k = new Rational(0);
			Rational sumq = B_l;
			Rational sumq2 = B_l;

			bool low = false, high = false;

			while (true)
			{
				// Truncated value reached the lower boundary?
				low = k >= u;
				// Rounded-up value within the upper boundary?
				high = sumq <= r;
				if (low | high)
				{
					break;
				}

				Int nextdigit;
				APrec.IntRem(v1 * B, out nextdigit, out v1);
				q.Add(nextdigit);
				sumq2 /= B;
				k += nextdigit * sumq2;
				sumq = k + sumq2;
			}

			// Maybe round
			bool round = false;
			if (high && !low)
			{
				round = true;
			}
			else if (high && low)
			{
				Rational diffh = v - k;
				round = (sumq - v <= diffh);
                if (round) k = sumq;
			}
			if (round)
			{
				q[q.Count - 1] = q[q.Count - 1] + 1;
				Debug.Assert(q[q.Count - 1] < B);
			}

			int iLastDigit = q.Count - 1;
			Debug.Assert(j <= (iExp - iLastDigit));

            // Append zero digits down to position j as long as they are significant
			for (int i = iExp - iLastDigit - 1; i >= j && k + sumq2 > r; sumq2 /= B, --i)
			{
				q.Add(0);
			}

			bNegative = (iSign == -1);
			iExponent = iExp;
			return q;
		}
	}

	// "Traits" for IEEE754 C/C++ or (C#) floats.

	public class FPTraitsDouble : IFPTraits<double>
	{
		static FPTraitsDouble s_inst = null;
		public static FPTraitsDouble Inst
		{
			get
			{
				if (s_inst == null)
				{
					s_inst = new FPTraitsDouble();
				}
				return s_inst;
			}
		}

		public Int Base
		{
			get
			{
				return new Int(2);
			}
		}

		public void Extract(double d, out int iSign, out Int mantissa, out Int exp)
		{
			long lm;
			int ie;
			APrec.ExtractDouble(d, out iSign, out lm, out ie);
			mantissa = new Int(lm);
			exp = new Int(ie);
		}

		public Rational FromMantissaExp(int iSign, Int mantissa, Int exp)
		{
			return (Rational)APrec.FromMantissaExp(iSign, (long)mantissa, (int)(long)exp);
		}

		public Rational PrevValue(Int mantissa, Int exp)
		{
			return APrec.PrevDouble((long)mantissa, (int)(long)exp);
		}

		public Rational NextValue(Int mantissa, Int exp)
		{
			return APrec.NextDouble((long)mantissa, (int)(long)exp);
		}

		public bool IsInfinity(double t)
		{
			return Double.IsInfinity(t);
		}

		public bool IsPositiveInfinity(double t)
		{
			return Double.IsPositiveInfinity(t);
		}

		public bool IsNegativeInfinity(double t)
		{
			return Double.IsNegativeInfinity(t);
		}

		public bool IsNaN(double t)
		{
			return Double.IsNaN(t);
		}
	}

	public class FPTraitsFloat : IFPTraits<float>
	{
		static FPTraitsFloat s_inst = null;
		public static FPTraitsFloat Inst
		{
			get
			{
				if (s_inst == null)
				{
					s_inst = new FPTraitsFloat();
				}
				return s_inst;
			}
		}

		public Int Base
		{
			get
			{
				return new Int(2);
			}
		}

		public void Extract(float f, out int iSign, out Int mantissa, out Int exp)
		{
			long lm;
			int ie;
			APrec.ExtractFloat(f, out iSign, out lm, out ie);
			mantissa = new Int(lm);
			exp = new Int(ie);
		}

		public Rational FromMantissaExp(int iSign, Int mantissa, Int exp)
		{
			return (Rational)APrec.FromMantissaExp(iSign, (long)mantissa, (int)(long)exp);
		}

		public Rational PrevValue(Int mantissa, Int exp)
		{
			return APrec.PrevFloat((long)mantissa, (int)(long)exp);
		}

		public Rational NextValue(Int mantissa, Int exp)
		{
			return APrec.NextFloat((long)mantissa, (int)(long)exp);
		}

		public bool IsInfinity(float t)
		{
			return Single.IsInfinity(t);
		}

		public bool IsPositiveInfinity(float t)
		{
			return Single.IsPositiveInfinity(t);
		}

		public bool IsNegativeInfinity(float t)
		{
			return Single.IsNegativeInfinity(t);
		}

		public bool IsNaN(float t)
		{
			return Single.IsNaN(t);
		}
	}

	public class FormatTraitsBuiltIn : IFormatTraits
	{
		int m_iMinNegExp;
		int m_iMinPosExp;

		public FormatTraitsBuiltIn(int iMinNegExp, int iMinPosExp)
		{
			Debug.Assert(iMinNegExp <= 0 && iMinPosExp >= 0);
			m_iMinNegExp = iMinNegExp;
			m_iMinPosExp = iMinPosExp;
		}

		public int OutputBase
		{
			get { return 10; }
		}

		public int GetOutputExponent(int iExp)
		{
			if (iExp < m_iMinNegExp) return iExp;
			if (iExp > m_iMinPosExp) return iExp;
			return 0;
		}

		public String PositiveExponentSymbol
		{
			get { return "e"; }
		}

		public String NegativeExponentSymbol
		{
			get { return "e-"; }
		}
	}
}
