/*
 * Lets the tool tab edit the Z tool offset of the robot. OffsetZ reads from the editor's read-only
 * robot object and writes to its modifiable one. After a change the property clears its validation
 * error, raises PropertyChanged and then ToolOffsetChanged. The command opens a selector for the
 * tool kinematic and is always enabled.
 */
using Zallevia.Robotics.Helper;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.ToolTab
{
    [SuppressMessage("ReSharper", "RedundantBaseQualifier")]
    public class ToolTabItemViewModel : TabItemViewModel
    {
        #region Commands

        public ActionCommand SelectToolKinematicCommand { get; }

        public event EventHandler ToolOffsetChanged;

        private void OnToolOffsetChanged()
        {
            // The event passes null instead of EventArgs.Empty, so handlers must not rely on the
            // argument.
            ToolOffsetChanged?.Invoke(this, null);
        }
        #endregion

        public double OffsetZ
        {
            // Returns 0.0 when the editor, robot object, limits or tool settings are missing.
            get => this.Editor?.GetRobotObjectToRead()?.Limits?.ToolSettings?.OffsetZ ?? 0.0;
            set
            {
                // The new value is compared against the read-only object. A value equal to the
                // stored one raises no events and writes nothing.
                if (this.Editor?.GetRobotObjectToRead()?.Limits?.ToolSettings?.OffsetZ != value)
                {
                    var robotObject = this.Editor?.GetRobotObjectToModifyByEditor();
                    if (robotObject != null)
                    {
                        //property may be null for RobotObjects deserialized before this setting was introduced:
                        if (robotObject.Limits.ToolSettings == null)
                        {
                            // A missing ToolSettings is created with the other offsets and
                            // HandAxesCount at zero, so only OffsetZ takes the new value.
                            robotObject.Limits.ToolSettings = new ToolSettings
                            {
                                HandAxesCount = 0,
                                OffsetC = 0,
                                OffsetX = 0,
                                OffsetY = 0,
                                OffsetZ = value
                            };
                        }
                        else
                        {
                            robotObject.Limits.ToolSettings.OffsetZ = value;
                        }
                    }

                    // Notifications are raised even when no modifiable object was available. In
                    // that case nothing was stored, and the getter still returns the old value.
                    ErrorMessages.Remove("OffsetZ");
                    this.OnPropertyChanged("OffsetZ");
                    this.OnToolOffsetChanged();
                }
            }
        }

        public ToolTabItemViewModel(RobotObject.RobotEditor editor)
            : base(editor)
        {
            SelectToolKinematicCommand = new ActionCommand(OnSelectToolKinematicCommand, () => true);
        }

        public void SetObject(IToolSettings toolSettings)
        {
            // This goes through the property setter, so it writes and notifies only when the
            // offset differs. Null settings are treated as an offset of 0.
            this.OffsetZ = toolSettings?.OffsetZ ?? 0;
        }

        private void OnSelectToolKinematicCommand()
        {
            KinematicsHelper.TryCreateKinematicsSelector(this.Editor, isToolKinematic: true);
        }
    }
}
