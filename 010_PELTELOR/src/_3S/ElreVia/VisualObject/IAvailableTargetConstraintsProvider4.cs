using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider4
        : IAvailableTargetConstraintsProvider3, IAvailableTargetConstraintsProvider2, IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>true/false accordingly
        /// </summary>
        bool SupportGradientFill
        {
            get;
        }
    }
}
