/*
 * A string builder for long texts. The StringBuilder of .NET 4 keeps its text in linked chunks of
 * at most 8000 characters, so it never puts the text being built on the large object heap;
 * LStringBuilder hands its calls to one.
 */
using System.Text;

namespace _3S.ElreVia.Utilities
{
    public class LStringBuilder
    {
        private readonly StringBuilder _stb = new StringBuilder();

        public int Length
        {
            get { return _stb.Length; }
        }

        public char this[int index]
        {
            get { return _stb[index]; }
            set { _stb[index] = value; }
        }

        public LStringBuilder Append(string st)
        {
            _stb.Append(st);
            return this;
        }

        public LStringBuilder Append(char c)
        {
            _stb.Append(c);
            return this;
        }

        public LStringBuilder AppendLine(string st)
        {
            _stb.AppendLine(st);
            return this;
        }

        public LStringBuilder Remove(int startIndex, int length)
        {
            _stb.Remove(startIndex, length);
            return this;
        }

        public override string ToString()
        {
            return _stb.ToString();
        }
    }
}
