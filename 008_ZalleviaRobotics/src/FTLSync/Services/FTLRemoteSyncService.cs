/*
 * Mirrors FTL projects, programs and variable files onto an online device as files and
 * directories, using ElreViaFileHelper. SetDevice must be called first. It stores the device and a
 * directory-function service created from it, and operations return false while the one they need
 * is null. Writes nest: a project write creates its directory if absent, then can write the
 * project variables file and each program. A program write sends its variables file before its
 * code file. Step results are combined with &=, so one failure makes the result false while later
 * steps still run, and cancellation between steps returns false.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Online;
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.FTLSync.Services
{
    using Zallevia.Robotics.FTLFileSystem;

    [TypeGuid(ClassGuid)]
    public class FTLRemoteSyncService : IFTLRemoteSyncService, IFTLSyncService
    {
        public const string ClassGuid = "{975DFB6C-C3A3-4FDE-8702-C6BEB4704F3A}";

        /// <summary>
        /// Both fields are set only by SetDevice, and _directoryService is derived from
        /// _onlineDevice, so they always change together.
        /// </summary>
        private IOnlineDevice3 _onlineDevice;
        private IDirectoryFunctionService _directoryService;

        /// <summary>
        /// A missing project directory counts as already deleted and yields true. A failure while
        /// checking existence yields false, but the delete call itself is outside the try block, so
        /// its exceptions reach the caller.
        /// </summary>
        public async Task<bool> DeleteFTLProjectAsync(int projectHandle, FTLProject project, CancellationToken ct = default)
        {
            if (project is null || _onlineDevice is null || _directoryService is null || ct.IsCancellationRequested) {
                return false;
            }

            try {
                var hasProjectDirectory = await ElreViaFileHelper.DirectoryExistsAsync(_directoryService, project.Path).ConfigureAwait(false);
                if (!hasProjectDirectory) { return true; }
            }
			catch (Exception) {
                return false;
            }

            var result = await ElreViaFileHelper.DeleteDirectoryAsync(_directoryService, project.Path).ConfigureAwait(false);

            return result;
        }

        public async Task<bool> DeleteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default)
        {
            if (variablesFile is null || _directoryService is null || ct.IsCancellationRequested) {
                return false;
            }

            var result = await ElreViaFileHelper.DeleteFileAsync(_directoryService, variablesFile.Path).ConfigureAwait(false);

            return result;
        }

        public async Task<bool> DeleteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default)
        {
            if (program is null || _directoryService is null || ct.IsCancellationRequested) {
                return false;
            }
            
            var success = true;
            // Both deletes are attempted even if the first fails. A null VariablesFile or CodeFile
            // passes a null path to the helper.
            success &= await ElreViaFileHelper.DeleteFileAsync(_directoryService, program.VariablesFile?.Path).ConfigureAwait(false);
            if (ct.IsCancellationRequested) { return false; }
            success &= await ElreViaFileHelper.DeleteFileAsync(_directoryService, program.CodeFile?.Path).ConfigureAwait(false);

            return success;
        }

        public async Task<bool> WriteFTLProjectAsync(int projectHandle, FTLProject project, bool includeChildren, CancellationToken ct = default)
        {
            if (project is null || _onlineDevice is null || ct.IsCancellationRequested) {
                return false;
            }

            var deleteSuccessful = true;
            // A fresh directory service is created for this call instead of using the cached one,
            // so only _onlineDevice has to be set.
            var directoryService = _onlineDevice.CreateDirFunctionService();
            if (directoryService is null) { return false; }

            bool hasProjectDirectory;
            try {
                hasProjectDirectory = await ElreViaFileHelper.DirectoryExistsAsync(directoryService, project.Path).ConfigureAwait(false);
            }
			catch (Exception) {
                return false;
            }

            if (!hasProjectDirectory)
            {
                // Holds the directory creation result and, below, every child write result. A
                // failed creation does not stop the child writes.
                deleteSuccessful &= await ElreViaFileHelper.CreateDirectoryAsync(directoryService, project.Path).ConfigureAwait(false);
            }

            if (!includeChildren) { return deleteSuccessful; }

            if (project.FTLProjectVariables != null) {
                deleteSuccessful &= await WriteFTLFileAsync(projectHandle, project.FTLProjectVariables, ct).ConfigureAwait(false);
            }

            // Checked after the project variables write, so a cancellation during it discards its
            // result.
            if (ct.IsCancellationRequested) { return false; }

            if (project.FTLPrograms == null) { return deleteSuccessful; }

            foreach (var variablesFile in project.FTLPrograms)
            {
                deleteSuccessful &= await WriteFTLProgramAsync(projectHandle, variablesFile, ct).ConfigureAwait(false);
                if (ct.IsCancellationRequested) { return false; }
            }

            return deleteSuccessful;
        }

        public async Task<bool> WriteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default)
        {
            if (variablesFile is null || _onlineDevice is null || ct.IsCancellationRequested)
            {
                return false;
            }

            // The device's current connection state is passed to the helper together with the
            // content and target path.
            var success = await ElreViaFileHelper.WriteFileToDeviceAsync(_onlineDevice, variablesFile.Content, variablesFile.Path, _onlineDevice.IsConnected, ct).ConfigureAwait(false);

            return success;
        }

        public async Task<bool> WriteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default)
        {
            if (program is null || _onlineDevice is null || ct.IsCancellationRequested)
            {
                return false;
            }

            var success = true;
            success &= await ElreViaFileHelper.WriteFileToDeviceAsync(_onlineDevice, program.VariablesFile?.Content, program.VariablesFile?.Path, _onlineDevice.IsConnected, ct).ConfigureAwait(false);
            if (ct.IsCancellationRequested) return false;
            success &= await ElreViaFileHelper.WriteFileToDeviceAsync(_onlineDevice, program.CodeFile?.Content, program.CodeFile?.Path, _onlineDevice.IsConnected, ct).ConfigureAwait(false);

            return success;
        }

        /// <summary>
        /// Passing null clears both fields, after which every operation returns false until a
        /// device is set again.
        /// </summary>
        public void SetDevice(IOnlineDevice3 onlineDevice)
        {
            _onlineDevice = onlineDevice;
            _directoryService = _onlineDevice?.CreateDirFunctionService();
        }
    }
}
