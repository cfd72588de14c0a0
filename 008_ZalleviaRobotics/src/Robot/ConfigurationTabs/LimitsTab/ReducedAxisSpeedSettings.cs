/*
 * Stores one reduced-speed entry per axis: the axis name, a wrist flag and a speed value.
 * LimitSettings keeps these entries in ReducedAxisSpeed and writes each Value into the PLC
 * alrReducedAxisSpeed array. ReducedAxisSpeedViewItem matches entries by AxisName, ignoring case.
 */
using System;
using System.Runtime.Versioning;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    [TypeGuid("{C2BD00FC-9A50-42C5-B9D7-ED8BF3DBCC05}")]
    [StorageVersion("0.0.0.1")]
    [Serializable]
    public class ReducedAxisSpeedSettings : GenericObject2, IReducedAxisSpeedSettings
    {
        [DefaultSerialization("AxisName")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public string AxisName { get; set; }

        [DefaultSerialization("IsEulerWrist")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public bool IsEulerWrist { get; set; }

        /// <summary>
        /// A new entry starts at 50 until a value is set.
        /// </summary>
        [DefaultSerialization("Value")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        public double Value { get; set; } = 50;

    }
}
