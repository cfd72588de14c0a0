/*
 * Represents an FTL file entry that holds an optional content stream whose length is mirrored in
 * Size, together with a type that is classified once from the path at construction. Assigning
 * Content updates Size before raising the Content change, so listeners see both values consistent.
 */
using System;
using System.IO;

namespace Zallevia.Robotics.FTLFileSystem
{
    public class FTLFile : FTLFileBase
    {
        private Stream _content;
        private ulong  _size;

        public FTLFileType Type { get; }

        public Stream Content
        {
            get { return _content; }
            set
            {
                if (_content != null && _content.Equals(value))
                {
                    return;
                }
                _content = value;
                // A null stream gives Size 0; a 120-byte stream gives 120.
                Size = (ulong)(Content?.Length ?? 0);
                OnPropertyChanged("Content");
            }
        }

        public ulong  Size
        {
            get { return _size; }
            private set
            {
                if (_size == value)
                {
                    return;
                }
                _size = value;
                OnPropertyChanged("Size");
            }
        }

        public FTLFile(string path) : base(path)
        {
            IsDirectory = false;
            Type = GetFTLFileType(Path);
        }

        private FTLFileType GetFTLFileType(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return FTLFileType.Unknown;
            }

            // This check runs before the variables-extension check because the project-variables
            // name also ends in .tid. The whole path must equal it exactly, case included, so
            // "_globalvars.tid" is ProjectVariables and "Main.tid" is ProgramVariables.
            if (path.Equals(PROJECT_VARIABLES_FILENAME))
            {
                return FTLFileType.ProjectVariables;
            }

            if (path.EndsWith(PROGRAM_VARIABLES_FILEEXTENSION))
            {
                return FTLFileType.ProgramVariables;
            }

            if (path.EndsWith(PROGRAM_CODE_FILEEXTENSION))
            {
                return FTLFileType.ProgramCode;
            }

            return FTLFileType.Unknown;
        }
    }
}
