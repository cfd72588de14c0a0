using System;
using System.Collections.ObjectModel;
using System.Linq;
using Zallevia.Robotics.Robot.RobotObject;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    /// <summary>
    /// View model of the limits tab: the robot's speed, acceleration and jerk limits and its reduced axis speeds.
    /// </summary>
    public class LimitsTabItemViewModel : TabItemViewModel
    {
        private bool _hasMainKinematic;

        public ObservableCollection<ReducedAxisSpeedViewItem> ReducedAxisSpeedViewItems { get; } = new ObservableCollection<ReducedAxisSpeedViewItem>();

        public bool HasMainKinematic
        {
            get => _hasMainKinematic;
            set
            {
                _hasMainKinematic = value;
                OnPropertyChanged(nameof(HasMainKinematic));
            }
        }

        private ILimitSettings Limits => Editor.GetRobotObjectToRead()?.Limits;

        public double LimitSpeed { get => Limits?.LimitSpeed ?? 0; set => SetLimit(l => l.LimitSpeed = value, nameof(LimitSpeed)); }
        public double MovementMaxSpeed { get => Limits?.MovementMaxSpeed ?? 0; set => SetLimit(l => l.MovementMaxSpeed = value, nameof(MovementMaxSpeed)); }
        public double MovementMaxSpeedPTP { get => Limits?.MovementMaxSpeedPTP ?? 0; set => SetLimit(l => l.MovementMaxSpeedPTP = value, nameof(MovementMaxSpeedPTP)); }
        public double MovementMaxAcceleration { get => Limits?.MovementMaxAcceleration ?? 0; set => SetLimit(l => l.MovementMaxAcceleration = value, nameof(MovementMaxAcceleration)); }
        public double MovementMaxAccelerationPTP { get => Limits?.MovementMaxAccelerationPTP ?? 0; set => SetLimit(l => l.MovementMaxAccelerationPTP = value, nameof(MovementMaxAccelerationPTP)); }
        public double MovementMaxJerk { get => Limits?.MovementMaxJerk ?? 0; set => SetLimit(l => l.MovementMaxJerk = value, nameof(MovementMaxJerk)); }
        public double MovementMaxJerkPTP { get => Limits?.MovementMaxJerkPTP ?? 0; set => SetLimit(l => l.MovementMaxJerkPTP = value, nameof(MovementMaxJerkPTP)); }
        public double JoggingMaxSpeed { get => Limits?.JoggingMaxSpeed ?? 0; set => SetLimit(l => l.JoggingMaxSpeed = value, nameof(JoggingMaxSpeed)); }
        public double JoggingMaxSpeedPTP { get => Limits?.JoggingMaxSpeedPTP ?? 0; set => SetLimit(l => l.JoggingMaxSpeedPTP = value, nameof(JoggingMaxSpeedPTP)); }
        public double JoggingMaxAcceleration { get => Limits?.JoggingMaxAcceleration ?? 0; set => SetLimit(l => l.JoggingMaxAcceleration = value, nameof(JoggingMaxAcceleration)); }
        public double JoggingMaxAccelerationPTP { get => Limits?.JoggingMaxAccelerationPTP ?? 0; set => SetLimit(l => l.JoggingMaxAccelerationPTP = value, nameof(JoggingMaxAccelerationPTP)); }
        public double JoggingMaxJerk { get => Limits?.JoggingMaxJerk ?? 0; set => SetLimit(l => l.JoggingMaxJerk = value, nameof(JoggingMaxJerk)); }
        public double JoggingMaxJerkPTP { get => Limits?.JoggingMaxJerkPTP ?? 0; set => SetLimit(l => l.JoggingMaxJerkPTP = value, nameof(JoggingMaxJerkPTP)); }
        public double RepositioningMaxSpeed { get => Limits?.RepositioningMaxSpeed ?? 0; set => SetLimit(l => l.RepositioningMaxSpeed = value, nameof(RepositioningMaxSpeed)); }
        public double RepositioningMaxSpeedPTP { get => Limits?.RepositioningMaxSpeedPTP ?? 0; set => SetLimit(l => l.RepositioningMaxSpeedPTP = value, nameof(RepositioningMaxSpeedPTP)); }
        public double RepositioningMaxAcceleration { get => Limits?.RepositioningMaxAcceleration ?? 0; set => SetLimit(l => l.RepositioningMaxAcceleration = value, nameof(RepositioningMaxAcceleration)); }
        public double RepositioningMaxAccelerationPTP { get => Limits?.RepositioningMaxAccelerationPTP ?? 0; set => SetLimit(l => l.RepositioningMaxAccelerationPTP = value, nameof(RepositioningMaxAccelerationPTP)); }
        public double RepositioningMaxJerk { get => Limits?.RepositioningMaxJerk ?? 0; set => SetLimit(l => l.RepositioningMaxJerk = value, nameof(RepositioningMaxJerk)); }
        public double RepositioningMaxJerkPTP { get => Limits?.RepositioningMaxJerkPTP ?? 0; set => SetLimit(l => l.RepositioningMaxJerkPTP = value, nameof(RepositioningMaxJerkPTP)); }
        public string OrientationMode { get => Limits?.OrientationMode; set => SetLimit(l => l.OrientationMode = value, nameof(OrientationMode)); }
        public string RepositionMode { get => Limits?.RepositionMode; set => SetLimit(l => l.RepositionMode = value, nameof(RepositionMode)); }

        public string[] OrientationModes { get; } = Enum.GetNames(typeof(Common.OrientationModeType));

        public string[] RepositionModes { get; } = Enum.GetNames(typeof(Common.RepositionModeType));

        public LimitsTabItemViewModel(RobotEditor editor) : base(editor)
        {
            Title = Resources.Resources.LimitsTabLabel;
            ReloadReducedAxisSpeedSettingsMainKinematic();
            ReloadReducedAxisSpeedSettingsToolKinematic();
            HasMainKinematic = editor.GetMainKinematics(false) != null;
        }

        /// <summary>
        /// Adds the reduced speeds of the main kinematic's axes.
        /// </summary>
        public void ReloadReducedAxisSpeedSettingsMainKinematic()
        {
            AddReducedAxisSpeedViewItems(false);
        }

        /// <summary>
        /// Adds the reduced speeds of the tool kinematic's (wrist) axes.
        /// </summary>
        public void ReloadReducedAxisSpeedSettingsToolKinematic()
        {
            AddReducedAxisSpeedViewItems(true);
        }

        private void AddReducedAxisSpeedViewItems(bool eulerWrist)
        {
            foreach (var settings in Limits?.ReducedAxisSpeed?.Where(item => item.IsEulerWrist == eulerWrist) ?? Enumerable.Empty<IReducedAxisSpeedSettings>())
            {
                ReducedAxisSpeedViewItems.Add(new ReducedAxisSpeedViewItem(Editor, settings));
            }
        }

        private void SetLimit(Action<ILimitSettings> setValue, string propertyName)
        {
            var limits = Editor.GetRobotObjectToModifyByEditor()?.Limits;
            if (limits == null) return;

            setValue(limits);
            ErrorMessages.Remove(propertyName);
            OnPropertyChanged(propertyName);
        }
    }
}
