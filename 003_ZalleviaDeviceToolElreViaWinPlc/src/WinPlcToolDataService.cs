/*
 * Adapts `WinPlcDeviceTool` to the host's tool-data interface for copy and paste only: save, load
 * and reset do nothing, and `IsSaveRequired` is always false. Both copy and paste run through the
 * backend singleton's `InvokeAsync` on its dispatcher. Copy wraps the tool's buffer in one
 * `CdsDataSet` tagged with a fixed identifier, and paste hands the first `CdsDataSet` back to the
 * tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zallevia.ElreVia.Contract;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK.Data;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    // For Copy Paste
    public class WinPlcToolDataService : IToolDataService
    {
        private readonly WinPlcDeviceTool _tool;
        /// <summary>
        /// Fixed identifier attached to every dataset this service produces.
        /// </summary>
        private static readonly Guid ElreviaCopyPasteDataIdentifier = new Guid("8cAEB10A-EBD2-40D1-A8C0-CAA80E6E0A1F");

        public WinPlcToolDataService(WinPlcDeviceTool tool)
        {
            _tool = tool;
        }
        public Task SaveAsync(ITransaction transaction)
        {
            return Task.CompletedTask;
        }
        public Task LoadAsync(IEnumerable<IDataSet> savedDataSets)
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// A null buffer from the tool yields an empty sequence rather than a dataset.
        /// </summary>
        public async Task<IEnumerable<IDataSet>> CopyToAsync()
        {
            return await Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton.InvokeAsync(() =>
            {
                var buffer = _tool.Copy();
                if (buffer == null)
                    return Enumerable.Empty<IDataSet>();

                IEnumerable<IDataSet> datasets = new[] { new CdsDataSet(ElreviaCopyPasteDataIdentifier, buffer, true) };

                return datasets;
            }, DispatcherPriority.Normal, CancellationToken.None);
        }
        public Task PasteFromAsync(IEnumerable<IDataSet> copiedDataSets)
        {
            return Zallevia.FunctionTool.ElreViaService.ElreVia.Singleton.InvokeAsync(() =>
            {
                // Only the first dataset that `CdsDataSet.IsCdsDataSet` accepts is pasted; with
                // none, nothing happens.
                var paste = copiedDataSets.FirstOrDefault(CdsDataSet.IsCdsDataSet);
                if (paste == null)
                    return;

                _tool.Paste(new DataSetBuffer(paste, false)); // saver gibt es immer beim ELREVIA
            }, DispatcherPriority.Normal, CancellationToken.None);
        }
        public Task ResetAsync()
        {
            // do nothing
            return Task.CompletedTask;
        }

        public bool IsSaveRequired => false; // ist immer vom Host gesteuert

        public event EventHandler<SaveRequiredEventArgs> IsSaveRequiredChanged; // nicht verwendet wird vom Host gesteuert

        public void Dispose()
        {
            // do nothing
        }
    }
}
