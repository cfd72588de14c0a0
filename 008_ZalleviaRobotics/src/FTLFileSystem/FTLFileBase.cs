/*
 * Serves as the common base of FTL file-system entries, holding the path, ids, directory flag,
 * parent link, metadata and a content-initialized flag. It also defines the FTL file names,
 * extensions and path separator. Each settable property raises PropertyChanged only when its value
 * changes, and the program and project classes listen for these changes to
 * IsContentDataInitialized.
 */
using System;

namespace Zallevia.Robotics.FTLFileSystem
{
    public abstract class FTLFileBase : ObservableBase
    {
        public const string PROGRAM_VARIABLES_FILEEXTENSION = ".tid";
        public const string PROGRAM_CODE_FILEEXTENSION = ".tip";
        public const string PROJECT_VARIABLES_FILENAME = "_globalvars" + ".tid";
        public const string PROJECT_DIRECTORY_EXTENSION = ".tt";
        public const string FTL_FOLDERNAME = "ftl";

        private FTLFileMetaData _metaData;
        private bool            _isDirectory;
        private FTLFileBase     _parentDirectory;
        /// <summary>
        /// The field is protected so subclasses can set the flag directly, which bypasses the
        /// change notification that the property raises.
        /// </summary>
        protected bool          _isContentDataInitialized;

        public static readonly string PathSeparator = "/";
        public static readonly string PLC_LOGIC_PLACEHOLDER = "$PlcLogic$";

        public Guid Id { get; set; }
        public Guid ElreviaProjectObjectId { get; set; }

        public string Path { get; }

        public bool IsDirectory
        {
            get { return _isDirectory; }
            protected set
            {
                if (_isDirectory == value) { return; }

                _isDirectory = value;
                OnPropertyChanged("IsDirectory");
            }
        }

        public FTLFileMetaData MetaData
        {
            get { return _metaData; }
            set
            {
                if (_metaData != null && _metaData.Equals(value)) { return; }
                _metaData = value;
                OnPropertyChanged("MetaData");
            }
        }

        public FTLFileBase ParentDirectory
        {
            get { return _parentDirectory; }
            set
            {
                if (_parentDirectory != null && _parentDirectory.Equals(value)) { return; }
                _parentDirectory = value;
                OnPropertyChanged("ParentDirectory");
            }
        }

        public bool IsContentDataInitialized
        {
            get { return _isContentDataInitialized; }
            set
            {
                if (_isContentDataInitialized.Equals(value)) { return; }
                _isContentDataInitialized = value;
                OnPropertyChanged("IsContentDataInitialized");
            }
        }

        public FTLFileBase(string path)
        {
            // Each instance gets a fresh Id, and MetaData starts as an empty object rather than
            // null.
            Id = Guid.NewGuid();
            Path = path;
            MetaData = new FTLFileMetaData();
        }

        public static string CreatePath(params string[] parts)
        {
            // Joins the parts with "/", so ("a", "b", "c.tt") becomes "a/b/c.tt"; separators are
            // never trimmed or collapsed, and null parts become empty.
            return String.Join(PathSeparator, parts);
        }
    }
}
