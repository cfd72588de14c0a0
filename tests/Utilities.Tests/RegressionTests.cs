using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using _3S.ElreVia.Utilities;
using Xunit;

namespace Utilities.Tests
{
    /// <summary>One test per fixed fault; each failed before its fix.</summary>
    public class RegressionTests
    {
        [Fact]
        public void EqualsWithAnotherTypeIsFalse()
        {
            Assert.False(new Rational(1).Equals("1"));
            Assert.False(new Int(1).Equals("1"));
        }

        [Fact]
        public void ToDoubleRoundingUpToAPowerOfTwo()
        {
            Assert.Equal(1.0, (double)new Rational((1L << 60) - 1, 1L << 60));
        }

        [Fact]
        public void ShiftingANegativeIntegerKeepsItsSign()
        {
            Assert.Equal(new Int(-8), new Int(-2) << 2);
            Assert.Equal(new Int(-2), new Int(-8) >> 2);
        }

        [Fact]
        public void KthElemKeepsTheElementsOfTheList()
        {
            var xs = new List<string> { "2a", "1a", "2b", "3a", "2c", "1b", "2d" };
            var before = xs.OrderBy(x => x).ToList();
            Assert.Equal('2', Fun.KthElem(xs, (a, b) => a[0].CompareTo(b[0]), 3)[0]);
            Assert.Equal(before, xs.OrderBy(x => x).ToList());
        }

        [Fact]
        public void EveryValueFitsIn32UnsignedBits()
        {
            Assert.True(BitHelper.FitsInUnsigned(5u, 32));
            Assert.False(BitHelper.FitsInUnsigned(256u, 8));
        }

        [Fact]
        public void InsertIntoAnEmptyRingBuffer()
        {
            var ring = new RingBuffer<int>(new int[3]);
            ring.Insert(0, 7);
            Assert.Equal(new[] { 7 }, ring);
        }

        [Fact]
        public void OpenForAppend()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "ab");
            using (var stream = AuthFile.Open(path, FileMode.Append))
            {
                stream.WriteByte((byte)'c');
            }
            Assert.Equal("abc", File.ReadAllText(path));
        }

        [Fact]
        public void AppendAllLinesKeepsItsEncoding()
        {
            string path = Path.GetTempFileName();
            AuthFile.AppendAllLines(path, new[] { "a" }, Encoding.Unicode);
            Assert.Equal("a" + Environment.NewLine, File.ReadAllText(path, Encoding.Unicode));
        }
    }
}
