using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider10
        : IAvailableTargetConstraintsProvider9
    {
        /// <summary>true or false accordingly
        /// </summary>
        bool ConfigurableRoundRectRadius
        {
            get;
        }
    }
}
