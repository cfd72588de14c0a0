/*
 * Models an observable FTL program made of a name, a parent directory, a code file and a variables
 * file, and exposes whether any of its content has been loaded. Assigning either file moves the
 * PropertyChanged subscription from the old file to the new one, raises the property change, fires
 * the matching CodeFileChanged or VariablesFileChanged event, and recomputes
 * IsContentDataInitialized. After that, every property change on a held file fires the event
 * again, so listeners learn of edits inside a file as well as of its replacement.
 */
using System;

namespace Zallevia.Robotics.FTLFileSystem
{ public class FTLProgram : ObservableBase
    {
        private string _name;
        private FTLFileBase _parentDirectory;
        private FTLFile _codeFile;
        private FTLFile _variablesFile;
        /// <summary>
        /// This is derived state, written only from GetIsContentDataInitialized, so it stays in
        /// step with the two files.
        /// </summary>
        private bool _isContentDataInitialized;

        public event Action CodeFileChanged;
        public event Action VariablesFileChanged;

        public FTLProgram()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }
        public Guid ElreviaProjectObjectId { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public FTLFileBase ParentDirectory
        {
            get { return _parentDirectory; }
            set
            {
                if (_parentDirectory != null && _parentDirectory.Equals(value)) return;
                _parentDirectory = value;
                OnPropertyChanged("ParentDirectory");
            }
        }

        public FTLFile CodeFile
        {
            get { return _codeFile; }
            set
            {
                if (_codeFile != null && _codeFile.Equals(value))
                {
                    return;
                }
                // Unhooking the old file stops its later changes from firing CodeFileChanged after
                // it has been replaced.
                if (_codeFile != null)
                {
                    _codeFile.PropertyChanged -= CodeFileOnPropertyChanged;
                }

                _codeFile = value;

                if (_codeFile != null)
                {
                    _codeFile.PropertyChanged += CodeFileOnPropertyChanged;
                }

                OnPropertyChanged("CodeFile");
                if (CodeFileChanged != null)
                {
                    CodeFileChanged();
                }

                // The flag is recomputed last so it reflects the new file; a fresh file that is
                // not yet initialized can turn the flag off.
                IsContentDataInitialized = GetIsContentDataInitialized();
            }
        }

        public FTLFile VariablesFile
        {
            get { return _variablesFile; }
            set
            {
                if (_variablesFile != null && _variablesFile.Equals(value))
                {
                    return;
                }
                if (_variablesFile != null)
                {
                    _variablesFile.PropertyChanged -= VariablesFileOnPropertyChanged;
                }

                _variablesFile = value;

                if (_variablesFile != null)
                {
                    _variablesFile.PropertyChanged += VariablesFileOnPropertyChanged;
                }

                OnPropertyChanged("VariablesFile");
                if (VariablesFileChanged != null)
                {
                    VariablesFileChanged();
                }

                IsContentDataInitialized = GetIsContentDataInitialized();
            }
        }

        public bool IsContentDataInitialized
        {
            get { return _isContentDataInitialized; }
            private set
            {
                if (_isContentDataInitialized.Equals(value))
                {
                    return;
                }
                _isContentDataInitialized = value;
                OnPropertyChanged("IsContentDataInitialized");
            }
        }

        private bool GetIsContentDataInitialized()
        {
            // True if either file has loaded content: a null CodeFile with an initialized
            // VariablesFile still gives true, and two null files give false.
            return (VariablesFile != null && VariablesFile.IsContentDataInitialized) ||
                    (CodeFile != null && CodeFile.IsContentDataInitialized);
        }

        private void CodeFileOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the file re-fires the event, not just a change to the init
            // flag. Here the event fires before the flag is recomputed, while the variables
            // handler recomputes first.
            if (CodeFileChanged != null)
            {
                CodeFileChanged();
            }

            IsContentDataInitialized = GetIsContentDataInitialized();
        }

        private void VariablesFileOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            IsContentDataInitialized = GetIsContentDataInitialized();
            if (VariablesFileChanged != null)
            {
                VariablesFileChanged();
            }
        }
    }
}
