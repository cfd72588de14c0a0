/*
 * Turns the robot's saved motion limits into a text fragment of PLC Structured Text that sets a
 * SpeedConfiguration structure, an orientation mode and an optional reposition mode. LimitSettings
 * holds the persisted values, and each one starts from a default constant in Common. ToGVLCode
 * reads these properties in a fixed order: the movement, jog and reposition data sets, then the
 * reduced Cartesian speed, the optional per-axis reduced speeds, the orientation mode and the
 * optional reposition mode. AppendLimitSettings writes each data set in one shared layout. The
 * ReducedAxisSpeed entries and ToolSettings are nested objects, stored and duplicated deeply with
 * their owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Text;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab;
using Zallevia.Robotics.Robot.ConfigurationTabs.ToolTab;
using static Zallevia.Robotics.Common;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    /// <summary>
    /// The TypeGuid and StorageVersion attributes identify this type to the serialization of the
    /// _3S.ElreVia.Core object model, and every property below uses the same framework attributes
    /// to mark it as stored and deep-copied.
    /// </summary>
    [TypeGuid("{52BCEA83-94E9-43BF-B612-12F4CBD9D332}")]
    [StorageVersion("0.0.0.2")]
    [Serializable]
    public class LimitSettings : GenericObject2, ILimitSettings
    {
        /// <summary>
        /// The result starts with a tab and has no trailing newline, and its members are separated
        /// by leading commas. With no reduced axis speeds and RepositionMode None it ends with
        /// "\t)" followed by ",\tOrientationMode := ...".
        /// </summary>
        public string ToGVLCode()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("\tSpeedConfiguration := (");
            
            // Default speed limit settings
            sb.Append("\t\tstDefaultDataSet := (\n");
            // Each data set passes speed, acceleration and jerk first, then the three PTP factors.
            // The helper closes the data set with "),", so the next member starts cleanly.
            AppendLimitSettings(sb, MovementMaxSpeed, MovementMaxAcceleration, MovementMaxJerk, MovementMaxSpeedPTP, MovementMaxAccelerationPTP, MovementMaxJerkPTP);

            // Jog speed limit settings
            sb.Append("\t\tstJogDataSet := (\n");
            AppendLimitSettings(sb, JoggingMaxSpeed, JoggingMaxAcceleration, JoggingMaxJerk, JoggingMaxSpeedPTP, JoggingMaxAccelerationPTP, JoggingMaxJerkPTP);

            // Reposition speed limit settings
            sb.Append("\t\tstRepositionLimits := (\n");
            AppendLimitSettings(sb, RepositioningMaxSpeed, RepositioningMaxAcceleration, RepositioningMaxJerk, RepositioningMaxSpeedPTP, RepositioningMaxAccelerationPTP, RepositioningMaxJerkPTP);

            // ReducedCartesianSpeed and ReducedAxisSpeedSettings
            sb.Append(Common.FormatPlcSTCodeIgnoreCulture("\t\tlrReducedCartesianSpeed:= {0}\n", LimitSpeed));
            // The array goes out only when the list has entries, and its own leading comma
            // separates it from lrReducedCartesianSpeed. With no entries nothing is written, and
            // the structure closes directly after the Cartesian speed.
            if (ReducedAxisSpeed.Count >= 1)
            {
                sb.Append(",\t\talrReducedAxisSpeed := [");
                foreach (var item in ReducedAxisSpeed)
                {
                    sb.Append(Common.FormatPlcSTCodeIgnoreCulture("{0}", item.Value));
                    // Each value except the last is followed by a comma, and the last one closes
                    // the array. For values 50, 30 and 20 the output is "[50,30,20]\n". The
                    // position comes from IndexOf, so it depends on where the item is found in the
                    // list.
                    sb.Append(ReducedAxisSpeed.IndexOf(item) == ReducedAxisSpeed.Count - 1 ? "]\n" : ",");
                }
            }
            // This closing parenthesis matches the opening "SpeedConfiguration := (", so the three
            // data sets and the reduced speeds must all be written before it.
            sb.Append("\t)"); // Closure of SpeedConfiguration structure

            // OrientationMode
            sb.AppendFormat(",\tOrientationMode := SM3_Robotics.SMC_ORIENTATION_MODE.{0}", OrientationMode);

            // repositionMode structure only to generate when repositionMode is set.
            if (!String.IsNullOrEmpty(RepositionMode) && RepositionMode != Common.RepositionModeType.None.ToUserReadableString())
            {
                // A RepositionMode equal to the name of RepositionModeType.PTP produces
                // repos_mode_ptp. Any other non-empty value that is not None produces
                // repos_mode_lin.
                sb.AppendFormat(",\tRepositionMode := FR_REPOS_MODE.repos_mode_{0}", RepositionMode == Common.RepositionModeType.PTP.ToString() ? "ptp" : "lin");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Writes two lines: the absolute speed, acceleration and jerk, then the PTP factors. The
        /// second line ends with "),\n", which closes the data set opened by the caller and adds
        /// the comma before the next member.
        /// </summary>
        private void AppendLimitSettings(StringBuilder sb, double maxSpeed, double maxAcceleration, double maxJerk, double maxSpeedPTP, double maxAccelerationPTP, double maxJerkPTP)
        {
            sb.Append(Common.FormatPlcSTCodeIgnoreCulture("\t\t\tlrSpeed := {0}, lrAcceleration := {1}, lrJerk := {2},\n", maxSpeed, maxAcceleration, maxJerk));
            sb.Append(Common.FormatPlcSTCodeIgnoreCulture("\t\t\tlrPtpSpeedFactor := {0}, lrPtpAccelerationFactor := {1}, lrPtpJerkFactor := {2}),\n",
                maxSpeedPTP,
                maxAccelerationPTP,
                maxJerkPTP));
        }

        /// <summary>
        /// Written to lrReducedCartesianSpeed in ToGVLCode, separate from the three data sets.
        /// </summary>
        [DefaultSerialization("LimitSpeed")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double LimitSpeed { get; set; } = LIMIT_SPEED_DEFAULT;

        [DefaultSerialization("MovementMaxSpeed")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxSpeed { get; set; } = MOVEMENT_MAX_SPEED_DEFAULT;

        [DefaultSerialization("MovementMaxSpeedPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxSpeedPTP { get; set; } = MOVEMENT_MAX_SPEED_PTP_DEFAULT;

        [DefaultSerialization("MovementMaxAcceleration")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxAcceleration { get; set; } = MOVEMENT_MAX_ACCELERATION_DEFAULT;

        [DefaultSerialization("MovementMaxAccelerationPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxAccelerationPTP { get; set; } = MOVEMENT_MAX_ACCELERATION_PTP_DEFAULT;

        [DefaultSerialization("MovementMaxJerk")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxJerk { get; set; } = MOVEMENT_MAX_JERK_DEFAULT;

        [DefaultSerialization("MovementMaxJerkPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double MovementMaxJerkPTP { get; set; } = MOVEMENT_MAX_JERK_PTP_DEFAULT;

        [DefaultSerialization("RepositioningMaxSpeed")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxSpeed { get; set; } = REPOSITIONING_MAX_SPEED_DEFAULT;

        [DefaultSerialization("RepositioningMaxSpeedPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxSpeedPTP { get; set; } = REPOSITIONING_MAX_SPEED_PTP_DEFAULT;

        [DefaultSerialization("RepositioningMaxAcceleration")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxAcceleration { get; set; } = REPOSITIONING_MAX_ACCELERATION_DEFAULT;

        [DefaultSerialization("RepositioningMaxAccelerationPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxAccelerationPTP { get; set; } = REPOSITIONING_MAX_ACCELERATION_PTP_DEFAULT;

        [DefaultSerialization("RepositioningMaxJerk")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxJerk { get; set; } = REPOSITIONING_MAX_JERK_DEFAULT;

        [DefaultSerialization("RepositioningMaxJerkPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double RepositioningMaxJerkPTP { get; set; } = REPOSITIONING_MAX_JERK_PTP_DEFAULT;

        [DefaultSerialization("JoggingMaxSpeed")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxSpeed { get; set; } = JOGGING_MAX_SPEED_DEFAULT;

        [DefaultSerialization("JoggingMaxSpeedPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxSpeedPTP { get; set; } = JOGGING_MAX_SPEED_PTP_DEFAULT;

        [DefaultSerialization("JoggingMaxAcceleration")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxAcceleration { get; set; } = JOGGING_MAX_ACCELERATION_DEFAULT;

        [DefaultSerialization("JoggingMaxAccelerationPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxAccelerationPTP { get; set; } = JOGGING_MAX_ACCELERATION_PTP_DEFAULT;

        [DefaultSerialization("JoggingMaxJerk")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxJerk { get; set; } = JOGGING_MAX_JERK_DEFAULT;

        [DefaultSerialization("JoggingMaxJerkPTP")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double JoggingMaxJerkPTP { get; set; } = JOGGING_MAX_JERK_PTP_DEFAULT;

        /// <summary>
        /// The order of this list sets the element order of the alrReducedAxisSpeed array.
        /// ReducedAxisSpeedViewItem finds entries here by AxisName, ignoring case.
        /// </summary>
        [DefaultSerialization("ReducedAxisSpeed")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public List<IReducedAxisSpeedSettings> ReducedAxisSpeed { get; set; } = new List<IReducedAxisSpeedSettings>();

        /// <summary>
        /// This string is inserted as-is after SMC_ORIENTATION_MODE., so it must be a member name
        /// of that PLC enumeration. The default is the name of OrientationModeType.Axis.
        /// </summary>
        [DefaultSerialization("OrientationMode")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public string OrientationMode { get; set; } = Common.OrientationModeType.Axis.ToString();

        /// <summary>
        /// Stored as the user-readable form of RepositionModeType. The default None makes ToGVLCode
        /// leave out the RepositionMode assignment.
        /// </summary>
        [DefaultSerialization("RepositionMode")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public string RepositionMode { get; set; } = Common.RepositionModeType.None.ToUserReadableString();

        /// <summary>
        /// This property carries a later storage version than the others, and ToolTabItemViewModel
        /// handles the case where it is null on a loaded robot object.
        /// </summary>
        [DefaultSerialization("ToolSettings")]
        [StorageVersion("3.5.15.14")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public IToolSettings ToolSettings { get; set; } = new ToolSettings();
    }
}
