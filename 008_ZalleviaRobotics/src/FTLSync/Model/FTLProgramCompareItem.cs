/*
 * Compares one local program with its remote counterpart, where either may be null, and keeps the
 * inherited ComparisonState current. The constructor stores both programs and computes the first
 * state. It then takes each present program's Name for its side and subscribes to that program's
 * change events. Each event handler recomputes the state with the same static rule.
 */
using Zallevia.Robotics.FTLFileSystem.Comparer;

namespace Zallevia.Robotics.FTLSync.Model
{
    using Zallevia.Robotics.FTLFileSystem;

    public class FTLProgramCompareItem : FTLCompareItemBase
    {
        private readonly FTLProgram _localProgram;
        private readonly FTLProgram _remoteProgram;
        /// <summary>
        /// Static and shared by all items; used only when both programs exist and a full comparison
        /// is allowed.
        /// </summary>
        private static readonly FTLProgramFullEqualityComparer ProgramFullComparer = new FTLProgramFullEqualityComparer();
        private static readonly FTLProgramFastEqualityComparer ProgramFastComparer = new FTLProgramFastEqualityComparer();

        public FTLProgram LocalProgram
        {
            get { return _localProgram; }
        }

        public FTLProgram RemoteProgram
        {
            get { return _remoteProgram; }
        }

        public FTLProgramCompareItem(FTLProgram localProgram, FTLProgram remoteProgram, CompareMode compareMode)
        {
            _localProgram = localProgram;
            _remoteProgram = remoteProgram;
            // Written to the field because the base constructor has already run;
            // InitializeCompareItem needs it for the first state.
            _compareMode = compareMode;

            InitializeCompareItem();
        }

        private static bool Exists(FTLProgram program)
        {
            return program != null;
        }

        private void InitializeCompareItem()
        {
            // The state is settled before the names are set, so IsEnabled is already final when
            // the name notifications go out.
            ComparisonState = GetComparisonState(_localProgram, _remoteProgram, _compareMode);

            if (Exists(_localProgram))
            {
                LocalName = _localProgram.Name;
                _localProgram.PropertyChanged += ProgramOnPropertyChanged;
                _localProgram.CodeFileChanged += ProgramOnCodeFileChanged;
                _localProgram.VariablesFileChanged += ProgramOnVariablesFileChanged;
            }

            if (Exists(_remoteProgram))
            {
                RemoteName = _remoteProgram.Name;
                _remoteProgram.PropertyChanged += ProgramOnPropertyChanged;
                _remoteProgram.CodeFileChanged += ProgramOnCodeFileChanged;
                _remoteProgram.VariablesFileChanged += ProgramOnVariablesFileChanged;
            }
        }

        /// <summary>
        /// Both null gives Equal, and exactly one present gives LocalOnly or TargetOnly. With both
        /// present, the full comparer runs only in Full or SelectedObject mode and only when at
        /// least one side has initialized content. Every other case returns None, which leaves the
        /// action open to change.
        /// </summary>
        private static ComparisonState GetComparisonState(FTLProgram localProgram, FTLProgram remoteProgram, CompareMode compareMode)
        {
            if (!Exists(localProgram) && !Exists(remoteProgram))
            {
                return ComparisonState.Equal;
            }

            if (Exists(localProgram) && !Exists(remoteProgram)) 
            {
                return ComparisonState.LocalOnly;
            }
            
            if (!Exists(localProgram) && Exists(remoteProgram)) 
            {
                return ComparisonState.TargetOnly;
            }

            // now both exist:
            // compare full or fast
            if (compareMode == CompareMode.Full || compareMode == CompareMode.SelectedObject)
            {
                // Example: in Full mode with neither program's content loaded this falls through
                // to None; when IsContentDataInitialized changes, the PropertyChanged handler
                // recomputes and reaches Equal or Unequal.
                if (localProgram.IsContentDataInitialized || remoteProgram.IsContentDataInitialized)
                {
                    if (!ProgramFullComparer.Equals(localProgram, remoteProgram))
                    {
                        return ComparisonState.Unequal;
                    }
                    return ComparisonState.Equal;
                }
            }
            return ComparisonState.None;
        }

        private void ProgramOnVariablesFileChanged()
        {
            // Reads _compareMode when the event fires, so a CompareMode set after construction
            // applies from the next change on.
            ComparisonState = GetComparisonState(_localProgram, _remoteProgram, _compareMode);
        }

        private void ProgramOnCodeFileChanged()
        {
            ComparisonState = GetComparisonState(_localProgram, _remoteProgram, _compareMode);
        }

        private void ProgramOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // don't react on file changes (codeFile and variablesFile), because OnCodeFileChanged and OnVariablesFileChanged will do it
            if (e.PropertyName == nameof(FTLProgram.CodeFile) || e.PropertyName == nameof(FTLProgram.VariablesFile))
                return;

            // Other property changes leave the state alone.
            if (e.PropertyName == nameof(FTLProgram.IsContentDataInitialized))
                ComparisonState = GetComparisonState(_localProgram, _remoteProgram, _compareMode);
        }
    }
}
