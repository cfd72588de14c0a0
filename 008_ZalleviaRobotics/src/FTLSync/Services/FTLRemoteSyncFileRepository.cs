/*
 * Keeps an in-memory copy of the FTL projects, programs and project-variable files stored on a
 * connected controller. It reads directory listings, file metadata and file contents through the
 * device's directory service. A gather call starts from a robot object, finds that robot's project
 * directories (names ending in .tt), pairs each program's .tip code file with its .tid variables
 * file, and reloads a cached file only when the device copy differs in size or looks newer. Three
 * dictionaries keyed by object Id hold the shared state, and one semaphore serializes the public
 * methods that touch them. SetDevice and SetProject have to run before any gathering, because the
 * file helpers use the device, directory service and project handle they store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Online;
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;
using Zallevia.Robotics.Robot.RobotObjectHandle;
using IDirInfo3 = _3S.ElreVia.Core.Online.IDirInfo3;

namespace Zallevia.Robotics.FTLSync.Services
{
    using Zallevia.Robotics.FTLFileSystem;

    /// <summary>
    /// The TypeGuid attribute takes the ClassGuid constant declared below as its identifier.
    /// </summary>
    [TypeGuid(ClassGuid)]
    public class FTLRemoteSyncFileRepository : IFTLRemoteSyncFileRepository
    {
        public const string ClassGuid = "{0EF04C99-9FBE-4B87-BA5A-AF900CB6188E}";
        private IOnlineDevice3 _onlineDevice;
        public IOnlineDevice3 OnlineDevice => _onlineDevice;
        private IDirectoryFunctionService _directoryService;
        /// <summary>
        /// Starts at int.MinValue, so the first SetProject call with any other handle clears the
        /// caches and stores the handle.
        /// </summary>
        private int _projectHandle = int.MinValue;

        /// <summary>
        /// Cached projects keyed by FTLProject.Id. A project is reused when a later load finds one
        /// with the same directory path.
        /// </summary>
        internal IDictionary<Guid, FTLProject> _ftlProjectsCache;
        /// <summary>
        /// Cached programs keyed by FTLProgram.Id. Program names are device paths without an
        /// extension, and lookups match on that name.
        /// </summary>
        internal IDictionary<Guid, FTLProgram> _ftlProgramsCache;
        /// <summary>
        /// Cached project-variable files keyed by FTLFile.Id. Lookups match on the file's device
        /// path.
        /// </summary>
        internal IDictionary<Guid, FTLFile> _ftlProjectVariablesCache;

        /// <summary>
        /// Binary semaphore that guards all three caches. SemaphoreSlim is not reentrant, so a
        /// method that already holds it must not call ClearCache, GetFtlProjects or any public
        /// gather or update method, or it will wait on itself forever.
        /// </summary>
        private readonly SemaphoreSlim _projectsLock = new SemaphoreSlim(1,1);

        /// <summary>
        /// Starts with empty caches and no device. SetDevice supplies the device and directory
        /// service used by every file helper.
        /// </summary>
        public FTLRemoteSyncFileRepository()
        {
            _ftlProjectsCache = new Dictionary<Guid, FTLProject>();
            _ftlProgramsCache = new Dictionary<Guid, FTLProgram>();
            _ftlProjectVariablesCache = new Dictionary<Guid, FTLFile>();
        }


        /// <summary>
        /// Passing the handle already stored does nothing. A different handle drops all cached data
        /// first, because that data belongs to the previous project.
        /// </summary>
        public void SetProject(int projectHandle)
        {
            if (projectHandle == _projectHandle)
            {
                return;
            }

            ClearCache();
            _projectHandle = projectHandle;
        }

        /// <summary>
        /// Takes the lock, so it must not be called from code that already holds it, such as inside
        /// a gather call.
        /// </summary>
        public void ClearCache()
        {
            try
            {
                _projectsLock.Wait();
                _ftlProjectsCache.Clear();
                _ftlProjectVariablesCache.Clear();
                _ftlProgramsCache.Clear();
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        #region IFTLFileRepository impl

        /// <summary>
        /// Returns a new list built from the cached projects while the lock is held, so later cache
        /// changes do not alter the returned list.
        /// </summary>
        public IReadOnlyList<FTLProject> GetFtlProjects()
        {
            try
            {
                _projectsLock.Wait();
                return _GetFtlProjects();
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        /// <summary>
        /// Rebuilds data for every robot object in the current project. Each robot's projects are
        /// loaded and merged, then any cached project not seen in this pass is evicted together
        /// with its programs and variables file.
        /// </summary>
        public async Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(bool includeContent, CancellationToken ct = new CancellationToken())
        {
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                var ftlProgramsTask = await Task.Run(async () =>

                    {
                        var ftlProjects = new List<FTLProject>();
                        foreach (var robotObject in ElreViaHelper.GetRobotObjectHandles(_projectHandle))
                        {
                            // On cancellation the loop stops early, and the cleanup below then
                            // runs against only the projects gathered so far.
                            if (ct.IsCancellationRequested)
                            {
                                break;
                            }

                            ftlProjects.AddRange(
                                await UpdateOrCreateFtlProjectsAsync(robotObject, includeContent, ct: ct).ConfigureAwait(false)
                            );

                        }

                        // Removes every cached project whose Id is not in ftlProjects, along with
                        // the programs and project-variable files that belong to it.
                        CleanUpProjectsCache(ftlProjects, cleanUpProgramsCache: true, cleanUpProjectVariablesCache: true);

                        return ftlProjects;
                    }, ct
                ).ConfigureAwait(false);

                return ftlProgramsTask;
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        /// <summary>
        /// Loads only the given robot's projects. No cleanup runs, so cached projects of other
        /// robots, and cached projects that are no longer on the device, stay in place.
        /// </summary>
        public async Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(IRobotObjectHandle robotObject, bool includeContent, CancellationToken ct = default(CancellationToken))
        {
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                var ftlProgramsTask =
                    await Task.Run(() => UpdateOrCreateFtlProjectsAsync(robotObject, includeContent, ct: ct), ct).ConfigureAwait(false);

                return ftlProgramsTask;
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        /// <summary>
        /// Climbs from the project object to the robot object that owns it. The robot's directories
        /// are then loaded with a filter on the project name, so the result holds at most that one
        /// project, including its variables file and all of its programs.
        /// </summary>
        public async Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectObject projectObject, bool includeContent, CancellationToken ct = default(CancellationToken))
        {
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                var ftlProject = await Task.Run(async () =>
                {
                    var owningRobotObjHandle = APEnvironment.ObjectMgrUtilities.FindOwningObject(projectObject.MetaObject.ProjectHandle, projectObject.MetaObject.ObjectGuid, typeof(IRobotObjectHandle));
                    var robotObjectHandle = (IRobotObjectHandle)APEnvironment.ObjectMgr.GetObjectToRead(owningRobotObjHandle.ProjectHandle, owningRobotObjHandle.ObjectGuid).Object;
                    
                    // The filter compares the directory name without its .tt extension to the
                    // object's name, for example "weld.tt" matches a project named "weld".
                    var ftlProjects = await UpdateOrCreateFtlProjectsAsync(robotObjectHandle, includeContent, proj => proj.Equals(projectObject.MetaObject.Name), true, ct: ct).ConfigureAwait(false);
                    // Returns null when no directory on the device matches the project name.
                    return ftlProjects.SingleOrDefault();
                }, ct).ConfigureAwait(false);

                return ftlProject;
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        /// <summary>
        /// Goes from the variables object up to its project and then to the robot. It then reloads
        /// just that project's variables file.
        /// </summary>
        public async Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectVariablesObject projectVariablesObject, bool includeContent, CancellationToken ct = default(CancellationToken))
        {
            FTLProject ftlProjects = null;
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                await Task.Run(async () =>
                {
                    var owningProjObject = APEnvironment.ObjectMgrUtilities.FindOwningObject(projectVariablesObject.MetaObject.ProjectHandle, projectVariablesObject.MetaObject.ObjectGuid, typeof(IFTLProjectObject));
                    var projectObject = (IFTLProjectObject)APEnvironment.ObjectMgr.GetObjectToRead(owningProjObject.ProjectHandle, owningProjObject.ObjectGuid).Object;

                    var owningRobotObjHandle = APEnvironment.ObjectMgrUtilities.FindOwningObject(projectObject.MetaObject.ProjectHandle, projectObject.MetaObject.ObjectGuid, typeof(IRobotObjectHandle));
                    var robotObjectHandle = (IRobotObjectHandle)APEnvironment.ObjectMgr.GetObjectToRead(owningRobotObjHandle.ProjectHandle, owningRobotObjHandle.ObjectGuid).Object;

                    // The program filter rejects every name. Each program file therefore takes the
                    // else branch in LoadFtlProjectContentAsync and is detached from the returned
                    // project, while the project-variables file is still loaded.
                    var ftlProjectsDict = await UpdateOrCreateFtlProjectsAsync(robotObjectHandle, includeContent, proj => proj.Equals(projectObject.MetaObject.Name), true, ftlProgramObject => false, ct).ConfigureAwait(false);
                    ftlProjects = ftlProjectsDict.SingleOrDefault();

                }, ct).ConfigureAwait(false);
            }
            finally
            {
                _projectsLock.Release();
            }

            return ftlProjects;
        }

        /// <summary>
        /// Goes from the program object up to its project and then to the robot. It then loads that
        /// project with only the matching program kept, and with includeProjectVariables false, so
        /// the returned project's FTLProjectVariables is null.
        /// </summary>
        public async Task<FTLProject> GatherFtlSyncDataAsync(IFTLProgramObject programObject, bool includeContent, CancellationToken ct = default(CancellationToken))
        {
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                var ftlProject = await Task.Run(async () =>
                {
                    var owningProjObject = APEnvironment.ObjectMgrUtilities.FindOwningObject(programObject.MetaObject.ProjectHandle, programObject.MetaObject.ObjectGuid, typeof(IFTLProjectObject));
                    var projectObject = (IFTLProjectObject)APEnvironment.ObjectMgr.GetObjectToRead(owningProjObject.ProjectHandle, owningProjObject.ObjectGuid).Object;

                    var owningRobotObjHandle = APEnvironment.ObjectMgrUtilities.FindOwningObject(projectObject.MetaObject.ProjectHandle, projectObject.MetaObject.ObjectGuid, typeof(IRobotObjectHandle));
                    var robotObjectHandle = (IRobotObjectHandle)APEnvironment.ObjectMgr.GetObjectToRead(owningRobotObjHandle.ProjectHandle, owningRobotObjHandle.ObjectGuid).Object;

                    // Program names are compared as file names without an extension, for example
                    // "main" matches ".../main.tip" and ".../main.tid".
                    var ftlProjects = await UpdateOrCreateFtlProjectsAsync(robotObjectHandle, includeContent, proj => proj.Equals(projectObject.MetaObject.Name), false, ftlProgramObject => ftlProgramObject.Equals(programObject.MetaObject.Name), ct).ConfigureAwait(false);
                    return ftlProjects.SingleOrDefault();
                }, ct).ConfigureAwait(false);

                return ftlProject;
            }
            finally
            {
                _projectsLock.Release();
            }
        }

        /// <summary>
        /// Reloads a cached project, with content, from its stored directory path. An empty Id, an
        /// Id that is not cached, or any exception inside the run produces false.
        /// </summary>
        public async Task<bool> UpdateFtlProjectContentAsync(Guid ftlProjectId, CancellationToken ct = new CancellationToken())
        {
            var successful = false;

            if (ftlProjectId == Guid.Empty)
            {
                return false;
            }

            // This wait sits outside the try, so a cancellation while waiting throws instead of
            // returning false, and the finally block does not release a lock that was never taken.
            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                await Task.Run(async () =>
                {
                    var ftlProject = GetFtlProject(ftlProjectId);
                    if (ftlProject == null)
                    {
                        throw new Exception($"{Resources.Resources.Error_CouldNotCallMethod_Message} :{nameof(FTLRemoteSyncFileRepository)}.{nameof(UpdateFtlProjectVariablesContentAsync)}(..).");
                    }

                    // Uses the default arguments, so the variables file and every program are
                    // refreshed.
                    await LoadFtlProjectContentAsync(ftlProject.Path, ftlProject.AssociatedRobotName, true, ct: ct).ConfigureAwait(false);
                    successful = true;

                }, ct).ConfigureAwait(false);
            }
            catch (Exception)
            {
                successful = false;
            }
            finally
            {
                _projectsLock.Release();
            }

            return successful;
        }

        /// <summary>
        /// Refreshes only the cached project-variables file with this Id, using its stored device
        /// path. The cached object found by that path is updated in place. Success requires both a
        /// cached owning project and a cached file entry.
        /// </summary>
        public async Task<bool> UpdateFtlProjectVariablesContentAsync(Guid ftlProjectVariablesId, CancellationToken ct = new CancellationToken())
        {
            var successful = false;

            if (ftlProjectVariablesId == Guid.Empty)
            {
                return false;
            }

            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                await Task.Run(async () =>
                {
                    var ftlProject = GetFtlProjectByProjectVariables(ftlProjectVariablesId, ct);
                    if (ftlProject == null)
                    {
                        throw new Exception($"{Resources.Resources.Error_CouldNotCallMethod_Message} :{nameof(FTLRemoteSyncFileRepository)}.{nameof(UpdateFtlProjectVariablesContentAsync)}(..).");
                    }

                    // If the Id is known to a project but missing from the variables cache,
                    // nothing is refreshed and the method returns false.
                    if (_ftlProjectVariablesCache.TryGetValue(ftlProjectVariablesId, out var oldFtlProjectVariablesFile))
                    {
                        await UpdateOrCreateFtlProjectVariablesAsync(oldFtlProjectVariablesFile.Path, ftlProject, true, ct).ConfigureAwait(false);
                        successful = true;
                    }

                }, ct).ConfigureAwait(false);
            }
            catch (FileNotFoundException fileNotEx)
            {
                successful = false;
                // A missing device file is reported to the user as an information message, not an
                // error.
                APEnvironment.Engine?.MessageService?.Information(fileNotEx.Message);
            }
            catch (Exception)
            {
                successful = false;
            }
            finally
            {
                _projectsLock.Release();
            }

            return successful;
        }

        /// <summary>
        /// Refreshes the code and variables files of one cached program. An unknown Id gives false.
        /// There is no catch here, so exceptions from the device helpers reach the caller.
        /// </summary>
        public async Task<bool> UpdateFtlProgramContentAsync(Guid ftlProgramId, CancellationToken ct = new CancellationToken())
        {
            var successful = false;

            if (ftlProgramId == Guid.Empty)
            {
                return false;
            }

            await _projectsLock.WaitAsync(ct).ConfigureAwait(false);
            try
            {
                await Task.Run(async () =>
                {
                    if (!_ftlProgramsCache.TryGetValue(ftlProgramId, out var ftlProgram))
                    {
                        return;
                    }
                    // The result is true only when both the code-file update and the
                    // variables-file update report success.
                    successful = await UpdateOrCreateFtlProgramContentAsync(ftlProgram, ct).ConfigureAwait(false);
                }, ct).ConfigureAwait(false);
            }
            finally
            {
                _projectsLock.Release();
            }

            return successful;
        }
        #endregion

        /// <summary>
        /// Returns early when the stored device is the one ElreViaHelper reports for the current
        /// project handle. Otherwise it clears the caches, stores the device and creates the
        /// directory service that every file helper below depends on.
        /// </summary>
        public void SetDevice(IOnlineDevice3 onlineDevice)
        {
            if (_onlineDevice == ElreViaHelper.GetOnlineDevice(_projectHandle))
            {
                return;
            }
            
            ClearCache();

            _onlineDevice = onlineDevice;
            _directoryService = _onlineDevice.CreateDirFunctionService();

            // Throws if the device cannot supply a directory service. By this point the caches are
            // already cleared and the new device is already stored.
            if (_directoryService == null)
            {
                throw new Exception($"Failed to create {nameof(IDirectoryFunctionService)}");
            }
        }

        /// <summary>
        /// Looks up a project by Id in the cache and returns null when it is not present.
        /// </summary>
        private FTLProject GetFtlProject(Guid ftlProjectId)
        {
            if (_ftlProjectsCache == null)
            {
                return null;
            }

            return _ftlProjectsCache.TryGetValue(ftlProjectId, out var ftlProject) ? ftlProject : null;
        }

        /// <summary>
        /// Linear search for the project whose variables file has this Id. A cancellation returns
        /// null, which callers treat the same as not found.
        /// </summary>
        private FTLProject GetFtlProjectByProjectVariables(Guid ftlProjectVariablesId, CancellationToken ct)
        {
            if (_ftlProjectsCache == null)
            {
                return null;
            }

            foreach (var kVp in _ftlProjectsCache)
            {
                if (ct.IsCancellationRequested)
                {
                    return null;
                }

                if (kVp.Value.FTLProjectVariables != null && kVp.Value.FTLProjectVariables.Id == ftlProjectVariablesId)
                {
                    return kVp.Value;
                }
            }
            return null;
        }


        /// <summary>
        /// Callers are expected to hold _projectsLock while this runs.
        /// </summary>
        private IReadOnlyList<FTLProject> _GetFtlProjects()
        {
            return _ftlProjectsCache.Values.ToList();
        }

        /// <summary>
        /// Builds the device directory that holds this robot's FTL projects, from the logic
        /// placeholder, the robot name and "ftl".
        /// </summary>
        private static string CreateFTLProjectPath(string robotName)
        {
            return FTLFileBase.CreatePath(
                FTLFileBase.PLC_LOGIC_PLACEHOLDER,
                robotName,
                "ftl"
            );
        }

        #region ElreVia support methods

        /// <summary>
        /// Lists the files in a project directory and keeps the .tid and .tip names. The matching
        /// is case-sensitive. The method is virtual, so a subclass can supply the listing.
        /// </summary>
        internal virtual async Task<IEnumerable<string>> GetFtlFullFileNamesAsync(string ftlProjectDirectoryName)
        {
            var files = await ElreViaFileHelper.GetFilesAsync(_directoryService, ftlProjectDirectoryName, false).ConfigureAwait(false);
            return files.Where((string file) => file.EndsWith(".tid") || file.EndsWith(".tip"));
        }

        /// <summary>
        /// Every .tid or .tip file except the project-variables file counts as a program file. For
        /// example, "main.tid" and "main.tip" are kept, while "proj_globalvars.tid" is excluded.
        /// </summary>
        private IEnumerable<string> GetFtlProgramFullFileNames(IEnumerable<string> ftlFileNames)
        {
            return ftlFileNames.Where(x => (x.EndsWith(".tid") || x.EndsWith(".tip")) && !x.EndsWith("_globalvars.tid"));
        }

        /// <summary>
        /// The project-variables file is the one ending in "_globalvars.tid".
        /// LoadFtlProjectContentAsync expects at most one per project directory.
        /// </summary>
        private IEnumerable<string> GetFtlProjectVariablesFileNames(IEnumerable<string> ftlFileNames)
        {
            return ftlFileNames.Where(x => x.EndsWith("_globalvars.tid"));
        }

        private Task<IEnumerable<string>> GetFtlProjectDirectoryNamesByRobotAsync(string robotName)
        {
            var ftlProjectsLocationDir = CreateFTLProjectPath(robotName);

            return GetFtlProjectDirectoryNamesByPathAsync(ftlProjectsLocationDir);
        }

        /// <summary>
        /// Only directories ending in ".tt" are treated as FTL projects.
        /// </summary>
        private async Task<IEnumerable<string>> GetFtlProjectDirectoryNamesByPathAsync(string ftlDirectoryPath)
        {
            var dirs = await ElreViaFileHelper.GetDirectoriesAsync(_directoryService, ftlDirectoryPath, true).ConfigureAwait(false);
            return dirs.Where(dir => dir.EndsWith(".tt")); 
        }

        /// <summary>
        /// Throws FileNotFoundException when the file does not exist on the device. If the device
        /// returns no info object, the metadata keeps its default values.
        /// </summary>
        internal virtual async Task<FTLFileMetaData> GetFileMetaInfoAsync(string fullFileName)
        {
            var fileMeta = new FTLFileMetaData();

            if (! await ElreViaFileHelper.FileExistsAsync(_directoryService, fullFileName).ConfigureAwait(false))
            {
                throw new FileNotFoundException(fullFileName);
            }

            var fileInfo = (IDirInfo3)await ElreViaFileHelper.GetFileInfoAsync(_directoryService, fullFileName).ConfigureAwait(false);
            if (fileInfo != null)
            {
                fileMeta.Creation = fileInfo.Creation;
                fileMeta.LastAccess = fileInfo.LastAccess;
                fileMeta.LastModification = fileInfo.LastModification;
                fileMeta.Size = GetSize(fileInfo);
            }

            return fileMeta;
        }

        /// <summary>
        /// Convert.ToUInt64 throws OverflowException if Size is a negative signed value.
        /// </summary>
        private static ulong GetSize(IDirInfo3 dirInfo)
        {
            return Convert.ToUInt64(dirInfo.Size);
        }

        /// <summary>
        /// Copies the device file into a host temporary file, reads it fully into a MemoryStream,
        /// and deletes the temporary file. A cancellation is reported with the same
        /// FileNotFoundException as a missing file. Stream.Null means the device read failed, and
        /// callers treat that value as failure.
        /// </summary>
        internal virtual async Task<Stream> GetFileContentAsync(string fullFileName, CancellationToken ct = default(CancellationToken))
        {
            if (! await ElreViaFileHelper.FileExistsAsync(_directoryService, fullFileName).ConfigureAwait(false)
                || ct.IsCancellationRequested)
            {
                throw new FileNotFoundException(fullFileName);
            }

            string fileOnHost;
            if (await GetFileAsync(fullFileName, out fileOnHost, ct).ConfigureAwait(false))
            {
                MemoryStream stream = new MemoryStream(File.ReadAllBytes(fileOnHost));
                File.Delete(fileOnHost);
                return stream;
            }
            return Stream.Null;
        }

        /// <summary>
        /// Async methods cannot have out parameters, so this method returns the task directly. The
        /// temporary file path is assigned synchronously before the read starts.
        /// </summary>
        private Task<bool> GetFileAsync(string targetFile, out string hostFile, CancellationToken ct = new CancellationToken())
        {
            hostFile = Path.GetTempFileName();
            return ElreViaFileHelper.ReadFileFromDeviceAsync(_onlineDevice, targetFile, hostFile, _onlineDevice.IsConnected, ct: ct);
        }

        /// <summary>
        /// Reuses the cached variables file that has the same path, or creates one owned by the
        /// project. With includeContent false, only this object is returned and no device access
        /// happens. With content, a missing file clears Content and MetaData and does not throw.
        /// </summary>
        private async Task<FTLFile> UpdateOrCreateFtlProjectVariablesAsync(string ftlProjectVariableFileName, FTLProject ftlProject, bool includeContent, CancellationToken ct = new CancellationToken())
        {
            var ftlProjectVariablesFile = _ftlProjectVariablesCache.FirstOrDefault(x => x.Value.Path.Equals(ftlProjectVariableFileName)).Value ?? new FTLFile(ftlProjectVariableFileName)
            {
                ParentDirectory = ftlProject
            };

            if (ct.IsCancellationRequested)
            {
                return ftlProjectVariablesFile;
            }

            if (includeContent)
            {
                FTLFileMetaData fileMetaInfo;
                try
                {
                    fileMetaInfo = await GetFileMetaInfoAsync(ftlProjectVariableFileName).ConfigureAwait(false);

                    if (fileMetaInfo == null)
                    {
                        ftlProjectVariablesFile.Content = null;
                        ftlProjectVariablesFile.MetaData = null;
                        return ftlProjectVariablesFile;
                    }
                }
                catch (FileNotFoundException)
                {
                    ftlProjectVariablesFile.Content = null;
                    ftlProjectVariablesFile.MetaData = null;

                    return ftlProjectVariablesFile;
                }

                // Compares against the project's current variables file, not the object found
                // above. The content is fetched again unless that file is initialized, its size
                // matches the device, it has metadata, and its last modification is at least the
                // device's. For example, a cached size of 120 with timestamp t1 against a device
                // size of 120 with a later t2 triggers a reload.
                if (!((ftlProject.FTLProjectVariables != null && ftlProject.FTLProjectVariables.IsContentDataInitialized)
                     && ftlProject.FTLProjectVariables.Size == fileMetaInfo?.Size
                     && ftlProject.FTLProjectVariables.MetaData != null
                     && ftlProject.FTLProjectVariables.MetaData.LastModification >= fileMetaInfo.LastModification))
                {
                    try
                    {
                        ftlProjectVariablesFile.Content = await GetFileContentAsync(ftlProjectVariableFileName, ct).ConfigureAwait(false);
                        if (ftlProjectVariablesFile.Content == Stream.Null)
                        {
                            ftlProjectVariablesFile.Content = null;
                            ftlProjectVariablesFile.MetaData = null;
                            return ftlProjectVariablesFile;
                        }

                    }
                    catch (FileNotFoundException)
                    {
                        // If the file disappears between the metadata read and the content read,
                        // the metadata is kept but the content is cleared.
                        ftlProjectVariablesFile.Content = null;
                        ftlProjectVariablesFile.MetaData = fileMetaInfo;
                        return ftlProjectVariablesFile;
                    }

                    ftlProjectVariablesFile.MetaData = fileMetaInfo;
                    // Marking the file as initialized lets the freshness check above skip the next
                    // read while nothing has changed on the device.
                    ftlProjectVariablesFile.IsContentDataInitialized = true;
                }
            }

            return ftlProjectVariablesFile;
        }

        /// <summary>
        /// Lists the robot's .tt project directories and loads each one that passes the name
        /// filter. The dictionary keyed by project Id means that two directories resolving to the
        /// same project Id would make Add throw.
        /// </summary>
        private async Task<IReadOnlyList<FTLProject>> UpdateOrCreateFtlProjectsAsync(IRobotObjectHandle robotObject, 
                                                                                    bool includeContent,
                                                                                    Func<string,bool> includeProjectsFilter = null,
                                                                                    bool includeProjectVariables = true,
                                                                                    Func<string, bool> includeProgramsFilter = null,
                                                                                    CancellationToken ct = new CancellationToken())
        {
            var ftlProjects = new Dictionary<Guid, FTLProject>();

            if (ct.IsCancellationRequested)
            {
                return ftlProjects.Values.ToList();
            }

            foreach (var ftlProjectDirectoryName in await GetFtlProjectDirectoryNamesByRobotAsync(robotObject.MetaObject.Name).ConfigureAwait(false))
            {
                if (ct.IsCancellationRequested)
                {
                    break;
                }

                var ftlProjectName = Path.GetFileNameWithoutExtension(ftlProjectDirectoryName);
                if (includeProjectsFilter == null || includeProjectsFilter.Invoke(ftlProjectName))
                {
                    // The project cache, program cache and variables cache are all updated inside
                    // this call.
                    var ftlProject = await LoadFtlProjectContentAsync(ftlProjectDirectoryName, robotObject.MetaObject.Name, includeContent, includeProjectVariables, includeProgramsFilter, ct: ct).ConfigureAwait(false);

                    ftlProjects.Add(ftlProject.Id, ftlProject);
                }
            }

            return ftlProjects.Values.ToList();
        }

        /// <summary>
        /// Reuses the cached project with this directory path, or creates one. It then syncs the
        /// project's variables file and program list with the files currently in the directory, and
        /// adds a new project to the cache. Callers are expected to hold _projectsLock.
        /// </summary>
        internal async Task<FTLProject> LoadFtlProjectContentAsync(string ftlProjectDirectoryName, string robotName, bool includeContent, bool includeProjectVariables = true, Func<string, bool> includeProgramsFilter = null, CancellationToken ct = new CancellationToken())
        {
            var ftlProgramsToRemove = new List<FTLProgram>();

            var ftlProject = _ftlProjectsCache.Values.FirstOrDefault(x => x.Path.Equals(ftlProjectDirectoryName)) ?? new FTLProject(ftlProjectDirectoryName, robotName);

            if (ct.IsCancellationRequested)
            {
                return ftlProject;
            }

            var fullFileNames = (await GetFtlFullFileNamesAsync(ftlProjectDirectoryName).ConfigureAwait(false)).ToList();

            if (includeProjectVariables)
            {
                // SingleOrDefault throws InvalidOperationException if the directory holds more
                // than one "_globalvars.tid" file.
                var fullProjectVariableFileName = GetFtlProjectVariablesFileNames(fullFileNames).SingleOrDefault();
                if (!string.IsNullOrWhiteSpace(fullProjectVariableFileName))
                {
                    try
                    {
                        var ftlProjectVariablesFile = await UpdateOrCreateFtlProjectVariablesAsync(fullProjectVariableFileName, ftlProject, includeContent, ct).ConfigureAwait(false);
                        _ftlProjectVariablesCache[ftlProjectVariablesFile.Id] = ftlProjectVariablesFile;
                        ftlProject.FTLProjectVariables = ftlProjectVariablesFile;
                    }
                    catch (FileNotFoundException)
                    {
                        ftlProject.FTLProjectVariables = null;
                    }
                }
                else if(ftlProject.FTLProjectVariables != null)
                {
                    _ftlProjectVariablesCache.Remove(ftlProject.FTLProjectVariables.Id);
                    ftlProject.FTLProjectVariables = null;
                }
            }
            else
            {
                ftlProject.FTLProjectVariables = null;
            }

            // Each tuple holds the program path without extension, the .tid path and the .tip
            // path.
            var ftlPrograms = CreateFilePairs(GetFtlProgramFullFileNames(fullFileNames));

            var fullProgramNames = ftlPrograms.ConvertAll(x => x.Item1);

            // Evicts cached programs under this directory whose names no longer match a file on
            // the device. ToList materializes the Ids first, so the dictionary is not modified
            // while it is being enumerated.
            foreach (var ftlProgramId in _ftlProgramsCache.Where(x => x.Value.Name.Contains(ftlProjectDirectoryName) && !fullProgramNames.Contains(x.Value.Name)).Select(x=>x.Value.Id).ToList())
            {
                _ftlProgramsCache.Remove(ftlProgramId);
            }

            foreach (var ftlProgram in ftlPrograms)
            {
                if (ct.IsCancellationRequested)
                {
                    break;
                }

                var programFileNameWithoutExt = Path.GetFileNameWithoutExtension(ftlProgram.Item1);

                if (includeProgramsFilter == null || includeProgramsFilter.Invoke(programFileNameWithoutExt))
                {
                    // Passes the .tid path. The program name is that path with the extension
                    // removed, which equals Item1, so the variables step below resolves to the
                    // same program object.
                    var ftlProgramTask = await UpdateOrCreateFtlProgramCodeFileAsync(null, ftlProgram.Item2, ftlProject, includeContent, ct).ConfigureAwait(false);

                    await UpdateOrCreateFtlProgramVariablesFileAsync(ftlProgramTask, ftlProgram.Item1, ftlProject, includeContent, ct).ConfigureAwait(false);

                    // Adds the program only when the project does not already hold one with this
                    // Id, so repeated loads do not duplicate it.
                    if (ftlProject.FTLPrograms.All(x => x.Id != ftlProgramTask.Id))
                    {
                        ftlProject.AddProgram(ftlProgramTask);
                    }
                    _ftlProgramsCache[ftlProgramTask.Id] = ftlProgramTask;
                }
                else
                {
                    // Programs rejected by the filter are still resolved, and with includeContent
                    // their code file is still read, so they can be detached from the project
                    // below.
                    var ftlProgramTask = await UpdateOrCreateFtlProgramCodeFileAsync(null, ftlProgram.Item2, ftlProject, includeContent, ct).ConfigureAwait(false);

                    ftlProgramsToRemove.Add(ftlProgramTask);
                }
            }

            // Any program on the project that has no entry in the program cache is dropped. This
            // includes the programs evicted above.
            var redundantPrograms = ftlProject.FTLPrograms.Where(p => !_ftlProgramsCache.ContainsKey(p.Id));
            ftlProject.RemovePrograms(redundantPrograms);

            // Filtered-out programs are detached from this project, but any entry they already
            // have in the program cache is left in place.
            ftlProject.RemovePrograms(ftlProgramsToRemove);

            if (!_ftlProjectsCache.ContainsKey(ftlProject.Id))
            {
                _ftlProjectsCache.Add(ftlProject.Id, ftlProject);
            }

            return ftlProject;
        }

        /// <summary>
        /// Groups program files by base name into code and variables pairs. When only one file of a
        /// pair exists, the other path is built next to it. For example, ".../p.tt/main.tid" alone
        /// gives Item1 ".../p.tt/main", Item2 ".../p.tt/main.tid" and Item3 ".../p.tt/main.tip". A
        /// null input returns null.
        /// </summary>
        private static List<Tuple<string, string, string>> CreateFilePairs(IEnumerable<string> programFullFileNames)
        {
            var enumerable = programFullFileNames as string[] ?? programFullFileNames?.ToArray();
            if (enumerable == null)
            {
                return null;
            }

            var result = new List<Tuple<string, string, string>>();
            var distinctFileNames = enumerable.Select(Path.GetFileNameWithoutExtension).Distinct();
            foreach (var fileName in distinctFileNames)
            {
                // The match requires a "/" before the base name and ignores case, so "xmain.tip"
                // is not paired with "main".
                var codeFile = enumerable.FirstOrDefault(x => x.EndsWith("/" + fileName + ".tip",
                    StringComparison.OrdinalIgnoreCase));
                var variablesFile = enumerable.FirstOrDefault(x => x.EndsWith("/" + fileName + ".tid",
                    StringComparison.OrdinalIgnoreCase));

                if (codeFile == null)
                {
                    // Path.Combine may insert a backslash, so backslashes are turned into forward
                    // slashes to match the device paths used in the lookups.
                    codeFile = Path.Combine(Path.GetDirectoryName(variablesFile) ?? "", fileName + ".tip").Replace('\\', '/');
                }

                if (variablesFile == null)
                {
                    variablesFile = Path.Combine(Path.GetDirectoryName(codeFile) ?? "", fileName + ".tid").Replace('\\', '/');
                }

                result.Add(new Tuple<string, string, string>(Path.ChangeExtension(codeFile, null), variablesFile, codeFile));
            }

            return result;
        }

        /// <summary>
        /// Evicts every cached project whose Id is not in projectsToRemain. Depending on the flags,
        /// its variables file and programs are evicted too. ToList is needed because the dictionary
        /// is modified inside the loop.
        /// </summary>
        private void CleanUpProjectsCache(IEnumerable<FTLProject> projectsToRemain, bool cleanUpProgramsCache, bool cleanUpProjectVariablesCache)
        {
            foreach (var projectToRemove in _ftlProjectsCache.Where(p => projectsToRemain.All(x => x.Id != p.Key)).ToList())
            {
                if (cleanUpProjectVariablesCache && projectToRemove.Value.FTLProjectVariables != null)
                {
                    _ftlProjectVariablesCache.Remove(projectToRemove.Value.FTLProjectVariables.Id);
                }

                if (cleanUpProgramsCache)
                {
                    foreach (var ftlProgramId in projectToRemove.Value.FTLPrograms)
                    {
                        _ftlProgramsCache.Remove(ftlProgramId.Id);
                    }
                }

                _ftlProjectsCache.Remove(projectToRemove.Key);
            }
        }

        /// <summary>
        /// Refreshes the program's .tip file, named from the program's extension-less path. A
        /// missing device file clears CodeFile and returns true. A null metadata result or a failed
        /// read (Stream.Null) clears CodeFile and returns false. A null program or a cancellation
        /// returns false.
        /// </summary>
        private async Task<bool> UpdateOrCreateFtlProgramCodeFileAsync(FTLProgram programToUpdate, CancellationToken ct = new CancellationToken())
        {
            if (programToUpdate == null
                || ct.IsCancellationRequested)
            {
                return false;
            }

            var fullCodeFileName = $"{programToUpdate.Name}.tip";

            var codeFile = programToUpdate.CodeFile ?? new FTLFile(fullCodeFileName)
            {
                ParentDirectory = programToUpdate.ParentDirectory
            };

            FTLFileMetaData fileMetaInfo;
            try
            {
                fileMetaInfo = await GetFileMetaInfoAsync(fullCodeFileName).ConfigureAwait(false);

                if (fileMetaInfo == null)
                {
                    programToUpdate.CodeFile = null;
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                programToUpdate.CodeFile = null;
                return true;
            }

            // Same freshness rule as for variables files: the content is read again unless it is
            // initialized with metadata, the same size, and a cached timestamp no older than the
            // device's.
            if (!(codeFile.IsContentDataInitialized && codeFile.MetaData != null
                                                    && codeFile.Size == fileMetaInfo.Size
                                                    && codeFile.MetaData.LastModification >=
                                                    fileMetaInfo.LastModification))
            {
                try
                {
                    codeFile.Content = await GetFileContentAsync(fullCodeFileName, ct).ConfigureAwait(false);
                    if (codeFile.Content == Stream.Null)
                    {
                        programToUpdate.CodeFile = null;
                        return false;
                    }
                }
                catch (FileNotFoundException)
                {
                    programToUpdate.CodeFile = null;
                    return true;
                }

                codeFile.MetaData = fileMetaInfo;
                codeFile.IsContentDataInitialized = true;
            }

            // A fresh file needs no device read, but it is still assigned here so a newly created
            // FTLFile becomes the program's code file.
            programToUpdate.CodeFile = codeFile;

            return true;
        }

        /// <summary>
        /// Mirror of the code-file refresh for the program's .tid file, with the same return
        /// values: true for a missing file, false for null metadata, a failed read, a null program
        /// or a cancellation.
        /// </summary>
        private async Task<bool> UpdateOrCreateFtlProgramVariablesFileAsync(FTLProgram programToUpdate, CancellationToken ct = new CancellationToken())
        {
            if (programToUpdate == null
                || ct.IsCancellationRequested)
            {
                return false;
            }

            var fullVariablesFileName = $"{programToUpdate.Name}.tid";

            var variablesFile = programToUpdate.VariablesFile ?? new FTLFile(fullVariablesFileName)
            {
                ParentDirectory = programToUpdate.ParentDirectory
            };

            FTLFileMetaData fileMetaInfo;
            try
            {
                fileMetaInfo = await GetFileMetaInfoAsync(fullVariablesFileName).ConfigureAwait(false);

                if (fileMetaInfo == null)
                {
                    programToUpdate.VariablesFile = null;
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                programToUpdate.VariablesFile = null;
                return true;
            }

            if (!(variablesFile.IsContentDataInitialized && variablesFile.MetaData != null
                  && variablesFile.Size == fileMetaInfo.Size
                  && variablesFile.MetaData.LastModification >= fileMetaInfo.LastModification))
            {
                try
                {
                    variablesFile.Content = await GetFileContentAsync(fullVariablesFileName, ct).ConfigureAwait(false);
                    if (variablesFile.Content == Stream.Null)
                    {
                        programToUpdate.VariablesFile = null;
                        return false;
                    }
                }
                catch (FileNotFoundException)
                {
                    programToUpdate.VariablesFile = null;
                    return true;
                }

                variablesFile.MetaData = fileMetaInfo;
                variablesFile.IsContentDataInitialized = true;
            }

            programToUpdate.VariablesFile = variablesFile;

            return true;
        }

        /// <summary>
        /// Both files are always attempted, in order, before their results are combined. A false
        /// from the code-file step does not skip the variables-file step.
        /// </summary>
        private async Task<bool> UpdateOrCreateFtlProgramContentAsync(FTLProgram programToUpdate, CancellationToken ct = new CancellationToken())
        {
            if (programToUpdate == null
                || ct.IsCancellationRequested)
            {
                return false;
            }

            var updateProgramCodeFileSuccess = await UpdateOrCreateFtlProgramCodeFileAsync(programToUpdate, ct).ConfigureAwait(false);
            var updateProgramVariablesFileSuccess = await UpdateOrCreateFtlProgramVariablesFileAsync(programToUpdate, ct).ConfigureAwait(false);

            return updateProgramCodeFileSuccess && updateProgramVariablesFileSuccess;
        }

        /// <summary>
        /// Resolves the program, reusing it if supplied or found in the cache, and refreshes its
        /// code file only when content is requested. The boolean result of that refresh is
        /// discarded.
        /// </summary>
        private async Task<FTLProgram> UpdateOrCreateFtlProgramCodeFileAsync(FTLProgram existingProgram, string ftlProgramFullFileName, FTLProject ftlProject, bool includeContent, CancellationToken ct = new CancellationToken())
        {
            var ftlProgram = GetCachedOrCreateFtlProgram(existingProgram, ftlProgramFullFileName, ftlProject);

                
            if (ct.IsCancellationRequested)
            {
                return ftlProgram;
            }

            if (includeContent)
            {
                await UpdateOrCreateFtlProgramCodeFileAsync(ftlProgram, ct).ConfigureAwait(false);
            }

            return ftlProgram;
        }

        /// <summary>
        /// Same pattern as the code-file overload, but for the variables file. The boolean result
        /// of the refresh is discarded here as well.
        /// </summary>
        private async Task<FTLProgram> UpdateOrCreateFtlProgramVariablesFileAsync(FTLProgram existingProgram, string ftlProgramFullFileName, FTLProject ftlProject, bool includeContent, CancellationToken ct = new CancellationToken())
        {
            var ftlProgram = GetCachedOrCreateFtlProgram(existingProgram, ftlProgramFullFileName, ftlProject);

            if (ct.IsCancellationRequested)
            {
                return ftlProgram;
            }

            if (includeContent)
            {
                await UpdateOrCreateFtlProgramVariablesFileAsync(ftlProgram, ct).ConfigureAwait(false);
            }

            return ftlProgram;
        }

        /// <summary>
        /// Prefers the supplied program, then a cached program with the same extension-less name,
        /// then a new program owned by ftlProject. A new program is not cached here;
        /// LoadFtlProjectContentAsync stores it in the program cache.
        /// </summary>
        private FTLProgram GetCachedOrCreateFtlProgram(FTLProgram existingProgram, string ftlProgramFullFileName, FTLProject ftlProject)
        {
            return existingProgram ?? _ftlProgramsCache.FirstOrDefault(x => x.Value.Name.Equals(Path.ChangeExtension(ftlProgramFullFileName, null))).Value ?? new FTLProgram
            {
                Name = Path.ChangeExtension(ftlProgramFullFileName, null),
                ParentDirectory = ftlProject
            };
        }

        #endregion

    }
}
