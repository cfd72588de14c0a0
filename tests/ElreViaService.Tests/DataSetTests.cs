using System;
using System.IO;
using Xunit;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.ToolData.Contract;

namespace ElreViaService.Tests
{
    public class DataSetTests
    {
        [Fact]
        public void Copy_buffer_goes_through_a_data_set_and_back()
        {
            var target = Guid.NewGuid();
            var buffer = new MemoryBuffer(new byte[] { 1, 2, 3 });
            var dataSet = new CdsDataSet(target, buffer);

            Assert.True(CdsDataSet.IsCdsDataSet(dataSet));
            Assert.Equal(DataScope.Local, dataSet.DataScope);
            Assert.Equal(target, dataSet.TargetGuid);

            var back = new DataSetBuffer(dataSet);
            var copy = new MemoryStream();
            back.Open().CopyTo(copy);
            Assert.Equal(new byte[] { 1, 2, 3 }, copy.ToArray());

            back.Dispose();
            Assert.True(back.IsDisposed);
            Assert.True(buffer.IsDisposed);
            Assert.Throws<InvalidOperationException>(() => dataSet.CreateDataStream());
        }
    }
}
