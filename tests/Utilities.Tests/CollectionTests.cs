using System.Collections.Generic;
using System.IO;
using System.Linq;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Utilities.RangeMatch;
using Xunit;

namespace Utilities.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void ChunkedListInsertsSortsAndSearches()
        {
            var list = new LList<int>();
            for (int i = 0; i < 40000; i++)
            {
                list.Add(i * 7919 % 40000);
            }
            list.Sort((a, b) => b.CompareTo(a));
            Assert.Equal(39999, list[0]);
            list.Sort();
            Assert.Equal(System.Linq.Enumerable.Range(0, 40000), list.ToArray());
            list.Insert(1, -5);
            Assert.Equal(new[] { 0, -5, 1 }, list.Take(3));
            list.RemoveAt(1);
            Assert.Equal(20000, list.BinarySearch(20000));
            Assert.Equal(~40000, list.BinarySearch(40000));
        }

        [Fact]
        public void ChunkedDictionaryAndSet()
        {
            var dict = new LDictionary<int, string>();
            for (int i = 0; i < 5000; i++)
            {
                dict.Add(i, i.ToString());
            }
            for (int i = 0; i < 5000; i += 2)
            {
                dict.Remove(i);
            }
            Assert.Equal(2500, dict.Count);
            Assert.Equal("4999", dict[4999]);
            Assert.False(dict.ContainsKey(4998));
            Assert.Equal(3, new[] { "a", "A", "b", "c" }.ToLHashSet(System.StringComparer.OrdinalIgnoreCase).Count);
        }

        [Fact]
        public void ChunkedMemoryStreamReadsBackWhatWasWritten()
        {
            byte[] data = System.Linq.Enumerable.Range(0, 200000).Select(i => (byte)(i * 31)).ToArray();
            var stream = new ChunkedMemoryStream();
            stream.Write(data, 0, data.Length);
            stream.Position = 70000;
            var part = new byte[1000];
            Assert.Equal(1000, stream.Read(part, 0, 1000));
            Assert.Equal(data.Skip(70000).Take(1000), part);
            stream.SetLength(300000);
            Assert.Equal(data.Concat(new byte[100000]), stream.ToArray());
        }

        [Fact]
        public void WeightedLruCacheEvictsTheLeastRecentlyUsed()
        {
            var cache = new LRUCache<string, int>(10, (k, v) => v);
            cache["a"] = 4;
            cache["b"] = 5;
            Assert.Equal(4, cache["a"]);
            cache["c"] = 3;
            Assert.Equal(new[] { "c", "a" }, cache.Keys);
            Assert.Throws<System.InvalidOperationException>(() => cache["d"] = -1);
        }

        [Fact]
        public void WeakEventsCallEachHandlerUntilRemoved()
        {
            var calls = new List<string>();
            var listener = new Listener(calls);
            WeakMulticastDelegate evt = null;
            WeakMulticastDelegate.Combine(ref evt, new System.Action<string>(listener.First));
            WeakMulticastDelegate.Combine(ref evt, new System.Action<string>(listener.Second));
            evt.Invoke("x");
            WeakMulticastDelegate.Remove(ref evt, new System.Action<string>(listener.First));
            evt.Invoke("y");
            Assert.Equal(new[] { "1x", "2x", "2y" }, calls);
        }

        private class Listener
        {
            private readonly List<string> _calls;
            public Listener(List<string> calls) { _calls = calls; }
            public void First(string s) { _calls.Add("1" + s); }
            public void Second(string s) { _calls.Add("2" + s); }
        }

        [Fact]
        public void RangesContainAndOverlap()
        {
            var multi = new MultiIntervalRange<int>(new IntervalRange<int>(1, 2), new IntervalRange<int>(4, 6));
            Assert.True(multi.Contains(5));
            Assert.False(multi.Overlaps(new SingleValueRange<int>(3)));
            Assert.True(new IntervalRange<int>(1, 5).Overlaps(new IntervalRange<int>(4, 9)));
            Assert.False(new IntervalRange<int>(1, 3).Overlaps(new EmptyRange<int>()));
            Assert.Equal("{[1,2],[4,6]}", multi.ToString());
        }
    }
}
