using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Zallevia.FunctionTool.ElreVia.Data;
using Zallevia.ToolData.Contract;

namespace SuiteTool.Tests
{
    public class DataServiceProxyTests
    {
        /// <summary>The engine's data service: writes down the calls it gets.</summary>
        private class RecordingDataService : IToolDataService1
        {
            public List<string> Calls { get; } = new List<string>();

            public Task SaveAsync(ITransaction transaction) => Record("Save");

            public Task LoadAsync(IEnumerable<IDataSet> dataSets) => Record($"Load {dataSets.Count()}");

            public Task<IEnumerable<IDataSet>> CopyToAsync() => Task.FromResult(Enumerable.Empty<IDataSet>());

            public Task PasteFromAsync(IEnumerable<IDataSet> dataSets) => Record("Paste");

            public Task ResetAsync() => Record("Reset");

            public void SetProjectName(string projectName) => Record($"Name {projectName}");

            public bool IsSaveRequired => true;

            public event EventHandler<SaveRequiredEventArgs> IsSaveRequiredChanged;

            public void RaiseSaveRequired() => IsSaveRequiredChanged?.Invoke(this, new SaveRequiredEventArgs { IsSaveRequired = true });

            public void Dispose() => Record("Dispose");

            private Task Record(string call)
            {
                Calls.Add(call);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task KeepsTheCallsOfflineReplaysWhatTheFilterLeavesAndThenForwards()
        {
            var proxy = new DataServiceProxy { OfflineActionFilter = actions => new[] { actions.Last() } };
            proxy.SetProjectName("Line1");
            await proxy.ResetAsync();
            await proxy.LoadAsync(new IDataSet[2]);
            await proxy.SaveAsync(null);
            Assert.False(proxy.IsSaveRequired);

            var engineDataService = new RecordingDataService();
            object saveRequiredSender = null;
            proxy.IsSaveRequiredChanged += (sender, args) => saveRequiredSender = sender;
            await proxy.AttachAsync(engineDataService);
            Assert.Equal(new[] { "Load 2" }, engineDataService.Calls);

            proxy.SetProjectName("Line2");
            await proxy.SaveAsync(null);
            engineDataService.RaiseSaveRequired();
            proxy.Dispose();
            Assert.Equal(new[] { "Load 2", "Name Line2", "Save", "Dispose" }, engineDataService.Calls);
            Assert.True(proxy.IsSaveRequired);
            Assert.Same(proxy, saveRequiredSender);
        }
    }
}
