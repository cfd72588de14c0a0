/*
 * Exposes a buffer as an exchangeable data set: the identifying properties are set by the owner or
 * a subclass, and readers get streams opened from the buffer. Disposal runs at most once and,
 * unless disposeBuffer was false, also disposes the buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.ToolData.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class BufferDataSet : IDataSet, IDisposable
    {
        private readonly Zallevia.ToolSuite.SDK.Data.IBuffer _data;
        /// <summary>
        /// False means the caller keeps ownership of the buffer and must dispose it; this object
        /// then leaves it alone on disposal.
        /// </summary>
        private readonly bool _disposeBuffer;
        private IEnumerable<KeyValuePair<string, string>> _metadata;

        public BufferDataSet(Zallevia.ToolSuite.SDK.Data.IBuffer data, bool disposeBuffer = true)
        {
            _data = data;
            _disposeBuffer = disposeBuffer;
        }

        ~BufferDataSet()
        {
            Dispose(false);
        }

        public string Identifier { get; set; }

        public string DataType { get; set; }

        public Guid TargetGuid { get; set; }

        public Zallevia.ToolData.Contract.DataScope DataScope { get; set; }

        public System.IO.Stream CreateDataStream()
        {
            // After disposal the buffer may already be gone, so opening is refused with an
            // exception instead of being passed on.
            if (IsDisposed)
            {
                throw new InvalidOperationException("Unable to create data stream of disposed object");
            }

            return _data.Open();
        }

        public IEnumerable<KeyValuePair<string, string>> Metadata
        {
            // Never returns null: an unset or null-assigned value reads as an empty sequence.
            get => _metadata ?? Enumerable.Empty<KeyValuePair<string, string>>();
            set => _metadata = value;
        }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose, or the finalizer after Dispose, a no-op.
            if (IsDisposed)
            {
                return;
            }

            if (_disposeBuffer)
            {
                _data?.Dispose();
            }

            IsDisposed = true;
        }
    }
}
