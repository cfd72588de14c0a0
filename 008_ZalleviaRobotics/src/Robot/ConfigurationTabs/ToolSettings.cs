using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.ToolTab
{
    /// <summary>
    /// The serialization names are the storage keys: renaming the OffsetZ property keeps the key
    /// "Offset", but changing that string changes the key.
    /// </summary>
    [TypeGuid("{53523C04-5468-401A-BA08-6B690282B240}")]
    [StorageVersion("0.0.0.1")]
    public class ToolSettings : GenericObject2, IToolSettings
    {
        /// <summary>
        /// Only required in the <see cref="ToolTabItemViewModel"/> temporarily.
        /// </summary>
        public int HandAxesCount { get; set; }

        /// <summary>
        /// Configured C tool offset value in mm. (Degrees in API)
        /// </summary>
        [DefaultSerialization("OffsetC")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.TakeReference)]
        public double OffsetC { get; set; }

        /// <summary>
        /// Configured X tool offset value in mm.
        /// </summary>
        [DefaultSerialization("OffsetX")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.TakeReference)]
        public double OffsetX { get; set; }

        /// <summary>
        /// Configured Y tool offset value in mm.
        /// </summary>
        [DefaultSerialization("OffsetY")]
        [StorageVersion("0.0.0.2")]
        [DefaultDuplication(DuplicationMethod.TakeReference)]
        public double OffsetY { get; set; }

        /// <summary>
        /// Configured Z tool offset value in mm.
        /// </summary>
        [DefaultSerialization("Offset")]
        [StorageVersion("0.0.0.1")]
        [DefaultDuplication(DuplicationMethod.TakeReference)]
        public double OffsetZ { get; set; }
    }
}
