/*
 * Drives the FTL sync dialog: gathers the FTL projects of the ElreVia project tree and of the PLC,
 * compares them, lets the user choose an action per item (to the ElreVia project, to the PLC or
 * none), applies the chosen actions with FTLSyncService and FTLRemoteSyncService, and compares
 * again. Closing asks for a cancel first; Closed tells the dialog container to close the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.FTLSync.Model
{
    using Zallevia.Robotics.FTLFileSystem;

    public class FTLSyncDialogViewModel : ObservableBase
    {
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private int _projectHandle;
        private Guid _elreviaObjectGuid;
        private CompareMode _compareMode;
        private bool _isBusy;
        private string _statusText;

        public event EventHandler Closed;

        public AdvancedObservableCollection<FTLCompareItemBase> CompareItems { get; } = new AdvancedObservableCollection<FTLCompareItemBase>();

        public ICommand ShiftAllSelectedActionsLeftCommand { get; }

        public ICommand ShiftAllSelectedActionsRightCommand { get; }

        public ICommand SynchronizeCommand { get; }

        public ICommand CloseCommand { get; }

        public bool IsCancelRequested => _cancellation.IsCancellationRequested;

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public string StatusText
        {
            get { return _statusText; }
            private set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        public FTLSyncDialogViewModel()
        {
            ShiftAllSelectedActionsLeftCommand = new ActionCommand(() => SetAllSelectedActions(SyncAction.ToLocal));
            ShiftAllSelectedActionsRightCommand = new ActionCommand(() => SetAllSelectedActions(SyncAction.ToTarget));
            SynchronizeCommand = new ActionCommand(() => { _ = SynchronizeAsync(); });
            CloseCommand = new ActionCommand(() => { _ = RequestCancelAsync(); });
        }

        /// <summary>
        /// Connects the repositories and services to the project and its PLC, then compares both sides.
        /// </summary>
        public async Task InitializeAsync(int projectHandle, Guid elreviaObjectGuid, CompareMode compareMode)
        {
            _projectHandle = projectHandle;
            _elreviaObjectGuid = elreviaObjectGuid;
            _compareMode = compareMode;

            StatusText = Resources.Resources.SyncDialogAnimationTextInitializing;
            var onlineDevice = ElreViaHelper.GetOnlineDevice(projectHandle);
            APEnvironment.FTLSyncFileRepository.SetProject(projectHandle);
            APEnvironment.FTLRemoteSyncFileRepository.SetProject(projectHandle);
            if (onlineDevice != null)
            {
                APEnvironment.FTLRemoteSyncFileRepository.SetDevice(onlineDevice);
                APEnvironment.FTLRemoteSyncService.SetDevice(onlineDevice);
            }

            await CompareAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Gathers both sides and replaces the compare items.
        /// </summary>
        public async Task CompareAsync()
        {
            IsBusy = true;
            StatusText = Resources.Resources.SyncDialogAnimationTextLoadingCompareItem;
            try
            {
                var includeContent = _compareMode != CompareMode.Fast;
                var local = await GatherAsync(APEnvironment.FTLSyncFileRepository, includeContent).ConfigureAwait(false);
                var remote = await GatherAsync(APEnvironment.FTLRemoteSyncFileRepository, includeContent).ConfigureAwait(false);

                CompareItems.Clear();
                CompareItems.Add(FTLSyncCompareItemCreationHelper.CreateCompareItems(local, remote, _compareMode));
                StatusText = string.Empty;
            }
            catch (Exception)
            {
                StatusText = Resources.Resources.FTLSync_Error_Message;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Applies the chosen actions (projects are deleted after their files), then compares again.
        /// </summary>
        public async Task<bool> SynchronizeAsync()
        {
            IsBusy = true;
            StatusText = Resources.Resources.SyncDialogAnimationTextSyncing;
            var success = true;
            var items = CompareItems.Where(item => item.SelectedAction != SyncAction.None).ToList();
            var projectDeletions = items.OfType<FTLProjectCompareItem>().Where(IsDeletion).ToList();
            foreach (var item in items.Except(projectDeletions).Concat(projectDeletions))
            {
                if (_cancellation.IsCancellationRequested)
                {
                    break;
                }

                success &= await ApplyAsync(item, _cancellation.Token).ConfigureAwait(false);
            }

            IsBusy = false;
            await CompareAsync().ConfigureAwait(false);
            StatusText = success ? Resources.Resources.Information_SynchronizationCompleted_Message : Resources.Resources.SyncDialogErrorMessageSyncFailed;
            return success;
        }

        /// <summary>
        /// Cancels what runs and closes the dialog.
        /// </summary>
        public Task RequestCancelAsync()
        {
            StatusText = Resources.Resources.SyncDialogAnimationTextAborting;
            _cancellation.Cancel();
            Closed?.Invoke(this, EventArgs.Empty);
            return Task.FromResult(true);
        }

        private void SetAllSelectedActions(SyncAction action)
        {
            foreach (var item in CompareItems.Where(item => item.IsEnabled))
            {
                item.SelectedAction = action;
            }
        }

        private async Task<IReadOnlyList<FTLProject>> GatherAsync(IFTLSyncFileRepository repository, bool includeContent)
        {
            if (_elreviaObjectGuid == Guid.Empty)
            {
                return await repository.GatherFtlSyncDataAsync(includeContent, _cancellation.Token).ConfigureAwait(false);
            }

            FTLProject project;
            switch (APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, _elreviaObjectGuid).Object)
            {
                case IRobotObjectHandle robot:
                    return await repository.GatherFtlSyncDataAsync(robot, includeContent, _cancellation.Token).ConfigureAwait(false);
                case IFTLProjectObject projectObject:
                    project = await repository.GatherFtlSyncDataAsync(projectObject, includeContent, _cancellation.Token).ConfigureAwait(false);
                    break;
                case IFTLProjectVariablesObject variablesObject:
                    project = await repository.GatherFtlSyncDataAsync(variablesObject, includeContent, _cancellation.Token).ConfigureAwait(false);
                    break;
                case IFTLProgramObject programObject:
                    project = await repository.GatherFtlSyncDataAsync(programObject, includeContent, _cancellation.Token).ConfigureAwait(false);
                    break;
                default:
                    return await repository.GatherFtlSyncDataAsync(includeContent, _cancellation.Token).ConfigureAwait(false);
            }

            return project == null ? new List<FTLProject>() : new List<FTLProject> { project };
        }

        private static bool IsDeletion(FTLProjectCompareItem item)
        {
            return item.SelectedAction == SyncAction.ToLocal ? item.RemoteProject == null : item.LocalProject == null;
        }

        /// <summary>
        /// ToLocal writes the PLC side into the ElreVia project (or deletes what the PLC lacks), ToTarget the other way round.
        /// </summary>
        private Task<bool> ApplyAsync(FTLCompareItemBase item, CancellationToken ct)
        {
            var toLocal = item.SelectedAction == SyncAction.ToLocal;
            IFTLSyncService service = toLocal ? (IFTLSyncService)APEnvironment.FTLSyncService : APEnvironment.FTLRemoteSyncService;

            switch (item)
            {
                case FTLProjectCompareItem project:
                    var sourceProject = toLocal ? project.RemoteProject : project.LocalProject;
                    return sourceProject == null
                        ? service.DeleteFTLProjectAsync(_projectHandle, toLocal ? project.LocalProject : project.RemoteProject, ct)
                        : service.WriteFTLProjectAsync(_projectHandle, sourceProject, false, ct);
                case FTLProjectVariablesCompareItem variables:
                    var sourceFile = toLocal ? variables.RemoteVariablesFile : variables.LocalVariablesFile;
                    return sourceFile == null
                        ? service.DeleteFTLFileAsync(_projectHandle, toLocal ? variables.LocalVariablesFile : variables.RemoteVariablesFile, ct)
                        : service.WriteFTLFileAsync(_projectHandle, sourceFile, ct);
                case FTLProgramCompareItem program:
                    var sourceProgram = toLocal ? program.RemoteProgram : program.LocalProgram;
                    return sourceProgram == null
                        ? service.DeleteFTLProgramAsync(_projectHandle, toLocal ? program.LocalProgram : program.RemoteProgram, ct)
                        : service.WriteFTLProgramAsync(_projectHandle, sourceProgram, ct);
                default:
                    return Task.FromResult(false);
            }
        }
    }
}
