using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Robot.RobotObject;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.AdvancedTab
{
    /// <summary>
    /// View model of the axis tab: the robot's axes and the tool kinematic (wrist) chosen for it.
    /// </summary>
    public class AdvancedTabItemViewModel : TabItemViewModel
    {
        private ToolKinematicViewItem _selectedToolKinematic;

        public event EventHandler ToolKinematicChanged;

        public List<ToolKinematicViewItem> ToolKinematicViewItems { get; } = Common.ROBOT_OBJECT_MAP_MAX_HAND_AXIS_COUNT_TO_TOOL_KINEMATICS_NAME
            .Select(item => new ToolKinematicViewItem(item.Key, item.Value)).ToList();

        public IList<string> AxisNames { get; private set; } = new List<string>();

        public ToolKinematicViewItem SelectedToolKinematic
        {
            get => _selectedToolKinematic;
            set
            {
                if (_selectedToolKinematic == value) return;

                _selectedToolKinematic = value;
                if (value != null)
                {
                    KinematicsHelper.SetToolKinematic(Editor, value.Name, Editor.GetRobotObjectToRead()?.Limits?.ToolSettings);
                    ToolKinematicChanged?.Invoke(this, EventArgs.Empty);
                }
                OnPropertyChanged(nameof(SelectedToolKinematic));
                Reload();
            }
        }

        public AdvancedTabItemViewModel(RobotEditor editor) : base(editor)
        {
            Title = Resources.Resources.TabAxisLabel;
            Reload();
        }

        /// <summary>
        /// Reads the axes of the main and the tool kinematic again.
        /// </summary>
        public void Reload()
        {
            var axisNames = new List<string>();
            axisNames.AddRange(KinematicsHelper.GetMainKinematicFB(Editor)?.AxisNames ?? new List<string>());
            axisNames.AddRange(KinematicsHelper.GetToolKinematicFB(Editor)?.AxisNames ?? new List<string>());
            AxisNames = axisNames;
            OnPropertyChanged(nameof(AxisNames));
        }
    }
}
