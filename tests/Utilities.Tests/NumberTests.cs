using System;
using _3S.ElreVia.Utilities;
using Xunit;

namespace Utilities.Tests
{
    public class NumberTests
    {
        [Fact]
        public void ExactIntegerAndRationalArithmetic()
        {
            Int a = Int.ParseLiteral("123456789012345678901234567890");
            Assert.Equal("15241578753238836750495351562536198787501905199875019052100", (a * a).ToString());
            Assert.Equal(new Int(9), APrec.GCD(new Int(-27), new Int(18)));
            Assert.Equal(new Rational(1, 2), new Rational(1, 3) + new Rational(1, 6));
            Assert.Equal("3602879701896397/36028797018963968", APrec.FromDouble(0.1).ToString());
            Assert.Equal(0.1, (double)APrec.FromDouble(0.1));
        }

        [Fact]
        public void ShortestRoundTripAndFixedFormatting()
        {
            Assert.Equal("0.1", FloatFormat.Free(0.1));
            foreach (double d in new[] { Math.PI, 1.0 / 3, double.Epsilon, double.MaxValue, -2.5e-7 })
            {
                Assert.Equal(d, double.Parse(FloatFormat.Free(d), System.Globalization.CultureInfo.InvariantCulture));
            }
            Assert.Equal("0.1", FloatFormat.Free(0.1f));
            Assert.Equal("1.50", FloatFormat.FixedAbs(1.5, -2));
        }

        [Fact]
        public void BitsAndVariableLengthIntegers()
        {
            Assert.Equal(0x78563412u, BitHelper.Swap(0x12345678u));
            Assert.Equal(-4, BitHelper.SignExtend(0xC, 4));
            Assert.Equal(0x5u, BitHelper.GetBits(0x50u, 4, 4));
            var stream = new System.IO.MemoryStream();
            Assert.Equal(2, Mbui.Write(300, new System.IO.BinaryWriter(stream)));
            Assert.Equal(new byte[] { 0xAC, 0x02 }, stream.ToArray());
            stream.Position = 0;
            Assert.Equal(300u, Mbui.Read(new System.IO.BinaryReader(stream)));
        }

        [Fact]
        public void NameBasedGuidsFollowRfc4122()
        {
            Assert.Equal(new Guid("886313e1-3b8a-5372-9b90-0c9aee199e5d"), GuidHelper.NameSpace_DNS.CreateNameBasedGuid("python.org"));
            Assert.Equal(new Guid("6fa459ea-ee8a-3ca4-894e-db77e160355e"), GuidHelper.NameSpace_DNS.CreateNameBasedGuid("python.org", GuidHelper.UUIDVersion.UUIDVersion3));
        }
    }
}
