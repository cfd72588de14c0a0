/*
 * Compares the project variables file on the local and remote side, either of which may be null.
 * It uses the same state rule as program items but with the file comparers. Each present side gets
 * the localized FTLProjectVariables resource as its name, so both display names match. The item
 * recomputes its state when a file's content is loaded or changes.
 */
using System.ComponentModel;
using Zallevia.Robotics.FTLFileSystem;
using Zallevia.Robotics.FTLFileSystem.Comparer;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.FTLSync.Model
{
    public class FTLProjectVariablesCompareItem : FTLCompareItemBase
    {
        private readonly FTLFile _localProjectVariablesFile;
        private readonly FTLFile _remoteProjectVariablesFile;
        /// <summary>
        /// Static; used only when both files exist, the mode is Full or SelectedObject and at least
        /// one file has its content initialized.
        /// </summary>
        private static readonly FTLFileFullEqualityComparer FileFullComparer = new FTLFileFullEqualityComparer();
        private static readonly FTLFileFastEqualityComparer FileFastComparer = new FTLFileFastEqualityComparer();

        public FTLProjectVariablesCompareItem(FTLFile localProjectVariablesFile, FTLFile remoteProjectVariablesFile, CompareMode compareMode)
        {
            _localProjectVariablesFile = localProjectVariablesFile;
            _remoteProjectVariablesFile = remoteProjectVariablesFile;
            // Written to the field after the base constructor has run and before
            // InitializeCompareItem, which reads it for the first state.
            _compareMode = compareMode;
            InitializeCompareItem();
        }

        private bool ExistsLocal { get { return _localProjectVariablesFile != null; } }
        private bool ExistsRemote { get { return _remoteProjectVariablesFile != null; } }
        public FTLFile LocalVariablesFile { get { return _localProjectVariablesFile; } }
        public FTLFile RemoteVariablesFile { get { return _remoteProjectVariablesFile; } }

        private void InitializeCompareItem()
        {
            ComparisonState = GetComparisonState(_localProjectVariablesFile, _remoteProjectVariablesFile, _compareMode);

            if (ExistsLocal)
            {
                LocalName = Resources.Resources.FTLProjectVariables;
                _localProjectVariablesFile.PropertyChanged += VariablesFileOnPropertyChanged;
            }

            if (ExistsRemote)
            {
                RemoteName = Resources.Resources.FTLProjectVariables;
                _remoteProjectVariablesFile.PropertyChanged += VariablesFileOnPropertyChanged;
            }
        }

        /// <summary>
        /// Example: with both files present in Full mode and only the local content loaded, the
        /// full comparer runs and returns Equal or Unequal; the same files in any mode other than
        /// Full or SelectedObject return None.
        /// </summary>
        private static ComparisonState GetComparisonState(FTLFile localProjectVariablesFile, FTLFile remoteProjectVariablesFile, CompareMode compareMode)
        {
            if (localProjectVariablesFile == null && remoteProjectVariablesFile == null)
            {
                return ComparisonState.Equal;
            }

            if (localProjectVariablesFile != null && remoteProjectVariablesFile == null)
            {
                return ComparisonState.LocalOnly;
            }

            if (localProjectVariablesFile == null && remoteProjectVariablesFile != null)
            {
                return ComparisonState.TargetOnly;
            }

            // now both exist:
            // compare full or fast
            if (compareMode == CompareMode.Full || compareMode == CompareMode.SelectedObject)
            {
                if (localProjectVariablesFile.IsContentDataInitialized || remoteProjectVariablesFile.IsContentDataInitialized)
                {
                    if (!FileFullComparer.Equals(localProjectVariablesFile, remoteProjectVariablesFile))
                    {
                        return ComparisonState.Unequal;
                    }

                    return ComparisonState.Equal;
                }
            }
            return ComparisonState.None;
        }

        private void VariablesFileOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool update = false;

            // A Content change counts only once the sending file reports IsContentDataInitialized;
            // a change of that flag triggers a recompute whichever way it goes.
            if (e.PropertyName == nameof(FTLFile.Content))
                update = ((FTLFile)sender).IsContentDataInitialized;
            else if (e.PropertyName == nameof(FTLFile.IsContentDataInitialized))
                update = true;

            // Any other property name leaves update false and the state unchanged.
            if (update)
                ComparisonState = GetComparisonState(_localProjectVariablesFile, _remoteProjectVariablesFile, _compareMode);
        }
    }
}
