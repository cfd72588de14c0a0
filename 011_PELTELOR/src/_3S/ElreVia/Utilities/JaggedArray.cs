/*
 * Copy, clear, shift, search and sort over chunked arrays (T[][]): element i sits in chunk
 * i >> shift at offset i & mask. Each operation works chunk run by chunk run, so no flat array of
 * the whole size is ever allocated.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    internal static class JaggedArray
    {
        public static void Copy<T>(T[][] src, int srcIndex, T[] dst, int dstIndex, int count, int shift, int mask)
        {
            Copy(src, srcIndex, (Array)dst, dstIndex, count, shift, mask);
        }

        public static void Copy<T>(T[][] src, int srcIndex, Array dst, int dstIndex, int count, int shift, int mask)
        {
            while (count > 0)
            {
                int offset = srcIndex & mask;
                int n = Math.Min(count, mask + 1 - offset);
                Array.Copy(src[srcIndex >> shift], offset, dst, dstIndex, n);
                srcIndex += n;
                dstIndex += n;
                count -= n;
            }
        }

        /// <summary>Copies between chunked arrays of the same chunk size; overlapping ranges need <see cref="Shift"/>.</summary>
        public static void Copy<T>(T[][] src, int srcIndex, T[][] dst, int dstIndex, int count, int shift, int mask)
        {
            while (count > 0)
            {
                int s = srcIndex & mask;
                int d = dstIndex & mask;
                int n = Math.Min(count, mask + 1 - Math.Max(s, d));
                Array.Copy(src[srcIndex >> shift], s, dst[dstIndex >> shift], d, n);
                srcIndex += n;
                dstIndex += n;
                count -= n;
            }
        }

        public static void Clear<T>(T[][] a, int index, int count, int shift, int mask)
        {
            while (count > 0)
            {
                int offset = index & mask;
                int n = Math.Min(count, mask + 1 - offset);
                Array.Clear(a[index >> shift], offset, n);
                index += n;
                count -= n;
            }
        }

        /// <summary>Moves count elements within a from srcIndex to dstIndex; the ranges may overlap.</summary>
        public static void Shift<T>(T[][] a, int srcIndex, int dstIndex, int count, int shift, int mask)
        {
            if (dstIndex <= srcIndex)
            {
                Copy(a, srcIndex, a, dstIndex, count, shift, mask);
                return;
            }
            // Backwards, from the end of both ranges, so no element is overwritten before it moved.
            int srcEnd = srcIndex + count;
            int dstEnd = dstIndex + count;
            while (count > 0)
            {
                int n = Math.Min(count, Math.Min(((srcEnd - 1) & mask) + 1, ((dstEnd - 1) & mask) + 1));
                srcEnd -= n;
                dstEnd -= n;
                Array.Copy(a[srcEnd >> shift], srcEnd & mask, a[dstEnd >> shift], dstEnd & mask, n);
                count -= n;
            }
        }

        /// <summary>Like <see cref="Array.BinarySearch(Array, int, int, object)"/>: the index, or the complement of the insertion point.</summary>
        public static int BinarySearch<T>(T[][] a, int index, int count, T item, IComparer<T> comparer, int shift, int mask)
        {
            if (comparer == null)
            {
                comparer = Comparer<T>.Default;
            }
            int lo = index;
            int hi = index + count - 1;
            while (lo <= hi)
            {
                int i = lo + ((hi - lo) >> 1);
                int c = comparer.Compare(a[i >> shift][i & mask], item);
                if (c == 0)
                {
                    return i;
                }
                if (c < 0)
                {
                    lo = i + 1;
                }
                else
                {
                    hi = i - 1;
                }
            }
            return ~lo;
        }

        /// <summary>Sorts in place (heap sort, not stable, like Array.Sort).</summary>
        public static void Sort<T>(T[][] a, int index, int count, IComparer<T> comparer, int shift, int mask)
        {
            if (comparer == null)
            {
                comparer = Comparer<T>.Default;
            }
            for (int i = count / 2 - 1; i >= 0; i--)
            {
                SiftDown(a, index, i, count, comparer, shift, mask);
            }
            for (int n = count - 1; n > 0; n--)
            {
                Swap(a, index, index + n, shift, mask);
                SiftDown(a, index, 0, n, comparer, shift, mask);
            }
        }

        private static void SiftDown<T>(T[][] a, int index, int i, int n, IComparer<T> comparer, int shift, int mask)
        {
            while (2 * i + 1 < n)
            {
                int child = 2 * i + 1;
                if (child + 1 < n && comparer.Compare(Get(a, index + child, shift, mask), Get(a, index + child + 1, shift, mask)) < 0)
                {
                    child++;
                }
                if (comparer.Compare(Get(a, index + i, shift, mask), Get(a, index + child, shift, mask)) >= 0)
                {
                    return;
                }
                Swap(a, index + i, index + child, shift, mask);
                i = child;
            }
        }

        private static T Get<T>(T[][] a, int i, int shift, int mask)
        {
            return a[i >> shift][i & mask];
        }

        private static void Swap<T>(T[][] a, int i, int j, int shift, int mask)
        {
            T t = a[i >> shift][i & mask];
            a[i >> shift][i & mask] = a[j >> shift][j & mask];
            a[j >> shift][j & mask] = t;
        }
    }
}
