using System;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider
        : IAvailableTargetProvider
    {
        /// <summary>String with all available elements for target visualization.
        /// The different elements are separated with '|' characters.
        /// </summary>
        string InteriorRotationElements
        {
            get;
        }
    }
}
