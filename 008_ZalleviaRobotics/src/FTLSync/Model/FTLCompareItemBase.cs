/*
 * Holds the shared state of one row in a local-versus-remote comparison: a name per side with an
 * optional prefix, a display name derived from them, a comparison state, a chosen sync action and
 * an enabled flag, each change raised through OnPropertyChanged. Setting a name or prefix rebuilds
 * that side's display name. Setting the comparison state first recomputes IsEnabled, which clears
 * the chosen action when the item becomes Equal. Derived items set the state and names, and the
 * action is refused while the state is Equal or Unchecked.
 */
using System.IO;

namespace Zallevia.Robotics.FTLSync.Model
{
    public class FTLCompareItemBase : ObservableBase
    {
        private string _localName;
        private string _localDisplayName;
        private string _remoteName;
        private string _remoteDisplayName;
        /// <summary>
        /// Protected so an override of SelectedAction can write it directly, without the checks in
        /// the base setter.
        /// </summary>
        protected SyncAction _selectedAction;
        protected ComparisonState _comparisonState;
        private bool _isEnabled;
        private string _localNamePrefix;
        private string _remoteNamePrefix;
        /// <summary>
        /// Derived constructors write this field directly, after this base constructor has run; the
        /// CompareMode setter handles later changes.
        /// </summary>
        protected CompareMode _compareMode;

        public FTLCompareItemBase()
        {
            // Runs before any state is assigned, so IsEnabled starts from the default
            // ComparisonState value; the ComparisonState assignment below recomputes it only if
            // None differs from that default.
            UpdateIsEnabled();
            SelectedAction = SyncAction.None;
            ComparisonState = ComparisonState.None;
        }

        public CompareMode CompareMode
        {
            get
            {
                return _compareMode;
            }
            set
            {
                if(_compareMode == value) return;

                _compareMode = value;
                OnPropertyChanged(nameof(CompareMode));
            }
        }

        public string LocalName
        {
            get { return _localName; }
            // Only derived items set names; each change raises LocalName and then rebuilds
            // LocalDisplayName.
            protected set
            {
                if (_localName == value) return;

                _localName = value;
                OnPropertyChanged(nameof(LocalName));
                UpdateLocalDisplayName();
            }
        }

        public string RemoteName
        {
            get { return _remoteName; }
            protected set
            {
                if (_remoteName == value) return;

                _remoteName = value;
                OnPropertyChanged(nameof(RemoteName));
                UpdateRemoteDisplayName();
            }
        }

        public string LocalNamePrefix
        {
            get { return _localNamePrefix; }
            set
            {
                if (_localNamePrefix == value) return;

                _localNamePrefix = value;
                OnPropertyChanged(nameof(LocalNamePrefix));
                UpdateLocalDisplayName();
            }
        }

        public string RemoteNamePrefix
        {
            get { return _remoteNamePrefix; }
            set
            {
                if (_remoteNamePrefix == value) return;

                _remoteNamePrefix = value;
                OnPropertyChanged(nameof(RemoteNamePrefix));
                UpdateRemoteDisplayName();
            }
        }

        public string LocalDisplayName
        {
            get { return _localDisplayName; }
        }

        public string RemoteDisplayName
        {
            get { return _remoteDisplayName; }
        }

        public virtual SyncAction SelectedAction
        {
            get { return _selectedAction; }
            set
            {
                if (_selectedAction == value) return;

                // Checked after the equality test, so on Equal or Unchecked a different value is
                // dropped silently and no notification is raised.
                if (!CanChangeSelectedAction())
                    return;

                _selectedAction = value;
                OnPropertyChanged(nameof(SelectedAction));
            }
        }

        public ComparisonState ComparisonState
        {
            get { return _comparisonState; }
            protected set
            {
                if (_comparisonState == value) return;

                _comparisonState = value;
                // IsEnabled is updated before ComparisonState is raised, so a listener reacting to
                // the state change already sees the new enabled flag and any cleared action.
                UpdateIsEnabled();
                OnPropertyChanged(nameof(ComparisonState));
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            protected set
            {
                if (_isEnabled == value) return;

                _isEnabled = value;

                // The state is already set (Equal refuses a new action through SelectedAction), so the action is dropped here.
                if (!_isEnabled && _selectedAction != SyncAction.None)
                {
                    _selectedAction = SyncAction.None;
                    OnPropertyChanged(nameof(SelectedAction));
                }

                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// False only for Equal and Unchecked; the SelectedAction override in derived items uses
        /// the same check.
        /// </summary>
        protected bool CanChangeSelectedAction()
        {
            if (ComparisonState == ComparisonState.Equal || ComparisonState == ComparisonState.Unchecked)
                return false;
            return true;
        }

        protected virtual void UpdateLocalDisplayName()
        {
            if (string.IsNullOrWhiteSpace(_localName))
                _localDisplayName = string.Empty;
            else
            {
                // Example: prefix "Proj" and name "dir/Main.ftl" give "Proj.Main", and an empty or
                // whitespace prefix gives just "Main"; the notification is raised even when the
                // text is unchanged.
                _localDisplayName = $"{(!string.IsNullOrWhiteSpace(LocalNamePrefix) ? $"{LocalNamePrefix}." : string.Empty)}{Path.GetFileNameWithoutExtension(_localName)}";
            }
            OnPropertyChanged(nameof(LocalDisplayName));
        }

        protected virtual void UpdateRemoteDisplayName()
        {
            if (string.IsNullOrWhiteSpace(_remoteName))
                _remoteDisplayName = string.Empty;
            else
            {
                _remoteDisplayName = $"{(!string.IsNullOrWhiteSpace(RemoteNamePrefix) ? $"{RemoteNamePrefix}." : string.Empty)}{Path.GetFileNameWithoutExtension(_remoteName)}";
            }
            OnPropertyChanged(nameof(RemoteDisplayName));
        }

        private void UpdateIsEnabled()
        {
            // Only Equal disables the item, so Unchecked items stay enabled even though their
            // action cannot change.
            IsEnabled = !(ComparisonState == ComparisonState.Equal);
        }
    }
}
