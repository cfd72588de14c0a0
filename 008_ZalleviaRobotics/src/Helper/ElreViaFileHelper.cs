/*
 * Wraps a device directory service and an online device in task-based helpers that query, list,
 * create and delete remote files and directories, and that move a file to or from the device.
 * Listing goes through GetDirectoryInfosAsync, whose entries are classified by FileFlag and
 * DirectoryFlag and stripped of "." and ".." by GetFilteredDirInfos. The existence checks, the
 * recursive listings and the recursive delete all build on that listing and join paths with
 * DirectorySeparator. The two transfer methods share one shape: connect when asked, begin the
 * device operation, poll its wait handle every 10 ms while reporting progress through a dispatched
 * progress callback, then disconnect, finish the progress, close the stream and end the operation
 * in a finally block.
 */
namespace Zallevia.Robotics.Helper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Online;
    using Zallevia.Robotics.Resources;

    public static class ElreViaFileHelper
    {
        /// <summary>
        /// Flag value that marks a file entry in an IDirInfo listing; these fields are not
        /// readonly, so changing one alters how every method here classifies entries.
        /// </summary>
        internal static uint FileFlag = 0;
        internal static uint DirectoryFlag = 2;
        /// <summary>
        /// Splits paths in CreateDirectoryAsync and joins parent and child in the listing and
        /// delete methods, so "logs" and "a.txt" become "logs/a.txt".
        /// </summary>
        internal static char DirectorySeparator = '/';

        /// <summary>
        /// Checks if directory [true] or not [false].
        /// </summary>
        internal static async Task<bool> DirectoryExistsAsync(IDirectoryFunctionService directoryFunctionService, string targetDirectoryName)
        {
            var dirInfos = await GetDirectoryInfosAsync(directoryFunctionService, targetDirectoryName).ConfigureAwait(false);
            // A directory counts as existing when its own listing holds a "." entry flagged as a
            // directory; a null listing gives false, while exceptions from the listing call reach
            // the caller.
            return dirInfos?.Any(x => x.Flag == DirectoryFlag && x.Name == ".") ?? false;
        }

        /// <summary>
        /// Checks if file [true] or not [false].
        /// </summary>
        internal static async Task<bool> FileExistsAsync(IDirectoryFunctionService directoryFunctionService, string targetFileName)
        {
            var fileInfo = await GetFileInfoAsync(directoryFunctionService, targetFileName).ConfigureAwait(false);
            // GetFileInfoAsync returns non-null only when the parent listing holds a file-flagged
            // entry with the same name.
            return fileInfo != null;
        }

        /// <summary>
        /// Writes the stream to targetFileName on the device and returns true when the operation
        /// finished without cancellation or user abort. A null device returns false at once, and a
        /// null stream becomes an empty MemoryStream. The stream is closed in the finally block, so
        /// the caller must not reuse it.
        /// </summary>
        internal static async Task<bool> WriteFileToDeviceAsync(IOnlineDevice3 onlineDevice, Stream file, string targetFileName, bool alreadyConnected, CancellationToken ct = default(CancellationToken))
        {
            // These live outside the Task.Run delegate so the finally block and the final return
            // can read what the delegate set.
            bool downloadSuccessful = false;
            IProgressCallback progressCallback = null;
            IFileDownload2 fileDownload = null;
            IAsyncResult asyncResult = null;
            if (onlineDevice == null)
            {
                return downloadSuccessful;
            }

            if (file == null)
            {
                file = new MemoryStream();
            }

            await Task.Run(async () =>
            {
                // The same owner object is passed to SharedDisconnect in the finally block;
                // neither call happens when alreadyConnected is true.
                var connectionOwner = new object();
                bool canceled = false;
                try
                {
                    if (!alreadyConnected)
                    {
                        onlineDevice.SharedConnect(connectionOwner);
                    }

                    fileDownload = onlineDevice.CreateFileDownload(file, targetFileName) as IFileDownload2;
                    // When the device gives no IFileDownload2, the return still passes through
                    // finally, which disconnects and closes the stream; asyncResult stays null, so
                    // the result stays false.
                    if (fileDownload == null)
                    {
                        canceled = true;
                        return;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        canceled = true;
                        return;
                    }

                    // Read before the transfer starts and used as the divisor for the percentage,
                    // e.g. 500 of 2000 bytes sent reports 25.
                    var bytesTotal = file.Length;
                    asyncResult = fileDownload.BeginDownload(true, null, null);
                    // Waits until the dispatched setup has run, so progressCallback is either set
                    // or left null (no engine) before the loop reads it.
                    await Task.Factory.FromAsync(ElreViaHelper.DispatchAsync(() =>
                    {
                        progressCallback = APEnvironment.Engine?.StartLengthyOperation();
                        progressCallback?.NextTask(string.Format(Resources.FileDownloadProgressText, targetFileName), (int)bytesTotal, "byte(s)");
                    }), _ => { }).ConfigureAwait(false);

                    // Each 10 ms timeout checks the token, reads the progress and reports it; the
                    // loop ends once the wait handle signals completion.
                    while (!asyncResult.AsyncWaitHandle.WaitOne(10, false))
                    {
                        if (ct.IsCancellationRequested)
                        {
                            canceled = true;
                            return;
                        }

                        long bytesSent;
                        long bytesReceived;
                        DownloadProgress downloadProgress;
                        fileDownload.GetProgress(asyncResult, out downloadProgress, out bytesSent, out bytesReceived);
                        if (progressCallback != null)
                        {
                            // Uploading and Erasing show "Initializing", Downloading shows a
                            // percentage, and Resetting sets the result to true on its own, apart
                            // from the check in the finally block.
                            switch (downloadProgress)
                            {
                                case DownloadProgress.Uploading:
                                case DownloadProgress.Erasing:
                                {
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            progressCallback.TaskProgress("Initializing");
                                        }).ConfigureAwait(false);
                                        break;
                                }

                                case DownloadProgress.Downloading:
                                {
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            progressCallback.TaskProgress("Download", (int)(bytesSent / (double)bytesTotal * 100.0));
                                        }).ConfigureAwait(false);
                                        break;
                                }

                                case DownloadProgress.Resetting:
                                {
                                    downloadSuccessful = true;
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            progressCallback.TaskProgress("Finishing");
                                        }).ConfigureAwait(false);
                                        break;
                                }
                            }

                            // A user abort in the progress display cancels the device operation;
                            // polling continues until the handle signals, and canceled keeps
                            // finally from marking success.
                            if (progressCallback.Aborting)
                            {
                                canceled = true;
                                fileDownload.CancelDownload(asyncResult);
                            }
                        }
                    }

                    // The empty end handler only waits for completion; EndDownload is called later
                    // in the finally block.
                    await Task.Factory.FromAsync(asyncResult, _ => { }).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // The error is shown through the engine's message service, then thrown as a
                    // plain Exception whose message embeds the original one; finally runs before
                    // it leaves.
                    canceled = true;
                    await ElreViaHelper.DispatchAsync(() =>
                    {
                        APEnvironment.Engine?.MessageService?.Error(ex.Message);
                    }).ConfigureAwait(false);

                    throw new Exception($"Source transfer to device failed: {ex.Message}");
                }
                finally
                {
                    // Covers the early returns taken on cancellation after the operation began,
                    // which left the device operation running.
                    if (ct.IsCancellationRequested && asyncResult != null)
                    {
                        fileDownload?.CancelDownload(asyncResult);
                        canceled = true;
                    }

                    // Disconnect failures are swallowed so the progress finish, stream close and
                    // EndDownload still run.
                    try
                    {
                        if (!alreadyConnected && onlineDevice.IsConnected)
                        {
                            onlineDevice.SharedDisconnect(connectionOwner);
                        }
                    }
                    catch
                    {
                    }

                    await ElreViaHelper.DispatchAsync(() =>
                    {
                        progressCallback?.Finish();
                    }).ConfigureAwait(false);

                    file.Close();
                    // Success needs an operation that was started, has completed and was not
                    // canceled; EndDownload is called whenever one was started, whatever the
                    // outcome.
                    if (fileDownload != null && asyncResult != null)
                    {
                        if (asyncResult.IsCompleted && !canceled)
                        {
                            downloadSuccessful = true;
                        }

                        fileDownload.EndDownload(asyncResult);
                    }
                }
            }, ct).ConfigureAwait(false);

            return downloadSuccessful;
        }

        /// <summary>
        /// Reads targetFileName from the device into a local file at hostFullFileName, with the
        /// same connect, poll and cleanup steps as WriteFileToDeviceAsync. The token is not given
        /// to Task.Run here, so it is only checked inside the delegate.
        /// </summary>
        internal static async Task<bool> ReadFileFromDeviceAsync(IOnlineDevice3 onlineDevice, string targetFileName, string hostFullFileName, bool alreadyConnected, CancellationToken ct = default(CancellationToken))
        {
            bool uploadSuccessful = false;
            FileStream file = null;
            if (onlineDevice == null)
            {
                return uploadSuccessful;
            }

            IProgressCallback progressCallback = null;

            IFileUpload2 fileUpload = null;
            IAsyncResult asyncResult = null;

            await Task.Run(async () =>
            {
                var connectionOwner = new object();
                bool canceled = false;
                try
                {
                    if (!alreadyConnected)
                    {
                        onlineDevice.SharedConnect(connectionOwner);
                    }

                    // FileMode.Create creates or truncates the local file before the upload object
                    // exists, so a rejected or failed upload leaves an empty or partial file
                    // behind.
                    file = new FileStream(hostFullFileName, FileMode.Create);
                    fileUpload = onlineDevice.CreateFileUpload(file, targetFileName) as IFileUpload2;
                    if (fileUpload == null)
                    {
                        canceled = true;
                        return;
                    }

                    if (ct.IsCancellationRequested)
                    {
                        canceled = true;
                        return;
                    }

                    asyncResult = fileUpload.BeginUpload(true, null, null);
                    await Task.Factory.FromAsync(ElreViaHelper.DispatchAsync(() =>
                    {
                        progressCallback = APEnvironment.Engine?.StartLengthyOperation();
                        progressCallback?.NextTask(string.Format(Resources.FileUploadProgressText, targetFileName, hostFullFileName), (int)file.Length, "byte(s)");
                    }), _ => { }).ConfigureAwait(false);
                    // This is the local stream's length at this moment, after the upload has begun
                    // writing into it, and it serves as the divisor for the percentage below.
                    var bytesTotal = file.Length;

                    while (!asyncResult.AsyncWaitHandle.WaitOne(10, false))
                    {
                        if (ct.IsCancellationRequested)
                        {
                            canceled = true;
                            return;
                        }

                        long bytesReceived;
                        long bytesReported;
                        UploadProgress uploadProgress;
                        fileUpload.GetProgress(asyncResult, out uploadProgress, out bytesReceived, out bytesReported);
                        if (progressCallback != null)
                        {
                            switch (uploadProgress)
                            {
                                case UploadProgress.Erasing:
                                case UploadProgress.Uploading:
                                    {
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            progressCallback.TaskProgress("Initializing", 0);
                                        }).ConfigureAwait(false);
                                        break;
                                    }

                                case UploadProgress.Downloading:
                                    {
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            // Percentage of bytesReceived over bytesTotal, e.g.
                                            // 300 of 1200 reports 25.
                                            progressCallback.TaskProgress("Upload", (int)(bytesReceived / (double)bytesTotal * 100.0));
                                        }).ConfigureAwait(false);
                                        break;
                                    }

                                case UploadProgress.Resetting:
                                    {
                                        uploadSuccessful = true;
                                        await ElreViaHelper.DispatchAsync(() =>
                                        {
                                            progressCallback.TaskProgress("Finishing", 0);
                                        }).ConfigureAwait(false);
                                        break;
                                    }
                            }

                            if (progressCallback.Aborting)
                            {
                                canceled = true;
                                fileUpload.CancelUpload(asyncResult);
                            }
                        }
                    }

                    await Task.Factory.FromAsync(asyncResult, _ => { }).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    // Same reporting and wrapping as the write path, with a message naming the
                    // transfer direction.
                    canceled = true;
                    await ElreViaHelper.DispatchAsync(() =>
                    {
                        APEnvironment.Engine?.MessageService?.Error(ex.Message);
                    }).ConfigureAwait(false);

                    throw new Exception($"Source transfer from device failed: {ex.Message}");
                }
                finally
                {
                    if (ct.IsCancellationRequested && asyncResult != null)
                    {
                        canceled = true;
                        fileUpload?.CancelUpload(asyncResult);
                    }

                    try
                    {
                        if (!alreadyConnected && onlineDevice.IsConnected)
                        {
                            onlineDevice.SharedDisconnect(connectionOwner);
                        }
                    }
                    catch
                    {
                    }

                    await ElreViaHelper.DispatchAsync(() =>
                    {
                        progressCallback?.Finish();
                    }).ConfigureAwait(false);

                    // Null-conditional because the FileStream constructor may have thrown before
                    // file was assigned.
                    file?.Close();
                    if (fileUpload != null && asyncResult != null)
                    {
                        if (asyncResult.IsCompleted && !canceled)
                        {
                            uploadSuccessful = true;
                        }

                        fileUpload.EndUpload(asyncResult);
                    }
                }
            }).ConfigureAwait(false);

            return uploadSuccessful;
        }

        /// <summary>
        /// Runs the Begin/End pair on a pool thread and turns any exception into false. With a null
        /// service both calls are skipped and the result is true.
        /// </summary>
        internal static Task<bool> DeleteDirectoryAsync(IDirectoryFunctionService directoryFunctionService, string targetDirectory)
        {
            return Task.Run(() =>
            {
                try
                {
                    var asyncResult = directoryFunctionService?.BeginDeleteDir(null, null, targetDirectory);
                    directoryFunctionService?.EndDeleteDir(asyncResult);
                    return true;
                }
                catch
                {
                    return false;
                }
            });
        }

        internal static Task<bool> DeleteFileAsync(IDirectoryFunctionService directoryFunctionService, string targetFileName)
        {
            return Task.Run(() =>
            {
                try
                {
                    // A null name returns false before any service call; a null service, as in
                    // DeleteDirectoryAsync, skips the calls and returns true.
                    if (targetFileName == null)
                    {
                        return false;
                    }

                    var asyncResult = directoryFunctionService?.BeginDeleteFile(null, null, targetFileName);
                    directoryFunctionService?.EndDeleteFile(asyncResult);
                    return true;
                }
                catch
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Creates each missing level of the path from left to right. Splitting drops empty
        /// segments, so "/a//b/" yields "a" then "a/b" and a leading separator is lost. A path of
        /// separators only returns false, and a null path throws before any task starts.
        /// </summary>
        internal static Task<bool> CreateDirectoryAsync(IDirectoryFunctionService directoryFunctionService, string targetDirectory)
        {
            var splitPath = targetDirectory.Split(new[] { DirectorySeparator }, StringSplitOptions.RemoveEmptyEntries);
            if (splitPath.Length == 0)
            {
                return Task.FromResult(false);
            }

            return Task.Run(async () =>
            {
                try
                {
                    var currentPath = new StringBuilder(string.Empty);
                    foreach (var path in splitPath)
                    {
                        // The separator goes only between segments, never before the first one.
                        if (!string.IsNullOrWhiteSpace(currentPath.ToString()))
                        {
                            currentPath.Append(DirectorySeparator);
                        }

                        currentPath.Append(path);
                        if (directoryFunctionService == null)
                        {
                            return false;
                        }

                        var exists = await DirectoryExistsAsync(directoryFunctionService, currentPath.ToString()).ConfigureAwait(false);
                        // The existence check still runs for every level, but creation is skipped
                        // when the first segment is exactly "$PlcLogic$".
                        if (!currentPath.ToString().Equals("$PlcLogic$") && !exists)
                        {
                            try
                            {
                                directoryFunctionService.CreateDirectory(currentPath.ToString());
                            }
                            catch (Exception)
                            {
                                // A failed create stops the walk and returns false; levels created
                                // earlier remain on the device.
                                return false;
                            }
                        }
                    }

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Deletes a directory's contents depth-first and then the directory itself. The results of
        /// the file and subdirectory deletes are ignored; the return reflects only the final
        /// DeleteDirectoryAsync, or false for a null service, a null listing or cancellation.
        /// Cancellation is checked before each entry and before the final delete, so it can leave a
        /// partly emptied tree.
        /// </summary>
        internal static async Task<bool> DeleteDirectoriesRecursivelyAsync(IDirectoryFunctionService directoryFunctionService, string dirPath, CancellationToken ct = default(CancellationToken))
        {
            if (directoryFunctionService == null)
            {
                return await Task.FromResult(false).ConfigureAwait(false);
            }

            var dirInfos = await GetDirectoryInfosAsync(directoryFunctionService, dirPath).ConfigureAwait(false);
            if (dirInfos == null)
            {
                return await Task.FromResult(false).ConfigureAwait(false);
            }

            foreach (var dirInfo in GetFilteredDirInfos(dirInfos))
            {
                if (ct.IsCancellationRequested)
                {
                    return await Task.FromResult(false).ConfigureAwait(false);
                }

                // E.g. "root" and "x.txt" give "root/x.txt"; entries with any flag other than the
                // file or directory flag are skipped.
                var name = $"{dirPath}{DirectorySeparator}{dirInfo.Name}";
                if (dirInfo.Flag == FileFlag)
                {
                    await DeleteFileAsync(directoryFunctionService, name).ConfigureAwait(false);
                }
                else if (dirInfo.Flag == DirectoryFlag)
                {
                    await DeleteDirectoriesRecursivelyAsync(directoryFunctionService, name, ct).ConfigureAwait(false);
                }
            }

            if (ct.IsCancellationRequested)
            {
                return await Task.FromResult(false).ConfigureAwait(false);
            }

            return await DeleteDirectoryAsync(directoryFunctionService, dirPath).ConfigureAwait(false);
        }

        private static IReadOnlyList<IDirInfo> GetFilteredDirInfos(IEnumerable<IDirInfo> dirInfos)
        {
            // Removing the self and parent entries keeps the recursive walks from revisiting the
            // same directory or climbing to its parent.
            return dirInfos.Where(dirInfo => dirInfo.Name != "." && dirInfo.Name != "..").ToList();
        }

        /// <summary>
        /// Runs the Begin/End pair on a pool thread and passes true as the last Begin argument.
        /// Nothing is caught here, so a null service or a failing call faults the returned task and
        /// the exception surfaces at the caller's await.
        /// </summary>
        internal static Task<IDirInfo[]> GetDirectoryInfosAsync(IDirectoryFunctionService directoryFunctionService, string targetPath)
        {
            return Task.Run(() =>
            {
                var asyncResult = directoryFunctionService.BeginGetDirectoryInfos(null, null, targetPath, true);
                return directoryFunctionService.EndGetDirectoryInfo(asyncResult);
            });
        }

        internal static async Task<IDirInfo> GetFileInfoAsync(IDirectoryFunctionService directoryFunctionService, string targetFileName)
        {
            // Splits the path with System.IO.Path into parent and name, then looks in the parent
            // listing for a file-flagged entry with that name; a bare name gives an empty parent.
            var pathFile = Path.GetDirectoryName(targetFileName);
            targetFileName = Path.GetFileName(targetFileName);
            var dirInfos = await GetDirectoryInfosAsync(directoryFunctionService, pathFile).ConfigureAwait(false);
            var result = dirInfos?.FirstOrDefault(x => x.Flag == FileFlag && x.Name == targetFileName);
            return result;
        }

        /// <summary>
        /// Returns full file paths joined with DirectorySeparator, in listing order, with a
        /// subdirectory's files inserted where that directory appears; a null service or null
        /// listing gives an empty list.
        /// </summary>
        internal static async Task<IEnumerable<string>> GetFilesAsync(IDirectoryFunctionService directoryFunctionService, string targetPath, bool recursive)
        {
            var fileList = new List<string>();
            if (directoryFunctionService == null)
            {
                return fileList;
            }

            var dirInfos = await GetDirectoryInfosAsync(directoryFunctionService, targetPath).ConfigureAwait(false);
            if (dirInfos == null)
            {
                return fileList;
            }

            var filteredDirInfos = GetFilteredDirInfos(dirInfos);
            foreach (var dirInfo in filteredDirInfos)
            {
                var fullPath = $"{targetPath}{DirectorySeparator}{dirInfo.Name}";
                if (dirInfo.Flag == FileFlag)
                {
                    fileList.Add(fullPath);
                }
                else if (dirInfo.Flag == DirectoryFlag && recursive)
                {
                    var filesFromSubDirs = await GetFilesAsync(directoryFunctionService, fullPath, true).ConfigureAwait(false);
                    fileList.AddRange(filesFromSubDirs);
                }
            }

            return fileList;
        }

        internal static async Task<IEnumerable<string>> GetDirectoriesAsync(IDirectoryFunctionService directoryFunctionService, string targetPath, bool recursive)
        {
            var directories = new List<string>();
            if (directoryFunctionService == null)
            {
                return directories;
            }

            var dirInfos = await GetDirectoryInfosAsync(directoryFunctionService, targetPath).ConfigureAwait(false);
            if (dirInfos == null)
            {
                return directories;
            }

            var filteredDirInfos = GetFilteredDirInfos(dirInfos);
            foreach (var dirInfo in filteredDirInfos)
            {
                // As long as the two flag values differ, this condition reduces to Flag ==
                // DirectoryFlag.
                if (dirInfo.Flag != FileFlag && dirInfo.Flag == DirectoryFlag)
                {
                    var fullPath = $"{targetPath}{DirectorySeparator}{dirInfo.Name}";
                    directories.Add(fullPath);
                    // The parent is added before its descendants, so recursive results come in
                    // pre-order, e.g. "a/x", "a/x/y", "a/z".
                    if (recursive)
                    {
                        var subDirs = await GetDirectoriesAsync(directoryFunctionService, fullPath, true).ConfigureAwait(false);
                        directories.AddRange(subDirs);
                    }
                }
            }

            return directories;
        }
    }
}
