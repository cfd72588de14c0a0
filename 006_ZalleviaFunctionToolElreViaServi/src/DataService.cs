/*
 * Keeps ElreVia project files in a private temporary folder and moves them between that folder and
 * tool data sets. Construction deletes files older than 30 days under the shared base folder,
 * removes empty old ELREVIA folders and creates a fresh ELREVIA_ folder for this instance. Load
 * writes incoming data sets as files into that folder and opens the project from them. Save has
 * the project manager write the project, then wraps the matching files as data sets in a
 * transaction and removes the ones loaded earlier that it no longer finds. SetProjectName, Save,
 * Load and Reset run through ElreVia.Singleton.InvokeAsyncIfRequired, and each first calls
 * EnsureProjectFolderExists, which stops the work after disposal and recreates a vanished folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using _3S.ElreVia.ProjectArchive;
using _3S.ElreVia.Core.Components;
using Zallevia.ElreVia.Contract.View;
using static Zallevia.FunctionTool.ElreViaService.Commands.CustomCommands;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Zallevia.ToolData.Contract;
using Zallevia.ToolSuite.SDK.Threading;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class DataService : IToolDataService1, IToolDataService, IDisposable
    {
        #region Fields

        /// <summary>
        /// Data sets from the last Load or Save, keyed by Identifier; null before the first one and
        /// after Reset. Save removes from the transaction each of these whose key it no longer
        /// produces.
        /// </summary>
        private Dictionary<string, IDataSet> _loadedDataSets = null;
        /// <summary>
        /// Used at construction, and SetProjectName maps a null or blank name to it.
        /// </summary>
        private const string DefaultProjectName = "Untitled";

        /// <summary>
        /// Backs IsSaveRequired, whose setter raises IsSaveRequiredChanged only when this value
        /// changes.
        /// </summary>
        private bool _isSaveRequired;
        /// <summary>
        /// Load assigns this field directly, which skips the setter's log line.
        /// </summary>
        private string _projectName;
        private static readonly Log _logger = new Log("ElreViaDataService");

        #region Access critical regions

        /// <summary>
        /// Name passed to CriticalRegion. Init and the folder recreation in
        /// EnsureProjectFolderExists run inside that region whenever it exists.
        /// </summary>
        const string ElreViaMutexName = @"{9E2C239B-A8A9-4287-84A4-C1ECB083A8BE}";
        /// <summary>
        /// Null when creating the region failed, and again after Dispose; callers then run the same
        /// work without it.
        /// </summary>
        private CriticalRegion _elreviaMutex;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// ProjectName is set before Init, so the first Save or Load already has a name. If
        /// creating the CriticalRegion throws, the error is logged as fatal and Init runs without
        /// the region, so construction does not fail.
        /// </summary>
        internal DataService()
        {
            ProjectName = DefaultProjectName;

            try
            {
                _elreviaMutex = new CriticalRegion(ElreViaMutexName);
            }
            catch (Exception exception)
            {
                _logger.Fatal(() => $"DataService(): exception occurred when creating elrevia mutex - '{exception.Message}'");
            }

            if (_elreviaMutex != null)
            {
                _elreviaMutex?.Invoke(s => Init());
            }
            else
            {
                Init();
            }
        }
        #endregion


        #region Init

        /// <summary>
        /// Sweeps the shared base folder before making this instance's own folder. Old files are
        /// deleted first, so an old ELREVIA folder that the sweep empties can be removed in the
        /// same pass.
        /// </summary>
        private void Init()
        {
            bool exists = Directory.Exists(BaseFolder);

            // When the base folder is missing, both arrays are empty and only CreateProjectFolder
            // runs; Directory.CreateDirectory then creates the base folder too.
            var elreViaFolder = exists ? Directory.GetDirectories(BaseFolder, "ELREVIA*") : new string[0];

            // Only top-level files of each folder are swept; nested subfolders are not entered.
            var cleanupFolders = exists ? elreViaFolder.Concat(new[] { BaseFolder }).ToArray() : new string[0];

            var oldFileTimeout = TimeSpan.FromDays(30);

            foreach (var folder in cleanupFolders)
            {
                var files = Directory.GetFiles(folder);
                foreach (var file in files)
                {
                    // Age is judged by creation time, so a file created 31 days ago is deleted
                    // even if it was written yesterday.
                    if (DateTime.Now - File.GetCreationTime(file) > oldFileTimeout)
                    {
                        // We are interested in files older than 30 days.
                        _logger.Debug(() => $@"Cleanup old file '{file}'");
                        DeleteFile(file);
                    }
                }
            }

            foreach (var projectFolder in elreViaFolder)
            {
                try
                {
                    // A folder is removed only when it is both empty and older than 30 days, so a
                    // recently created folder is kept. A failure is logged and the sweep continues
                    // with the next folder.
                    if (Directory.EnumerateFileSystemEntries(projectFolder).Any() == false &&
                        DateTime.Now - Directory.GetCreationTime(projectFolder) > oldFileTimeout)
                    {
                        // It is an empty folder, it looks like a leftover from a crashed ELREVIA, that we can safely delete.
                        Directory.Delete(projectFolder);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(() => $@"Cleanup of directory '{projectFolder}' failed: '{ex.Message}'");
                }
            }

            CreateProjectFolder();
            _logger.Info(() => $@"DataService(): created project folder '{ProjectFolder}'");
        }

        #endregion
        /// <summary>
        /// We need to make sure the file is not locked by anything else.
        /// Files that are known to stay locked for a long time are retried
        /// at a fixed interval before giving up.
        /// </summary>
        /// <param name="path">file path to delete</param>
        static void DeleteFile(string path)
        {
            // Example: for a .compileinfo file, GetRetryCount gives 60000 / 2000 = 30. That allows
            // up to 31 attempts with 2 s sleeps between them, about 60 s in all. Any other file
            // gets 0 and a single attempt, whose failure is only logged.
            int sleepInterval = 2000;
            int numFileChecks = GetRetryCount(path, sleepInterval);

            // A missing file counts as success. The post-decrement tests the count before it
            // shrinks, so with 0 the first failure logs and gives up.
            while (true)
            {
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception exception)
                {
                    if (numFileChecks-- <= 0)
                    {
                        _logger.Error(() => $"Deleting file '{path}' failed: '{exception.Message}'");
                        break;
                    }

                    // Sleep blocks the calling thread for the whole retry span, so deleting a
                    // locked .compileinfo file can hold up the caller for about a minute.
                    Thread.Sleep(sleepInterval);
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Returns how many extra attempts DeleteFile may make after a failure, with interval in
        /// milliseconds. Names ending in .compileinfo, in any case, get a 60000 ms budget; all
        /// others get 0. Integer division means an interval above 60000 also yields 0.
        /// </summary>
        internal static int GetRetryCount(string path, int interval)
        {
            if (path.EndsWith(".compileinfo", StringComparison.InvariantCultureIgnoreCase))
            {
                // always wait 60 sec because compilcators sometimes keep lock on .compileinfo for a very long time
                return 60000 / interval;
            }
            return 0;
        }

        #region Properties

        /// <summary>
        /// Lives under the user's temp path and is shared by every instance; Init sweeps it, and
        /// each project folder is created inside it.
        /// </summary>
        public string BaseFolder { get; } = Path.Combine(Path.GetTempPath(), "Zallevia Automation Suite");

        #endregion

        #region IToolDataService

        #region CopyToAsync

        /// <summary>
        /// Hands back an already completed task holding an empty sequence; no data sets are
        /// produced.
        /// </summary>
        public Task<IEnumerable<IDataSet>> CopyToAsync()
        {
            return Task.FromResult(Array.Empty<IDataSet>().AsEnumerable());
        }

        #endregion

        #region SetProjectName

        /// <summary>
        /// Renames the working project: it saves the project under the new name through the project
        /// manager, then deletes the files that existed before, except ~u files. The body does
        /// nothing after disposal, and nothing when the name is unchanged after a blank name has
        /// been mapped to Untitled.
        /// </summary>
        public void SetProjectName(string projectName)
        {
            ElreVia.Singleton.InvokeAsyncIfRequired(() =>
            {
                if (_disposed) return;
                if (!EnsureProjectFolderExists()) return;

                if (string.IsNullOrWhiteSpace(projectName))
                {
                    projectName = DefaultProjectName;
                }

                if (ProjectName == projectName)
                {
                    // Nothin to do
                    return;
                }

                // The old file list is read before saving, so files that the save writes under the
                // new name are not among those deleted. Names containing ~u are kept.
                var oldFiles = Directory.GetFiles(ProjectFolder).Where(f => !f.Contains("~u"));

                var fullNewProjectFilename = Path.Combine(ProjectFolder, projectName);
                var allUsersFilePath = $"{fullNewProjectFilename}-AllUsers.opt";
                var userFilePath = $"{fullNewProjectFilename}-{Environment.UserName}-{Environment.UserDomainName}.opt";
                // The length check uses the longer of the two .opt paths, because the
                // user-specific one grows with the user and domain names.
                var maxPathLength = Math.Max(allUsersFilePath.Length, userFilePath.Length);
                
                // Example: if the longer path is 262 characters, 7 characters are cut from the end
                // of the name. Only the name is shortened, never the folder part.
                if (maxPathLength > 255)
                {
                    var remainingFilenameLength = maxPathLength - 255;
                    projectName = projectName.Substring(0, projectName.Length - remainingFilenameLength);
                    _logger.Fatal(() => $"Maximum path length exceeded! Cutting ELREVIA project name to '{projectName}'");
                }

                // We need to save it under the new name first
                var oldName = ProjectName;
                // ProjectName must already hold the new name when SaveProject runs; oldName is
                // captured beforehand so the project manager gets both names.
                ProjectName = projectName;
                if (ElreVia.Singleton.ProjectManager.IsProjectOpen)
                {
                    ElreVia.Singleton.ProjectManager.SaveProject(oldName, ProjectName);
                }

                // The old files are deleted whether or not a project was open and saved.
                foreach (var oldFile in oldFiles)
                {
                    DeleteFile(oldFile);
                }
            });
        }
        #endregion
        #region SaveAsync

        public Task SaveAsync(ITransaction transaction)
        {
            return ElreVia.Singleton.InvokeAsyncIfRequired(() => Save(transaction));
        }

        /// <summary>
        /// Writes the open project to disk under ProjectName, then fills the transaction. Data sets
        /// are gathered only when ProjectName.project exists in the folder. Otherwise none are
        /// added, and every data set loaded earlier is removed from the transaction.
        /// </summary>
        private void Save(ITransaction transaction)
        {
            _logger.Info($"{nameof(DataService)}.{nameof(Save)}()");

            if (!EnsureProjectFolderExists())
            {
                return;
            }

            ElreVia.Singleton.ProjectManager.SaveProject(ProjectName, ProjectName);

            var projectFilePath = GetProjectPath();

            var dataSetsByIdentifier = new Dictionary<string, IDataSet>();

            if (File.Exists(projectFilePath))
            {
                // Get all DataSets for (open) project files
                // project file = ProjectName.project
                // optionally user files = ProjectName-<user>-<domain>.opt ProjectName-localSettings.opt
                // optionally group files = ProjectName-AllUsers.opt
                // no temporary file, because already saved above (ProjectName~u.proj)
                var files = Directory.GetFiles(ProjectFolder);

                foreach (var file in files)
                {
                    var filename = Path.GetFileName(file);

                    // A file is taken when its name contains ProjectName anywhere, ignoring case,
                    // and has no ~u. For project Line1 this takes Line1.project and
                    // Line1-AllUsers.opt. Dictionary.Add throws if two data sets share an
                    // Identifier.
                    if (filename.IndexOf(ProjectName, StringComparison.InvariantCultureIgnoreCase) >= 0
                        && !filename.Contains("~u"))
                    {
                        var dataSet = new FileDataSet(file);
                        dataSetsByIdentifier.Add(dataSet.Identifier, dataSet);
                    }
                }

                // These two data sets are added only together with a project file. Load reads data
                // sets named TypeDisplayNameOverrides.json and DisabledObjectCommands.json from
                // their streams instead of writing them to files.
                var typeDisplayNameOverrideDataSet = new TypeDisplayNameOverrideDataSet();
                dataSetsByIdentifier.Add(typeDisplayNameOverrideDataSet.Identifier, typeDisplayNameOverrideDataSet);

                var disabledObjectCommandsDataSet = new DisabledObjectCommandsDataSet();
                dataSetsByIdentifier.Add(disabledObjectCommandsDataSet.Identifier, disabledObjectCommandsDataSet);
            }

            foreach (var dataSet in dataSetsByIdentifier.Values)
            {
                transaction.AddDataSet(dataSet);
            }

            // Example: after loading Old.project and renaming to New, Old.project is still in
            // _loadedDataSets but not in the new set, so it is removed from the transaction.
            if (_loadedDataSets != null)
            {
                var removeDataSetInfos = _loadedDataSets.Where(dataSetInfo => !dataSetsByIdentifier.ContainsKey(dataSetInfo.Key));

                foreach (var removeDataSetInfo in removeDataSetInfos)
                {
                    transaction.RemoveDataSet(removeDataSetInfo.Value);
                }
            }

            // The new set becomes the baseline for the next Save. IsSaveRequired follows the
            // primary project's Dirty flag and is false when there is no primary project.
            _loadedDataSets = dataSetsByIdentifier;
            IsSaveRequired = APEnvironment.Engine.Projects.PrimaryProject?.Dirty ?? false;

            _logger.Info($"{nameof(DataService)}.{nameof(Save)}() finished");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set by CreateProjectFolder. EnsureProjectFolderExists keeps this same path when it has
        /// to recreate the folder.
        /// </summary>
        public string ProjectFolder { get; private set; }

        public string ProjectName
        {
            get { return _projectName; }
            // Logs only real changes; assigning the current name does nothing.
            private set
            {
                if (value == ProjectName)
                {
                    return;
                }

                _projectName = value;
                _logger.Info(() => $"ProjectName = '{ProjectName}'");
            }
        }

        /// <summary>
        /// Path of the main project file, ProjectName.project inside ProjectFolder. Save gathers
        /// data sets only when this file exists.
        /// </summary>
        public string GetProjectPath()
        {
            return Path.Combine(ProjectFolder, ProjectName + ".project");
        }

        #endregion


        #region PasteFromAsync

        /// <summary>
        /// Completes at once without reading the given data sets.
        /// </summary>
        public Task PasteFromAsync(IEnumerable<IDataSet> dataToPasteFronClipboard)
        {
            return Task.CompletedTask;
        }
        #endregion

        #region LoadAsync

        /// <summary>
        /// Load is started first and its outcome kept in task. The caller gets that task only once
        /// ElreVia has reached DVPInterfaceInitialized. Before that state a completed task is
        /// returned, so a failure of Load is not passed on.
        /// </summary>
        public Task LoadAsync(IEnumerable<IDataSet> dataSetsToLoad)
        {
            Task task;
            try
            {
                task = ElreVia.Singleton.InvokeAsyncIfRequired(() => Load(dataSetsToLoad));
            }
            catch (Exception exception)
            {
                // Load ran on this thread: its error goes to the returned task, as it does when it is dispatched
                task = Task.FromException(exception);
            }

            if (ElreVia.Singleton.State >= Zallevia.ElreVia.Contract.ElreViaState.DVPInterfaceInitialized)
            {
                return task;
            }
            return Task.CompletedTask;
        }


        /// <summary>
        /// Replaces the working project with the given data sets. It closes the current project,
        /// empties the folder, writes each non-JSON data set as a file named by its Identifier,
        /// opens the project and applies the two JSON data sets. The project is the first data set
        /// whose Identifier ends in .project. Without one, an error is shown, disabled object
        /// commands are cleared and an empty project is created.
        /// </summary>
        private void Load(IEnumerable<IDataSet> dataSetsToLoad)
        {
            if (!EnsureProjectFolderExists())
            {
                return;
            }

            var dataSets = dataSetsToLoad.ToArray();

            // These two identifiers are read directly from their streams further down, so they are
            // never written to the folder.
            var dataSetsToWriteToFile = dataSets.Where(ds =>
                ds.Identifier != "TypeDisplayNameOverrides.json" &&
                ds.Identifier != "DisabledObjectCommands.json").ToArray();

            var projectIdentifier = dataSetsToWriteToFile.FirstOrDefault(ds => ds.Identifier.EndsWith(".project"))?.Identifier;

            try
            {
                _logger.Info(() => $"{nameof(DataService)}.{nameof(Load)}(project = '{ProjectName}') enter");

                // close existing project. In case we already have a dirty project open, this will not save it.
                ElreVia.Singleton.ProjectManager.CloseProject();

                // The folder is emptied before writing, so no file of the previous project is
                // present when OpenProject runs.
                DeleteTempFiles();

                // store the data sets to replace the loaded ones on transaction saving
                _loadedDataSets = dataSets.ToDictionary(ds => ds.Identifier);

                // The ToDictionary call above throws on duplicate identifiers, and the outer catch
                // logs and rethrows that error. Example: Line1.project gives the project name
                // Line1.
                if (projectIdentifier != null)
                {
                    // extract project name
                    var projectName = projectIdentifier.Remove(projectIdentifier.Length - ".project".Length);

                    foreach (var ds in dataSetsToWriteToFile)
                    {
                        var dataSetName = ds.Identifier;

                        var newFileName = Path.Combine(ProjectFolder, dataSetName);
                        try
                        {
                            // The full path must start with the project folder plus a separator;
                            // an identifier such as ..\Other.project resolves outside it and is
                            // skipped with an error log.
                            if (!IsPathInsideFolder(ProjectFolder, newFileName))
                            {
                                _logger.Error(() => $"{nameof(DataService)}.{nameof(Load)}(): Data set '{dataSetName}' does not resolve to a file inside '{ProjectFolder}', skipped");
                                continue;
                            }

                            using (var fileStream = ds.CreateDataStream())
                            {
                                // FileMode.Create truncates an existing file, and both positions
                                // are reset so the whole source stream is copied from its start.
                                // An error for one file is shown to the user, and the loop goes on
                                // with the next one.
                                using (var cachedFile = File.Open(newFileName, FileMode.Create))
                                {
                                    _logger.Info(() => $"Creating new file '{newFileName}'");
                                    fileStream.Position = 0;
                                    cachedFile.Position = 0;
                                    fileStream.CopyTo(cachedFile);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            ElreVia.Singleton.Frame.MessageService.Error(exception.Message);
                        }
                    }

                    // newProjectName keeps the name the service had before this load. The field is
                    // then set to the loaded name without going through the setter.
                    var newProjectName = ProjectName;
                    _projectName = projectName;

                    var disabledObjectCommandsFile = dataSets.FirstOrDefault(ds => ds.Identifier == "DisabledObjectCommands.json");
                    // Disabled object commands are applied before OpenProject, while type display
                    // names are applied only after a project is open.
                    if (disabledObjectCommandsFile != null)
                    {
                        using (var stream = disabledObjectCommandsFile.CreateDataStream())
                        {
                            ElreVia.Singleton.CommandManager.DeserializeDisabledObjectCommands(stream);
                        }
                    }

                    ElreVia.Singleton.ProjectManager.OpenProject();
                    // On a user cancel, the handler command runs and the flag is reset for the
                    // next open. Load then returns without creating a project or reading type
                    // display names.
                    if (ElreVia.Singleton.ProjectManager.IsProjectOpenCanceledByUser)
                    {
                        UserCanceledOpenProjectCommand.Execute(Array.Empty<string>());
                        ElreVia.Singleton.ProjectManager.IsProjectOpenCanceledByUser = false;
                        _logger.Info(() => $"{nameof(DataService)}.{nameof(Load)}(project = '{ProjectName}') canceled by user");
                        return;
                    }

                    // An encrypted project that failed to open is handled like a cancel. Any other
                    // failure shows a message and falls through to CreateProject below.
                    if (ElreVia.Singleton.ProjectManager.IsProjectOpen == false)
                    {
                        if (ElreVia.Singleton.ProjectManager.IsProjectEncrypted == true)
                        {
                            IncorrectPasswordEncryptedProjectCommand.Execute(Array.Empty<string>());
                            ElreVia.Singleton.ProjectManager.IsProjectOpenCanceledByUser = false;
                            _logger.Info(() => $"{nameof(DataService)}.{nameof(Load)}(project = '{ProjectName}') canceled by user");
                            return;
                        }
                        else
                        {
                            _logger.Error(() => $"{nameof(DataService)}.{nameof(Load)}(): Opening the project {ProjectName} failed for an unknown reason!");
                            ElreVia.Singleton.Frame.MessageService.Error(Resources.ElreVia_NewProjectWillBeCreated);
                        }
                    }

                    // Example: a service named Untitled loads Line1.project, and
                    // SetProjectName("Untitled") then saves the opened project as Untitled and
                    // deletes the Line1 files.
                    if (projectName != newProjectName)
                    {
                        // We are exporting with new project name, so we need to set it.
                        SetProjectName(newProjectName);
                    }
                }
                else
                {
                    _logger.Error(() => $"{nameof(DataService)}.{nameof(Load)}(): No project found in datasets!");
                    ElreVia.Singleton.Frame.MessageService.Error(Regex.Unescape(Resources.ElreVia_NoProjectToLoad));
                    ElreVia.Singleton.CommandManager.ClearDisabledObjectCommands();
                }

                // Reached after a failed open, or when no project data set was given, so that a
                // project is open before the type display names are applied.
                if (ElreVia.Singleton.ProjectManager.IsProjectOpen == false)
                {
                    ElreVia.Singleton.ProjectManager.CreateProject();
                }

                // Deserialize the type display names
                var typeDisplayNameDataSet = dataSets.FirstOrDefault(ds =>
                    ds.Identifier == "TypeDisplayNameOverrides.json");
                if (typeDisplayNameDataSet != null)
                {
                    using (var stream = typeDisplayNameDataSet.CreateDataStream())
                    {
                        ElreVia.Singleton.ProjectManager.ProjectStructure.DeserializeTypeDisplayNameOverrides(stream);
                    }
                }

                _logger.Info(() => $"{nameof(DataService)}.{nameof(Load)}(project = '{ProjectName}') finished");
            }
            catch (Exception exception)
            {
                // Every failure in the load is logged with the project name and rethrown to the
                // caller.
                _logger.Error(() => $"{nameof(DataService)}.{nameof(Load)}(project = '{ProjectName}'): Error when loading project: '{exception.Message}'");
                throw;
            }
        }
        #endregion

        #region ResetAsync

        public Task ResetAsync()
        {
            return ElreVia.Singleton.InvokeAsyncIfRequired(Reset);
        }

        /// <summary>
        /// Closes the project and empties the folder. It forgets the loaded data sets, so the next
        /// Save removes none, and then starts a new empty project.
        /// </summary>
        private void Reset()
        {
            if (!EnsureProjectFolderExists())
            {
                return;
            }

            _logger.Info($"{nameof(DataService)}.{nameof(Reset)}()");
            ElreVia.Singleton.ProjectManager.CloseProject();
            DeleteTempFiles();
            _loadedDataSets = null;
            ElreVia.Singleton.ProjectManager.CreateProject();
            _logger.Info($"{nameof(DataService)}.{nameof(Reset)}() finished");
        }

        #endregion

        /// <summary>
        /// Deletes every top-level file of ProjectFolder, whatever its project name or age, through
        /// DeleteFile and its retries; it does not check the folder or disposal first.
        /// </summary>
        public void DeleteTempFiles()
        {
            _logger.Debug($"{nameof(DataService)}.{nameof(DeleteTempFiles)}()");

            foreach (var file in Directory.GetFiles(ProjectFolder))
            {
                _logger.Debug(() => $@"Deleting file '{file}'");
                DeleteFile(file);
            }

            _logger.Debug($"{nameof(DataService)}.{nameof(DeleteTempFiles)}() finished");
        }

        public void DeleteCurrentProjectFiles()
        {
            DeleteProjectFiles(ProjectName);
        }

        /// <summary>
        /// Deletes top-level files whose names start with projectName, so for Line1 both
        /// Line1.project and Line1-AllUsers.opt are removed; a null name deletes nothing.
        /// </summary>
        public void DeleteProjectFiles(string projectName)
        {
            _logger.Debug($"{nameof(DataService)}.{nameof(DeleteProjectFiles)}()");

            if (projectName == null)
            {
                return;
            }

            foreach (var file in Directory.GetFiles(ProjectFolder, projectName + "*", SearchOption.TopDirectoryOnly))
            {
                _logger.Debug(() => $@"Deleting file '{file}'");
                DeleteFile(file);
            }

            _logger.Debug($"{nameof(DataService)}.{nameof(DeleteProjectFiles)}() finished");
        }

        private static bool IsPathInsideFolder(string folder, string path)
        {
            // A trailing separator is added before the prefix test, so a sibling such as
            // ELREVIA_1234abcd2 does not count as inside ELREVIA_1234abcd. Both paths are made
            // absolute first, which resolves .. segments, and case is ignored.
            var folderPath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Names are ELREVIA_ plus the first 8 characters of a new GUID, which are hex digits, so
        /// MakeValidFileName leaves them unchanged.
        /// </summary>
        private string GenerateProjectFolderName() => Path.Combine(BaseFolder, "ELREVIA_" + MakeValidFileName(Guid.NewGuid().ToString().Substring(0, 8)));

        /// <summary>
        /// Replaces each character listed by Path.GetInvalidFileNameChars with an underscore; on
        /// Windows, a:b becomes a_b.
        /// </summary>
        internal static string MakeValidFileName(string stFileName)
        {
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                stFileName = stFileName.Replace(invalidChar, '_');
            }

            return stFileName;
        }

        /// <summary>
        /// A null ProjectFolder gets a generated name, and a name whose folder already exists is
        /// replaced until a free one is found. A non-null name whose folder is missing is kept,
        /// which is how EnsureProjectFolderExists recreates the same folder.
        /// </summary>
        private void CreateProjectFolder()
        {
            while (ProjectFolder == null)
            {
                ProjectFolder = GenerateProjectFolderName();
            }

            while (Directory.Exists(ProjectFolder))
            {
                ProjectFolder = GenerateProjectFolderName();
            }

            Directory.CreateDirectory(ProjectFolder);
        }

        #endregion

        #region IToolRemoteObjectService

        public bool IsSaveRequired
        {
            get { return _isSaveRequired; }
            set
            {
                // The event fires only on a real change and carries the new value.
                if (_isSaveRequired == value)
                {
                    // No change
                    return;
                }

                _logger.Debug(() => string.Format("{0}.{1} = <{2}>", nameof(DataService), nameof(IsSaveRequired), value));
                _isSaveRequired = value;
                InvokeHelper.SafeInvoke(() =>
                {
                    IsSaveRequiredChanged?.Invoke(this, new SaveRequiredEventArgs
                    {
                        IsSaveRequired = IsSaveRequired
                    });
                }, null, null);
            }
        }
        public event EventHandler<SaveRequiredEventArgs> IsSaveRequiredChanged;

        #endregion

        /// <summary>
        /// Returns false only after disposal. A missing folder is logged, recreated inside the
        /// CriticalRegion when there is one, and true is returned.
        /// </summary>
        private bool EnsureProjectFolderExists()
        {
            if (_disposed)
            {
                _logger.Error($@"{nameof(DataService)}.{nameof(EnsureProjectFolderExists)}: data service already disposed!");
                return false;
            }
            if (Directory.Exists(ProjectFolder))
            {
                return true;
            }

            _logger.Error($@"{nameof(DataService)}.{nameof(EnsureProjectFolderExists)}: '{ProjectFolder}' does not exist anymore!");

            if (_elreviaMutex != null)
            {
                _elreviaMutex.Invoke(s => { CreateProjectFolder(); });
            }
            else
            {
                CreateProjectFolder();
            }

            return true;
        }

        #region Disposing

        /// <summary>
        /// Set by Dispose. SetProjectName and EnsureProjectFolderExists check it, so work that runs
        /// after disposal does nothing.
        /// </summary>
        bool _disposed;

        /// <summary>
        /// The cleanup is handed to ElreVia.Singleton.InvokeAsyncIfRequired, and _disposed is set
        /// right after that call, so operations queued later see the service as disposed. The
        /// cleanup closes the project, deletes its files, removes the folder when nothing is left
        /// in it and disposes the CriticalRegion. With disposing false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    ElreVia.Singleton.InvokeAsyncIfRequired(() =>
                    {
                        ElreVia.Singleton.ProjectManager.CloseProject();
                        DeleteTempFiles();

                        if (Directory.EnumerateFileSystemEntries(ProjectFolder).Any() == false)
                        {
                            _logger.Info(() => $@"{nameof(DataService)}.{nameof(Dispose)}(bool): deleting project folder '{ProjectFolder}'");
                            Directory.Delete(ProjectFolder);
                        }

                        _elreviaMutex?.Dispose();
                        _elreviaMutex = null;
                    });

                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            // A second call finds _disposed already set and does nothing.
            Dispose(true);
        }
        #endregion
    }
}
