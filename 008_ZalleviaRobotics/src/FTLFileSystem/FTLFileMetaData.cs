/*
 * Holds an FTL file's access, creation and modification times and its size as observable values,
 * and each setter raises PropertyChanged only when the new value differs.
 */
using System;

namespace Zallevia.Robotics.FTLFileSystem
{
    public class FTLFileMetaData : ObservableBase
    {
        private DateTime _lastAccess;
        private DateTime _creation;
        private DateTime _lastModification;
        private ulong _size;

        public DateTime LastAccess
        {
            get { return _lastAccess; }
            set
            {
                // DateTime equality compares ticks only, so values that differ only in Kind count
                // as unchanged and raise nothing.
                if (_lastAccess == value) return;
                _lastAccess = value;
                OnPropertyChanged("LastAccess");
            }
        }

        public DateTime Creation
        {
            get { return _creation; }
            set
            {
                if (_creation == value) return;
                _creation = value;
                OnPropertyChanged("Creation");
            }
        }

        public DateTime LastModification
        {
            get { return _lastModification; }
            set
            {
                if (_lastModification == value) return;
                _lastModification = value;
                OnPropertyChanged("LastModification");
            }
        }

        public ulong Size
        {
            get { return _size; }
            set
            {
                // This Size is a plain setter with no link to the length of a content stream.
                if (_size == value) return;
                _size = value;
                OnPropertyChanged("Size");
            }
        }
    }
}
