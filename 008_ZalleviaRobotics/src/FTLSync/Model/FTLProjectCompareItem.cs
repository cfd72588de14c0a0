/*
 * Rolls the comparison of a whole project up from its children: an optional item for the project
 * variables file and one item per program, paired across the local and remote sides. The project's
 * own state depends on which project exists. When both exist, it comes from the children's states
 * and is recomputed whenever a child raises ComparisonState or CompareMode. Choosing an action on
 * the project pushes it to every child, and a child's action change can in turn set or reset the
 * project's action; _selectedActionUpdateTriggeredByChild breaks that loop. Static helpers build
 * the children from a local and a remote variables file and program list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Zallevia.Robotics.FTLFileSystem.Comparer;

namespace Zallevia.Robotics.FTLSync.Model
{
    using Zallevia.Robotics.FTLFileSystem;

    public partial class FTLProjectCompareItem : FTLCompareItemBase
    {
        private readonly FTLProject _localProject;
        private readonly FTLProject _remoteProject;
        /// <summary>
        /// True only while a child-triggered value is being applied to SelectedAction, so
        /// SetSelectedActionForChildren does not push that value back down to all children.
        /// </summary>
        private bool _selectedActionUpdateTriggeredByChild;
        /// <summary>
        /// Used in CreateProgramCompareItems to find the programs that exist on one side only.
        /// </summary>
        private static readonly FTLProgramFastEqualityComparer ProgramFastComparer = new FTLProgramFastEqualityComparer();

        public FTLProjectCompareItem(FTLProject localProject, FTLProject remoteProject, CompareMode compareMode)
        {
            _localProject = localProject;
            _remoteProject = remoteProject;
            _compareMode = compareMode;
            InitializeCompareItem();
        }

        /// <summary>
        /// Set only inside this class; GetComparisonState and IsAnyChildActionResultsInFileAdd
        /// enumerate it without a null check, so it must be assigned before they run.
        /// </summary>
        public AdvancedObservableCollection<FTLProgramCompareItem> ProgramCompareItems { get; private set; }
        public FTLProjectVariablesCompareItem ProjectVariablesCompareItem { get; private set; }

        private bool ExistsLocal { get { return _localProject != null; } }
        private bool ExistsRemote { get { return _remoteProject != null; } }
        public FTLProject LocalProject { get { return _localProject; } }
        public FTLProject RemoteProject { get { return _remoteProject; } }

        public override SyncAction SelectedAction
        {
            get { return _selectedAction; }
            set
            {
                // WHY: this method is needed because we need to prevent calling OnPropertyChanged() when value is similar to _selectedAction!
                if (!CanChangeSelectedAction() || _selectedAction == value)
                    return;

                // Stored before the children are updated, so a child's SelectedAction notification
                // that comes back into UpdateSelectedActionTriggeredByChild already sees the
                // project's new action.
                _selectedAction = value;
                SetSelectedActionForChildren(_selectedAction);
                OnPropertyChanged(nameof(SelectedAction));
            }
        }

        /// <summary>
        /// Each child's own setter still applies its rules, so children in the Equal or Unchecked
        /// state keep their action while the others take the new one.
        /// </summary>
        private void SetSelectedActionForChildren(SyncAction value)
        {
            if (_selectedActionUpdateTriggeredByChild)
                return;

            if (ProjectVariablesCompareItem != null)
            {
                ProjectVariablesCompareItem.SelectedAction = value;
            }

            if (ProgramCompareItems?.Count > 0)
            {
                foreach (var ftlProgram in ProgramCompareItems)
                {
                    ftlProgram.SelectedAction = value;
                }
            }          
        }

        /// <summary>
        /// Hooks ProgramOnPropertyChanged to added items and unhooks it from removed ones; items
        /// that do not implement INotifyPropertyChanged are skipped.
        /// </summary>
        private void ProgramCompareItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var newViewModel in e.NewItems.OfType<INotifyPropertyChanged>())
                {
                    newViewModel.PropertyChanged += ProgramOnPropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (var oldViewModel in e.OldItems.OfType<INotifyPropertyChanged>())
                {
                    oldViewModel.PropertyChanged -= ProgramOnPropertyChanged;
                }
            }
        }
        
        private void ProgramOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof(ComparisonState) yields the same property name that a child raises, so child
            // state changes reach this project.
            if (e.PropertyName == nameof(ComparisonState) || e.PropertyName == nameof(CompareMode))
                ComparisonState = GetComparisonState();

            if (e.PropertyName == nameof(SelectedAction))
                UpdateSelectedActionTriggeredByChild(sender, e);
        }

        private void ProjectVariablesCompareItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ComparisonState) || e.PropertyName == nameof(CompareMode))
                ComparisonState = GetComparisonState();

            if (e.PropertyName == nameof(SelectedAction))
                UpdateSelectedActionTriggeredByChild(sender, e);
        }

        private void UpdateSelectedActionTriggeredByChild(object sender, PropertyChangedEventArgs e)
        {
            // if a child gets SyncAction.LocalOnly or SyncAction.TargetOnly (and the parent has the state EqualState.LocalOnly or EqualState.TargetOnly), 
            // then the parent will have the action SyncAction.ToLocal or SyncAction.ToTarget too (because it can only result in a file add)
            var sDictChildSelectedAction = ((FTLCompareItemBase)sender).SelectedAction;
            // Example: the project is LocalOnly and a child is switched to ToTarget, so the
            // project takes ToTarget too; the flag stops the value from being sent back to every
            // child.
            if (IsActionResultsInFileAdd(ComparisonState, sDictChildSelectedAction))
            {
                _selectedActionUpdateTriggeredByChild = true;
                SelectedAction = sDictChildSelectedAction;
                _selectedActionUpdateTriggeredByChild = false;
            }

            // if the parent has SyncAction.LocalOnly or SyncAction.TargetOnly (and the child has the state EqualState.LocalOnly or EqualState.TargetOnly) 
            // then (only) the parent will have the action SyncAction.ToLocal or SyncAction.ToTarget (because it can only result in a file add),
            // but maybe there are other files of that project (that are other states), these files would be not synced. 
            // We prevent this by setting the parent back to SyncAction.None!
            if (IsActionResultsInFileAdd(ComparisonState, SelectedAction) && !IsActionResultsInFileAdd(ComparisonState, sDictChildSelectedAction) && !IsAnyChildActionResultsInFileAdd())
            {
                // Example: the project is LocalOnly with ToTarget, a child is switched to None,
                // and no other child is still at ToTarget in a file-add state, so the project
                // drops to None.
                _selectedActionUpdateTriggeredByChild = true;
                SelectedAction = SyncAction.None;
                _selectedActionUpdateTriggeredByChild = false;
            }
        }

        /// <summary>
        /// Checks the variables item first, then each program item, and returns true as soon as one
        /// child's state and action pair is a file add.
        /// </summary>
        private bool IsAnyChildActionResultsInFileAdd()
        {
            if (ProjectVariablesCompareItem != null && IsActionResultsInFileAdd(ProjectVariablesCompareItem.ComparisonState, ProjectVariablesCompareItem.SelectedAction))
                return true;

            foreach (var compareItem in ProgramCompareItems)
            {
                if (IsActionResultsInFileAdd(compareItem.ComparisonState, compareItem.SelectedAction))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only for TargetOnly with ToLocal or LocalOnly with ToTarget; every other pair,
        /// including any action on an Unequal item, gives false.
        /// </summary>
        private static bool IsActionResultsInFileAdd(ComparisonState state, SyncAction action)
        {
            return (state == ComparisonState.TargetOnly && action == SyncAction.ToLocal)
                   || (state == ComparisonState.LocalOnly && action == SyncAction.ToTarget);
        }

        /// <summary>
        /// When both projects exist, the result is Equal if the variables item is absent or Equal
        /// and every program is Equal, which includes an empty program list. Otherwise any child in
        /// Unequal, LocalOnly or TargetOnly makes it Unequal, and what remains gives Unchecked,
        /// which blocks action changes. Example: programs [Equal, None] with no variables item give
        /// Unchecked; adding one Unequal program gives Unequal.
        /// </summary>
        private ComparisonState GetComparisonState()
        {
            // check if project exists on one side but on the other (local or remote) side not:
            if (_localProject == null && _remoteProject == null)
            {
                return ComparisonState.Equal;
            }
            if (_localProject != null && _remoteProject == null)
            {
                return ComparisonState.LocalOnly;
            }
            if (_localProject == null && _remoteProject != null)
            {
                return ComparisonState.TargetOnly;
            }

            // now both projects exists

            if ((ProjectVariablesCompareItem == null || ProjectVariablesCompareItem.ComparisonState == ComparisonState.Equal) && ProgramCompareItems.All(p => p.ComparisonState == ComparisonState.Equal))
                return ComparisonState.Equal;

            if (ProjectVariablesCompareItem != null && (ProjectVariablesCompareItem.ComparisonState == ComparisonState.Unequal || ProjectVariablesCompareItem.ComparisonState == ComparisonState.LocalOnly || ProjectVariablesCompareItem.ComparisonState == ComparisonState.TargetOnly)
                || ProgramCompareItems.Any(p => p.ComparisonState == ComparisonState.Unequal || p.ComparisonState == ComparisonState.LocalOnly || p.ComparisonState == ComparisonState.TargetOnly))
                return ComparisonState.Unequal;

            return ComparisonState.Unchecked;
        }

        private static FTLProjectVariablesCompareItem CreateProjectVariablesCompareItem(FTLFile localProjectVariablesFile, FTLFile remoteProjectVariablesFile, CompareMode compareMode)
        {
            // Null means no variables item: GetComparisonState then treats it like an Equal one,
            // and SetSelectedActionForChildren skips it.
            if (localProjectVariablesFile == null && remoteProjectVariablesFile == null)
                return null;

            return new FTLProjectVariablesCompareItem(localProjectVariablesFile, remoteProjectVariablesFile, compareMode);
        }

        /// <summary>
        /// Builds the program items in three groups, all matched with
        /// FTLProgramFastEqualityComparer: matched pairs first, then programs only in
        /// localPrograms, then programs only in remotePrograms.
        /// </summary>
        private static IReadOnlyList<FTLProgramCompareItem> CreateProgramCompareItems(IReadOnlyList<FTLProgram> localPrograms, IReadOnlyList<FTLProgram> remotePrograms, CompareMode compareMode)
        {
            var programCompareItems = new List<FTLProgramCompareItem>();

            // compare based on full name only (not on code):
            Func<FTLProgram, FTLProgram, bool> compareFtlProgramsByFullNameOnly = (prog1, prog2) =>
            {
                var comparer = new FTLProgramFastEqualityComparer();
                return comparer.Equals(prog1, prog2);
            };

            Dictionary<FTLProgram, FTLProgram> pairsByFullName = new Dictionary<FTLProgram, FTLProgram>();

            // first of all try to find all pairs by full name:
            foreach (var localProg in localPrograms)
            {
                // Takes the first remote match only.
                var remoteProg = remotePrograms.FirstOrDefault(p => compareFtlProgramsByFullNameOnly(localProg, p));
                if (remoteProg == null) continue;

                pairsByFullName.Add(localProg, remoteProg);
            }

            // A second pass with the arguments reversed; a local program that is already paired is
            // skipped, so Dictionary.Add gets no duplicate key from this pass.
            foreach (var targetProg in remotePrograms)
            {
                var localProg = localPrograms.FirstOrDefault(p => compareFtlProgramsByFullNameOnly(targetProg, p));
                if (localProg == null) continue;

                if (pairsByFullName.ContainsKey(localProg)) continue;
                pairsByFullName.Add(localProg, targetProg);
            }

            foreach (var pbfn in pairsByFullName)
            {
                programCompareItems.Add(CreateProgramCompareItem(pbfn.Key, pbfn.Value, compareMode));
            }

            // programs that only exist locally:
            var localAndRemoteProgramsExist = localPrograms.Except(remotePrograms, ProgramFastComparer);
            // programs that only exist remotely:
            var localOrRemoteProgramExists = remotePrograms.Except(localPrograms, ProgramFastComparer);
            
            // create compare items for programs that only exist locally
            foreach (var localProg in localAndRemoteProgramsExist)
            {
                programCompareItems.Add(CreateProgramCompareItem(localProg, null, compareMode));
            }

            // create compare items for programs that only exist remotely
            foreach (var remoteOrLocalProg in localOrRemoteProgramExists)
            {
                programCompareItems.Add(CreateProgramCompareItem(null, remoteOrLocalProg, compareMode));
            }

            return programCompareItems;
        }

        private static FTLProgramCompareItem CreateProgramCompareItem(FTLProgram localProgram, FTLProgram remoteProgram, CompareMode compareMode)
        {
                return new FTLProgramCompareItem(localProgram, remoteProgram, compareMode);
        }
    }
}
