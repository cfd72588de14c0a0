/*
 * Adds one read-only flag for per-element antialiasing in the target visualization on top of
 * version 8. A single reference of this type also reaches every property declared by the earlier
 * versions, since all of them are inherited.
 */
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider9
        : IAvailableTargetConstraintsProvider8, IAvailableTargetConstraintsProvider7, IAvailableTargetConstraintsProvider6, IAvailableTargetConstraintsProvider5, IAvailableTargetConstraintsProvider4, IAvailableTargetConstraintsProvider3, IAvailableTargetConstraintsProvider2, IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>true or false accordingly
        /// </summary>
        bool TargetvisualizationAntialiasingPerSingleElement
        {
            // Read-only here; the value comes from the implementing provider.
            get;
        }
    }
}
