using System.Collections.Generic;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider6
        : IAvailableTargetConstraintsProvider5, IAvailableTargetConstraintsProvider4, IAvailableTargetConstraintsProvider3, IAvailableTargetConstraintsProvider2, IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>All image formats natively supported by the Runtime
        /// </summary>
        IEnumerable<string> NativelySupportedImageFormats
        {
            get;
        }

        /// <summary>All image formats supported by the Runtime and transferred in LMP package
        /// </summary>
        IEnumerable<string> AllSupportedImageFormats
        {
            get;
        }
    }
}
