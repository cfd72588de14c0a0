/*
 * Archives the primary project, or only the items chosen in ArchiveOptionsView, into a caller's
 * stream, and extracts such an archive using the options in DearchiveOptionsView. Both operations
 * run their work through ElreVia.Singleton.InvokeBackgroundAsync, using an archive service created
 * from a fixed component GUID. Exceptions from the archive work are caught and shown as error
 * messages instead of reaching the caller's task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ProjectArchive;
using Zallevia.ElreVia.Contract;
using Zallevia.FunctionTool.ElreViaService.Properties;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Service to archive and dearchive all or a subset of the project.
    /// </summary>
    public class ArchiveService : IArchiveService2
    {
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        public ArchiveService()
        {
            this.ArchiveOptionsView = new ArchiveOptionsView();
            this.DearchiveOptionsView  = new DearchiveOptionsView();
        }

        /// <summary>
        /// View including the archive options (which parts should be archived)
        /// </summary>
        public ArchiveOptionsView ArchiveOptionsView { get; }

        Zallevia.ElreVia.Contract.View.IArchiveOptionsView IArchiveService.ArchiveOptionsView => this.ArchiveOptionsView;

        public DearchiveOptionsView DearchiveOptionsView { get; }

        Zallevia.ElreVia.Contract.View.IDearchiveOptionsView IArchiveService.DearchiveOptionsView => this.DearchiveOptionsView;

        /// <summary>
        /// Shorthand for archiving only the selected items: no project file, no additional files
        /// and no comment.
        /// </summary>
        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        public async Task Archive(Stream archiveStream)
        {
            await this.Archive(false, null, null, archiveStream);
        }

        /// <summary>
        /// Writes to archiveStream only when there is something to put in it, meaning at least one
        /// selected item or the project file itself. For example, with an empty ArchiveOptions and
        /// includeProjectFile false, the stream is left untouched and only a debug line is logged.
        /// </summary>
        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        public async Task Archive(bool includeProjectFile, string[] additionalFiles, string comment, Stream archiveStream)
        {
            await ElreVia.Singleton.InvokeBackgroundAsync(
                () =>
                {
                    try
                    {
                        _3S.ElreVia.Core.IProject iProject = APEnvironment.Engine?.Projects?.PrimaryProject;

                        // Without a primary project the body returns at once, so neither an
                        // archive nor the finished log line is written.
                        if (iProject == null)
                        {
                            return;
                        }

                        int primaryProjectHandle = iProject.Handle;
                        IProjectArchiveService5 projectArchiveManager = ComponentManager.Singleton.CreateInstance<IProjectArchiveService5>(new Guid("F23B52AD-F5EC-4785-BC13-F1FB7F998DB5"));

                        // Uses the list as filled by ArchiveOptionsView.Init; it is not refreshed
                        // here.
                        var itemsToArchive = ArchiveOptionsView.ArchiveOptions;
                        if (itemsToArchive.Count > 0 || includeProjectFile)
                        {
                            projectArchiveManager.CreateArchiveFile(primaryProjectHandle, includeProjectFile, itemsToArchive, additionalFiles, comment, archiveStream);
                        }
                        else
                        {
                            _logger.Debug($"{nameof(ArchiveService)}.{nameof(this.Archive)}() no archive file created because there is nothing to archive");
                        }
                    }
                    catch (Exception exception)
                    {
                        ElreVia.Singleton.Invoke(() => ElreVia.Singleton.Frame.MessageService.Error(string.Format(Resources.ElreVia_UnableToArchive, exception.Message)));
                    }

                    _logger.Debug($"{nameof(ArchiveService)}.{nameof(this.Archive)}() finished");
                });
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        public async Task Dearchive(Stream archiveStream, string projectPath)
        {
            await ElreVia.Singleton.InvokeBackgroundAsync(
                () =>
                {
                    // Decided before projectPath is replaced, so the finally block deletes only a
                    // path this method made up and never a caller's project.
                    var createdTempFile = string.IsNullOrWhiteSpace(projectPath);
                    try
                    {
                        if (createdTempFile)
                        {
                            // use a temporary project path so the extracted resources end up next to it and not next to the unknown primary project path
                            projectPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.project");
                        }

                        IProjectArchiveService5 projectArchiveManager = ComponentManager.Singleton.CreateInstance<IProjectArchiveService5>(new Guid("F23B52AD-F5EC-4785-BC13-F1FB7F998DB5"));

                        // Items named in DearchiveOptionsView.DearchiveOptions are extracted next
                        // to projectPath, and ExtractNotifyHandler.Default answers the extractor's
                        // prompts without asking the user.
                        projectArchiveManager.ExtractArchiveFile(archiveStream, projectPath, DearchiveOptionsView.DearchiveOptions, null, ExtractNotifyHandler.Default);
                    }
                    catch (Exception exception)
                    {
                        // Extraction failures end here, so the returned task completes and the
                        // user sees the formatted message instead.
                        ElreVia.Singleton.Invoke(() => ElreVia.Singleton.Frame.MessageService.Error(string.Format(Resources.ElreVia_UnableToDearchive, exception.Message)));
                    }
                    finally
                    {
                        // Runs whether extraction succeeded or failed; the existence check covers
                        // runs where nothing was written at the temporary path.
                        if (createdTempFile && File.Exists(projectPath))
                        {
                            InvokeHelper.SafeInvoke(() => File.Delete(projectPath));
                        }
                    }

                    _logger.Debug($"{nameof(ArchiveService)}.{nameof(this.Dearchive)}() finished");
                });
        }

        /// <summary>
        /// Answers extraction prompts automatically: existing items and files are always
        /// overwritten, and any reported error becomes an InvalidOperationException whose message
        /// is the item or file, a colon and the reason; if it reaches Dearchive, its catch shows
        /// that text.
        /// </summary>
        private class ExtractNotifyHandler : IExtractProjectArchiveNotifyHandler
        {
            /// <summary>
            /// Holds no state, so one shared instance serves every extraction; the private
            /// constructor keeps it the only one.
            /// </summary>
            public static readonly ArchiveService.ExtractNotifyHandler Default = new ExtractNotifyHandler();

            private ExtractNotifyHandler()
            {
            }

            public PromptOverwriteResult PromptOverwrite(string stItemOrFile, string stAdditionalText)
            {
                return PromptOverwriteResult.ACTION_OVERWRITE;
            }

            public PromptErrorResult PromptError(string itemOrFile, string reason)
            {
                throw new InvalidOperationException(itemOrFile + ": " + reason);
            }
        }
    }
}
