using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zallevia.ToolData.Contract;

namespace Zallevia.FunctionTool.ElreVia.Data
{
    /// <summary>
    ///   The project data service that the suite gets from the tool. While no engine is attached, the calls that
    ///   change the project are kept as offline actions; on attach the actions that <see cref="OfflineActionFilter"/>
    ///   leaves are replayed to the engine's data service, and from then on every call goes to it.
    /// </summary>
    public class DataServiceProxy : IToolDataService1, IToolDataService, IDisposable
    {
        public delegate Task OfflineAction(IToolDataService dataService);

        private readonly object _syncRoot = new object();
        private readonly List<OfflineAction> _offlineActions = new List<OfflineAction>();
        private IToolDataService _dataService;

        /// <summary>
        ///   Chooses the offline actions to replay on attach.
        /// </summary>
        public Func<OfflineAction[], OfflineAction[]> OfflineActionFilter { get; set; }

        public Task AttachAsync(IToolDataService dataService)
        {
            lock (_syncRoot)
            {
                var actions = _offlineActions.ToArray();
                _offlineActions.Clear();
                var replayed = (OfflineActionFilter?.Invoke(actions) ?? actions).Select(action => action(dataService)).ToArray();

                _dataService = dataService;
                _dataService.IsSaveRequiredChanged += OnIsSaveRequiredChanged;
                return Task.WhenAll(replayed);
            }
        }

        private Task Run(OfflineAction action)
        {
            lock (_syncRoot)
            {
                if (_dataService != null)
                {
                    return action(_dataService);
                }

                _offlineActions.Add(action);
                return Task.CompletedTask;
            }
        }

        private void OnIsSaveRequiredChanged(object sender, SaveRequiredEventArgs e)
        {
            IsSaveRequiredChanged?.Invoke(this, e);
        }

        public Task LoadAsync(IEnumerable<IDataSet> dataSets)
        {
            var dataSetArray = dataSets.ToArray();
            return Run(dataService => dataService.LoadAsync(dataSetArray));
        }

        public Task ResetAsync() => Run(dataService => dataService.ResetAsync());

        public Task PasteFromAsync(IEnumerable<IDataSet> dataSets)
        {
            var dataSetArray = dataSets.ToArray();
            return Run(dataService => dataService.PasteFromAsync(dataSetArray));
        }

        public void SetProjectName(string projectName)
        {
            Run(dataService =>
            {
                (dataService as IToolDataService1)?.SetProjectName(projectName);
                return Task.CompletedTask;
            });
        }

        public Task SaveAsync(ITransaction transaction) => _dataService?.SaveAsync(transaction) ?? Task.CompletedTask;

        public Task<IEnumerable<IDataSet>> CopyToAsync() =>
            _dataService?.CopyToAsync() ?? Task.FromResult(Enumerable.Empty<IDataSet>());

        public bool IsSaveRequired => _dataService?.IsSaveRequired ?? false;

        public event EventHandler<SaveRequiredEventArgs> IsSaveRequiredChanged;

        public void Dispose()
        {
            _dataService?.Dispose();
        }
    }
}
