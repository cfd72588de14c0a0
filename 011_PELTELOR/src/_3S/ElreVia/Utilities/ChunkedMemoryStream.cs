/*
 * Keeps an in-memory, seekable byte stream whose bytes live either in one flat array or, once
 * capacity needs more than one 64K chunk, in a jagged array of chunks. Every read and write path
 * branches on which of _buffer1 and _buffer2 is set, and byte i of the chunked form sits at
 * _buffer2[i >> CHUNK_SHIFT][i & CHUNK_MASK]. A write past the current length grows storage
 * through EnsureCapacity, which calls the Capacity setter, which calls SetCapacity to allocate the
 * new storage. Position, Length and Capacity are reported relative to _origin, which is nonzero
 * only for a stream built over a slice of a caller's array.
 */
namespace _3S.ElreVia.Utilities
{
    using System;
    using System.IO;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// This is a stream that behaves the same as when you use a regular MemoryStream, but there are some important differences:
    /// As a stream grows it will allocate more chunks and copy data from to the new stream. This preserves memory and
    /// greatly optimizes the operation in most cases.
    /// 
    /// ToArray() copies all of the chunks into a single array of bytes, and WriteTo(stream) writes the chunks one after another
    /// into another stream.
    /// </summary>
    public class ChunkedMemoryStream : Stream
    {
        /// <summary>
        /// A position splits into a chunk index (position &gt;&gt; 16) and an offset within the
        /// chunk (position &amp; CHUNK_MASK); for example, position 70,000 is chunk 1, offset
        /// 4,464.
        /// </summary>
        static readonly int CHUNK_SHIFT = 16;  // 64k chunks
        /// <summary>
        /// Low 16 bits set, so the value is 65,535; it selects the offset within a chunk.
        /// </summary>
        static readonly int CHUNK_MASK = (1 << ChunkedMemoryStream.CHUNK_SHIFT) - 1;

        /// <summary>
        /// Flat storage, used when capacity fits one chunk or when the stream wraps a caller's
        /// array. At most one of _buffer1 and _buffer2 is non-null, because SetCapacity always
        /// nulls the one it does not use.
        /// </summary>
        private byte[] _buffer1;
        /// <summary>
        /// Chunked storage: every chunk but the last holds a full 65,536 bytes, and the last holds
        /// the rest of the capacity.
        /// </summary>
        private byte[][] _buffer2;
        /// <summary>
        /// Absolute size of the storage, counted from index 0 of the array rather than from
        /// _origin.
        /// </summary>
        private int _capacity;
        /// <summary>
        /// Absolute index of the first byte the stream exposes. Only the slice constructor sets it
        /// nonzero, and that stream cannot grow, so chunked storage always has origin 0.
        /// </summary>
        private int _origin;
        /// <summary>
        /// _position and _length are absolute indexes into the storage. _position may lie beyond
        /// _length after a seek, and the gap is zeroed on the next write.
        /// </summary>
        private int _position;
        private int _length;
        /// <summary>
        /// Cleared by Dispose; after that, most members throw ObjectDisposedException.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Only streams created by the capacity constructors may reallocate. For the others,
        /// Capacity can only be set to its current value.
        /// </summary>
        private bool _expandable;
        private bool _writable;

        public ChunkedMemoryStream()
            : this(0)
        {
        }

        public ChunkedMemoryStream(int capacity)
        {
            // A zero capacity gets an empty flat array instead of going through SetCapacity, which
            // would leave both buffers null.
            if (capacity == 0)
            {
                _buffer1 = new byte[0];
                _capacity = 0;
            }
            else
            {
                // A nonzero capacity allocates at once; more than 65,536 bytes starts the stream
                // in chunked form.
                SetCapacity(capacity);
            }
            _expandable = true;
            _writable = true;
            _origin = 0;
            _isOpen = true;
        }

        [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
        public ChunkedMemoryStream(byte[] buffer)
            : this(buffer, true)
        {
        }

        public ChunkedMemoryStream(byte[] buffer, bool writable)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // The caller's array is used directly, not copied, so writes show up in it.
            // _expandable keeps its default false, so the stream can never outgrow the array.
            _buffer1 = buffer;
            _capacity = buffer.Length;
            _length = buffer.Length;
            _writable = writable;
            _origin = 0;
            _isOpen = true;
        }

        public ChunkedMemoryStream(byte[] buffer, int index, int count)
            : this(buffer, index, count, true)
        {
        }

        public ChunkedMemoryStream(byte[] buffer, int index, int count, bool writable)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            // Written as a subtraction so that index + count cannot overflow.
            if ((buffer.Length - index) < count)
            {
                throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
            }

            // Position and Length start at the slice: index 10 and count 20 give _origin 10,
            // _position 10 and _length 30, so Position reads 0 and Length reads 20.
            _buffer1 = buffer;
            _position = index;
            _origin = index;
            _length = index + count;
            _capacity = index + count;

            _writable = writable;
            _expandable = false;
            _isOpen = true;
        }


        public override bool CanRead
        {
            get
            {
                return _isOpen;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return _isOpen;
            }
        }

        /// <summary>
        /// Reflects only the writable flag, which Dispose clears, so it is false after disposal.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return _writable;
            }
        }

        /// <summary>
        /// Nothing to do, because all data already sits in memory.
        /// </summary>
        public override void Flush()
        {
        }

        public override Int64 Length
        {
            [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
            get
            {
                if (!_isOpen)
                {
                    throw new ObjectDisposedException(null);
                }
                return _length - _origin;
            }
        }

        public override Int64 Position
        {
            [TargetedPatchingOptOut("Performance critical to inline across NGen image boundaries")]
            get
            {
                if (!_isOpen)
                {
                    throw new ObjectDisposedException(null);
                }
                return _position - _origin;
            }

            set
            {
                // Negative values are checked before the disposed check, so a closed stream given
                // -1 throws ArgumentOutOfRangeException.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
                }
                if (!_isOpen)
                {
                    throw new ObjectDisposedException(null);
                }

                // Rest of Stream class Handles Set Position > length by throwing 
                // an exception.  Keep in mind that we're using ints so converting
                // twice is going to cause problems.
                if (value > Int32.MaxValue)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // A position past Length is accepted; the gap is filled with zeros when a later
                // write extends the stream.
                _position = _origin + (int)value;
            }
        }

        public override Int32 Read([In, Out] byte[] buffer, Int32 offset, Int32 count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if (buffer.Length - offset < count)
            {
                throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
            }
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }
            // Bytes available from the current position, capped at count. A result of zero or
            // less, including a position past the end, returns 0 without moving.
            Int32 n = _length - _position;
            if (n > count)
            {
                n = count;
            }
            if (n <= 0)
            {
                return 0;
            }
            if (_buffer1 != null)
            {
                // Copies of up to 8 bytes use a plain loop that runs from the last byte back;
                // larger copies use Buffer.BlockCopy.
                if (n <= 8)
                {
                    Int32 byteCount = n;
                    while (--byteCount >= 0)
                    {
                        buffer[offset + byteCount] = _buffer1[_position + byteCount];
                    }
                }
                else
                {
                    Buffer.BlockCopy(_buffer1, _position, buffer, offset, n);
                }
            }
            else if (_buffer2 != null)
            {
                // Chunked storage is copied by JaggedArray.Copy, which is given the chunk shift
                // and mask to locate the source position.
                JaggedArray.Copy(_buffer2, _position, buffer, offset, n, CHUNK_SHIFT, CHUNK_MASK);
            }
            _position += n;
            return n;
        }

        public override Int32 ReadByte()
        {
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }
            // At or past the end, the method returns -1, the Stream convention for end of data.
            if (_position >= _length)
            {
                return -1;
            }
            if (_buffer1 != null)
            {
                return _buffer1[_position++];
            }
            if (_buffer2 != null)
            {
                // Picks the chunk, then the offset within it; position 65,537 reads chunk 1,
                // offset 1.
                Byte value = _buffer2[_position >> CHUNK_SHIFT][_position & CHUNK_MASK];
                _position++;
                return value;
            }
            return -1; // no buffer
        }

        public override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }

            // Rest of Stream class Handles Set Position > length by throwing 
            // an exception.  Keep in mind that we're using ints so converting
            // twice is going to cause problems.
            if (offset > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Begin: the absolute target is origin + offset. A negative offset, or one
                    // whose int sum wraps below origin, throws IOException.
                    Int32 temp = _origin + (Int32)offset;
                    if ((offset < 0) || (temp < _origin))
                    {
                        throw new IOException();
                    }
                    _position = temp;
                    break;
                case SeekOrigin.Current:
                    // Current: the unchecked int sum may wrap, so the long sum _position + offset
                    // is tested as well. For example, _position 10 with offset -20 gives -10 and
                    // throws.
                    Int32 tempPosition = unchecked(_position + (Int32)offset);
                    if (_position + offset < _origin || tempPosition < _origin)
                    {
                        throw new IOException();
                    }
                    _position = tempPosition;
                    break;
                case SeekOrigin.End:
                    // End: the same test, measured from _length. An offset past the end is
                    // accepted and leaves the position beyond Length.
                    Int32 tempLength = unchecked(_length + (Int32)offset);
                    if (_length + offset < _origin || tempLength < _origin)
                    {
                        throw new IOException();
                    }
                    _position = tempLength;
                    break;
                default:
                    throw new ArgumentException("origin");
            }
            // Returns the new position relative to _origin, the same value Position reports.
            return _position - _origin;
        }

        public override void SetLength(Int64 value)
        {
            if (value < 0 || value > Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            // A disposed stream also has CanWrite false, so it throws NotSupportedException here
            // rather than ObjectDisposedException.
            if (!CanWrite)
            {
                throw new NotSupportedException();
            }

            // Origin wasn't publicly exposed above.
            if (value > (Int32.MaxValue - _origin))
            {
                throw new ArgumentOutOfRangeException("value");
            }

            // Example with _origin 0, _length 100 and capacity 256: SetLength(300) makes
            // EnsureCapacity grow the storage to 512 and return true, so nothing is cleared.
            // SetLength(200) returns false from EnsureCapacity, so bytes 100 to 199 are cleared.
            Int32 newLength = _origin + (Int32)value;
            Boolean allocatedNewArray = EnsureCapacity(newLength);
            if (!allocatedNewArray && newLength > _length)
            {
                // Clear the end of the buffer in all cases except if buffer grew and we allocated a whole new array.
                if (_buffer1 != null)
                {
                    Array.Clear(_buffer1, _length, newLength - _length);
                }
                else if (_buffer2 != null)
                {
                    JaggedArray.Clear(_buffer2, _length, newLength - _length, CHUNK_SHIFT, CHUNK_MASK);
                }
            }
            _length = newLength;
            // Shrinking the stream clamps the position to the new end.
            if (_position > newLength)
            {
                _position = newLength;
            }
        }

        public override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", ExceptionMessages.ArgumentOutOfRange_NeedNonNegNum);
            }
            if ((buffer.Length - offset) < count)
            {
                throw new ArgumentException(ExceptionMessages.Argument_InvalidOffLen);
            }
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }
            if (!CanWrite)
            {
                throw new NotSupportedException();
            }

            // End of the write, computed unchecked so that an int overflow shows up as a negative
            // value and throws IOException.
            Int32 i = unchecked(_position + count);
            if (i < 0)
            {
                throw new IOException();
            }
            if (i > _length)
            {
                // When the position lay beyond the old length, the bytes from the old length
                // onward may hold stale data and are zeroed. The exception is when EnsureCapacity
                // has just allocated new arrays, which the runtime zero-fills.
                Boolean mustZero = _position > _length;
                // EnsureCapacity is consulted only when the end passes capacity. For a fixed
                // stream it throws NotSupportedException through the Capacity setter.
                if (i > _capacity && EnsureCapacity(i))
                {
                    mustZero = false;
                }
                if (mustZero)
                {
                    if (_buffer1 != null)
                    {
                        Array.Clear(_buffer1, _length, i - _length);
                    }
                    else if (_buffer2 != null)
                    {
                        JaggedArray.Clear(_buffer2, _length, i - _length, CHUNK_SHIFT, CHUNK_MASK);
                    }
                }
                _length = i;
            }
            if (_buffer1 != null)
            {
                // Small copies use the byte loop, except when the source is this stream's own
                // array; then Buffer.BlockCopy is used, which copies overlapping ranges correctly.
                if (count <= 8 && buffer != _buffer1)
                {
                    Int32 byteCount = count;
                    while (--byteCount >= 0)
                    {
                        _buffer1[_position + byteCount] = buffer[offset + byteCount];
                    }
                }
                else
                {
                    Buffer.BlockCopy(buffer, offset, _buffer1, _position, count);
                }
            }
            else if (_buffer2 != null)
            {
                // Chunked writes go byte by byte, so a write that crosses a chunk boundary lands
                // in both chunks.
                for (Int32 j = 0; j < count; j++)
                {
                    _buffer2[(_position + j) >> CHUNK_SHIFT][(_position + j) & CHUNK_MASK] = buffer[offset + j];
                }
            }
            _position = i;
        }

        public override void WriteByte(Byte value)
        {
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }
            if (!CanWrite)
            {
                throw new NotSupportedException();
            }

            if (_position >= _length)
            {
                // Writing at or past the end extends the length to position + 1, with the same
                // zero-fill rule as Write.
                Int32 spaceNeeded = _position + 1;
                Boolean mustZero = _position > _length;
                if (spaceNeeded > _capacity && EnsureCapacity(spaceNeeded))
                {
                    mustZero = false;
                }
                if (mustZero)
                {
                    if (_buffer1 != null)
                    {
                        Array.Clear(_buffer1, _length, _position - _length);
                    }
                    else if (_buffer2 != null)
                    {
                        JaggedArray.Clear(_buffer2, _length, _position - _length, CHUNK_SHIFT, CHUNK_MASK);
                    }
                }
                _length = spaceNeeded;
            }
            if (_buffer1 != null)
            {
                _buffer1[_position] = value;
            }
            else if (_buffer2 != null)
            {
                _buffer2[_position >> CHUNK_SHIFT][_position & CHUNK_MASK] = value;
            }
            _position++;
        }


        public virtual Int32 Capacity
        {
            get
            {
                if (!_isOpen)
                {
                    throw new ObjectDisposedException(null);
                }
                // Reported relative to _origin. The setter compares against this relative value
                // for fixed streams but against the absolute _capacity for growable ones; the two
                // are equal because growable streams have origin 0.
                return _capacity - _origin;
            }
            set
            {
                if (!_isOpen)
                {
                    throw new ObjectDisposedException(null);
                }
                if (!_expandable && value != Capacity)
                {
                    throw new NotSupportedException();
                }
                if (_expandable && value != _capacity)
                {
                    SetCapacity(value);
                }
            }
        }

        private void SetCapacity(Int32 value)
        {
            // Capacity can never drop below the number of bytes the stream currently holds.
            if (value < (_length - _origin))
            {
                throw new ArgumentOutOfRangeException(ExceptionMessages.ArgumentOutOfRange_SmallCapacity);
            }
            if (value > 0)
            {
                // Number of chunks needed, rounded up: a value of 100,000 gives ((99,999 >> 16) +
                // 1) = 2.
                Int32 nbChunks = ((value - 1) >> CHUNK_SHIFT) + 1;
                if (nbChunks <= 1)
                {
                    // The data fits one chunk, so the stream switches to, or stays in, flat
                    // storage, and the first _length bytes are copied over.
                    Byte[] b = new Byte[value];
                    if (_length > 0)
                    {
                        if (_buffer1 != null)
                        {
                            Buffer.BlockCopy(_buffer1, 0, b, 0, _length);
                        }
                        else if (_buffer2 != null)
                        {
                            // When leaving chunked storage, bytes are gathered one at a time
                            // across the chunks.
                            for (Int32 i = 0; i < _length; i++)
                            {
                                b[i] = _buffer2[i >> CHUNK_SHIFT][i & CHUNK_MASK];
                            }
                        }
                    }
                    _buffer1 = b;
                    _buffer2 = null;
                }
                else
                {
                    // All chunks but the last are full size; the last takes ((value - 1) &
                    // CHUNK_MASK) + 1 bytes, so 100,000 gives chunks of 65,536 and 34,464 bytes.
                    Byte[][] buffers = new Byte[nbChunks][];
                    for (Int32 iChunk = 0; iChunk < nbChunks - 1; iChunk++)
                    {
                        buffers[iChunk] = new Byte[1 << CHUNK_SHIFT];
                    }
                    buffers[nbChunks - 1] = new Byte[((value - 1) & CHUNK_MASK) + 1];
                    if (_length > 0)
                    {
                        if (_buffer1 != null)
                        {
                            for (Int32 i = 0; i < _length; i++)
                            {
                                buffers[1 >> CHUNK_SHIFT][i & CHUNK_MASK] = _buffer1[i];
                            }
                        }
                        else
                        {
                            // From chunked to chunked storage, JaggedArray.Copy carries the first
                            // _length bytes into the new chunks.
                            JaggedArray.Copy(_buffer2, 0, buffers, 0, _length, CHUNK_SHIFT, CHUNK_MASK);
                        }
                    }
                    _buffer1 = null;
                    _buffer2 = buffers;
                }
            }
            else
            {
                // A capacity of 0 drops both buffers.
                _buffer1 = null;
                _buffer2 = null;
            }
            _capacity = value;
        }



        public virtual Byte[] ToArray()
        {
            // Always a new array of Length bytes, taken from the slice starting at _origin. It
            // does not check _isOpen, so it still works after Dispose.
            Byte[] result = new Byte[_length - _origin];
            if (_buffer1 != null)
            {
                Buffer.BlockCopy(_buffer1, _origin, result, 0, _length - _origin);
            }
            else if (_buffer2 != null)
            {
                JaggedArray.Copy(_buffer2, _origin, result, 0, _length - _origin, CHUNK_SHIFT, CHUNK_MASK);
            }
            return result;
        }

        public virtual void WriteTo(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (!_isOpen)
            {
                throw new ObjectDisposedException(null);
            }
            if (_buffer1 != null)
            {
                // Flat storage writes the whole exposed slice in one call, starting at _origin.
                stream.Write(_buffer1, _origin, _length - _origin);
                return;
            }
            if (_buffer2 != null)
            {
                Int32 bytesRemaining = _length - _origin;
                // Writes each chunk except the last, bounded by the bytes still to write, then the
                // remainder from the last chunk; with 100,000 bytes that is 65,536 bytes, then
                // 34,464.
                for (Int32 iChunk = 0; iChunk < _buffer2.Length - 1; iChunk++)
                {
                    Int32 len = Math.Min(bytesRemaining, _buffer2[iChunk].Length);
                    stream.Write(_buffer2[iChunk], 0, len);
                    bytesRemaining -= len;
                }
                stream.Write(_buffer2[_buffer2.Length - 1], 0, bytesRemaining);
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            try
            {
                if (disposing)
                {
                    // Note: buffer and position are not nulled out in order to preserve
                    // backwards-compatible behavior as long as this stream hasn't been closed.
                    _isOpen = false;
                    // Clearing these flags also stops writes, SetLength and growth after disposal.
                    _writable = false;
                    _expandable = false;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // this version of EnsureCapacity returns true iff the internal buffer was reallocated. 
        // The old (superclass) version returns a bool indicating whether or not the capacity was
        // increased - which may or may not indicate a change in the internal buffer, and indeed
        // Write will spuriously zero bytes out from [length, position)

        private Boolean EnsureCapacity(Int32 value)
        {
            if (value < 0)
            {
                throw new IOException();
            }

            // Grows only. A value within capacity returns false, telling callers the storage was
            // not replaced and that stale bytes may need zeroing.
            if (value > _capacity)
            {
                Int32 newCapacity;
                // allocate at least 256 bytes
                if (value < 256)
                {
                    newCapacity = 256;
                }
                else
                {
                    // double the capacity as long as the result fits into one chunk,
                    // beyond that grow by 30% only.

                    if (_capacity * 2 <= (1 << CHUNK_SHIFT))
                    {
                        newCapacity = 2 * _capacity;
                    }
                    else
                    {
                        // Computed in long so the multiplication cannot overflow. Capacity 40,000
                        // needing 40,001 grows to 52,000, while capacity 1,000 needing 1,001
                        // doubles to 2,000.
                        newCapacity = (Int32)(_capacity * 130L / 100L);
                    }
                }
                // The growth step may still fall short of the request; for example, capacity 300
                // asked for 5,000 gets exactly 5,000.
                if (newCapacity < value)
                {
                    newCapacity = value;
                }
                // Goes through the Capacity setter, so a non-expandable stream throws
                // NotSupportedException here.
                Capacity = newCapacity;
                return true; // buffer reallocated
            }
            return false; // no reallocation necessary 
        }
    }


}
