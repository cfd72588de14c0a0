using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Core;
using log4net.Util;

namespace Zallevia.FunctionTool.ElreVia.Logging
{
    /// <summary>
    /// Appender that adds a DateTime string with the specified DatePattern to the filename
    /// when the file is opened.
    /// Optionally deletes backup files to keep the number of files <= MaxBackups.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This appender will add a DateTime string, with the specified DatePattern, to the filename when file is opened.
    /// It also supports deleting older files keeping the number of backups <= MaxBackups.
    /// </para>
    /// </remarks>
    public class RollingSessionFileAppender : FileAppender
    {
        private static readonly Type DeclaringType = typeof (RollingSessionFileAppender);
        private string _mScheduledFilename;
        private readonly DateTime _mNow;
        private bool _mPreserveLogFileNameExtension;
        private string _mBaseFileName;
        public string DatePattern { get; set; } = ".yyyy-MM-dd_HH-mm-ss-fff";

        public RollingSessionFileAppender()
        {
            _mNow = DateTime.Now;
            base.AppendToFile = false;
        }

        public int MaxBackups { get; set; }

        protected override void OpenFile(string fileName, bool append)
        {
            lock (this)
            {
                fileName = GetNextOutputFileName(fileName);
                _mScheduledFilename = fileName;
                base.OpenFile(fileName, false);
            }
        }

        protected string GetNextOutputFileName(string fileName)
        {
            fileName = fileName.Trim();
            fileName = CombinePath(fileName, _mNow.ToString(DatePattern,   DateTimeFormatInfo.InvariantInfo));
            return fileName;
        }

        private void RemoveOutDatedBackups()
        {
            string fullLogFileName;
            using (this.SecurityContext.Impersonate(this))
            {
                fullLogFileName = Path.GetFullPath(_mBaseFileName);
            }
            string directoryOfLogFile;
            using (this.SecurityContext.Impersonate(this))
            {
                directoryOfLogFile = Path.GetDirectoryName(fullLogFileName);
                if (Directory.Exists(directoryOfLogFile))
                {
                    var logFileName = Path.GetFileName(fullLogFileName);
                    var fileInfos = Directory
                        .GetFiles(directoryOfLogFile, GetWildcardPatternForFile(logFileName), SearchOption.TopDirectoryOnly)
                        .Select((Func<string, FileInfo>)(f => new FileInfo(f)))
                        .OrderByDescending((Func<FileInfo, DateTime>)(i => i.CreationTime)).ToList();
                    for (int index = MaxBackups; index < fileInfos.Count; ++index)
                        DeleteFile(fileInfos[index]);
                }
            }
            LogLog.Debug(DeclaringType, "Searched for existing files in [" + directoryOfLogFile + "]");
        }

        private string GetWildcardPatternForFile(string baseFileName)
        {
            if (_mPreserveLogFileNameExtension)
            {
                return Path.GetFileNameWithoutExtension(baseFileName) + "*" + Path.GetExtension(baseFileName);
            }
            return baseFileName + "*.log";
        }

        public override void ActivateOptions()
        {
            if (this.SecurityContext == null)
                this.SecurityContext = SecurityContextProvider.DefaultProvider.CreateSecurityContext((object) this);
            using (this.SecurityContext.Impersonate((object) this))
            {
                this.File = FileAppender.ConvertToFullPath(this.File.Trim());
                _mBaseFileName = this.File;
            }
            if (_mScheduledFilename == null)
            {
                _mScheduledFilename = CombinePath(File, _mNow.ToString(DatePattern, DateTimeFormatInfo.InvariantInfo));
            }
            RemoveOutDatedBackups();
            base.ActivateOptions();
        }

        private string CombinePath(string path1, string path2)
        {
            return path1 + path2 + ".log";
        }

        protected bool FileExists(string path)
        {
            using (this.SecurityContext.Impersonate((object) this))
                return System.IO.File.Exists(path);
        }

        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        protected void DeleteFile(FileInfo fileInfo)
        {
            if (!this.FileExists(fileInfo.FullName))
                return;
            string str1 = fileInfo.FullName;
            string str2 = fileInfo.FullName + "." + (object) Environment.TickCount + ".DeletePending";
            try
            {
                using (this.SecurityContext.Impersonate((object)this))
                    System.IO.File.Move(fileInfo.FullName, str2);
                str1 = str2;
            }
            catch (Exception ex)
            {
                LogLog.Debug(DeclaringType, "Exception while moving file to be deleted [" + fileInfo.FullName + "] -> [" + str2 + "]", ex);
            }
            try
            {
                using (this.SecurityContext.Impersonate((object)this))
                    System.IO.File.Delete(str1);
                LogLog.Debug(DeclaringType, "Deleted file [" + fileInfo.FullName + "]");
            }
            catch (Exception ex)
            {
                if (str1 == fileInfo.FullName)
                    this.ErrorHandler.Error("Exception while deleting file [" + str1 + "]", ex,  ErrorCode.GenericFailure);
                else
                    LogLog.Debug(DeclaringType, "Exception while deleting temp file [" + str1 + "]", ex);
            }
        }
    }
}
