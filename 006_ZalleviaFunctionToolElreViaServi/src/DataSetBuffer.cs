/*
 * Wraps a tool data set as an IBuffer named after its Identifier. Open hands out a new stream from
 * the data set on each call. Dispose disposes the data set only when the buffer owns it, which is
 * the default.
 */
using System.IO;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK.Data;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class DataSetBuffer : IBuffer
    {
        private readonly IDataSet _dataSet;
        private readonly bool _disposeDataSet;

        public DataSetBuffer(IDataSet dataSet, bool disposeDataSet = true)
        {
            _dataSet = dataSet;
            Name = dataSet.Identifier;
            _disposeDataSet = disposeDataSet;
        }

        public void Dispose()
        {
            if (_disposeDataSet)
            {
                _dataSet.Dispose();
                IsDisposed = true;
            }
        }

        public Stream Open()
        {
            return _dataSet.CreateDataStream();
        }

        public string Name { get; set; }

        public bool IsDisposed { get; private set; }

        public long Length { get; }
    }
}
