/*
 * Wraps one reduced-axis-speed entry for binding in the limits view. Setting Value writes the
 * change straight into the editor's modifiable robot object. When the editor gives no modifiable
 * object, the value falls back to the saved one.
 */
using System;
using System.Linq;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    public class ReducedAxisSpeedViewItem : ObservableBase
    {
        private string _axisName = string.Empty;
        private readonly RobotObject.RobotEditor _editor;
        private double _value;

        public string AxisName
        {
            get { return _axisName; }
            private set
            {
                _axisName = value;
                OnPropertyChanged("AxisName");
            }
        }

        public bool IsEulerWrist { get; set; }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;

                // The saved entry is looked up in the read-only robot object by axis name,
                // ignoring case. The write-back happens only when exactly one entry matches and
                // its value differs from the new one.
                var savedItemList = _editor.GetRobotObjectToRead()?.Limits?.ReducedAxisSpeed?.Where(item => item.AxisName.Equals(this.AxisName, StringComparison.InvariantCultureIgnoreCase))?.ToList();
                var savedItem = (savedItemList?.Count == 1) ? savedItemList[0] : null;
                if (savedItem != null && savedItem.Value != _value)
                {
                    var robotObject = _editor.GetRobotObjectToModifyByEditor();
                    if (robotObject == null)
                    {
                        // Editing is not possible here, so the shown value returns to the saved
                        // one. For example, if the saved value is 50 and the user enters 30, the
                        // view shows 50 again once the change notification below fires.
                        _value = savedItem.Value;
                    }
                    else
                    {
                        if (robotObject.Limits.ReducedAxisSpeed.Count > 0)
                        {
                            // First throws if the modifiable list has entries but none with this
                            // axis name.
                            robotObject.Limits.ReducedAxisSpeed.First(item => item.AxisName.Equals(this.AxisName, StringComparison.InvariantCultureIgnoreCase)).Value = this._value;
                        }
                    }
                }

                OnPropertyChanged("Value");
            }
        }
        public ReducedAxisSpeedViewItem(RobotObject.RobotEditor editor, IReducedAxisSpeedSettings reducedAxisSpeedSettings)
        {
            _editor = editor;
            if (reducedAxisSpeedSettings == null)
            {
                return;
            }

            // AxisName must be assigned before Value, because the Value setter looks up the saved
            // entry by name. When the value equals the saved one, nothing is written. If the
            // settings are null, AxisName stays empty and Value stays 0.
            this.AxisName = reducedAxisSpeedSettings.AxisName;
            this.Value = reducedAxisSpeedSettings.Value;
            this.IsEulerWrist = reducedAxisSpeedSettings.IsEulerWrist;
        }
    }
}
