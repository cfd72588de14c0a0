using System;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider2
        : IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>Handle for the font library of the target
        /// </summary>
        IVisualTargetFonts TargetFonts
        {
            get;
        }

        /// <summary>Handle for the color library of the target
        /// </summary>
        IVisualTargetColors TargetColors
        {
            get;
        }

        /// <summary>String with all available elements for target visualization.
        /// The different elements are separated with '|' characters.
        /// </summary>
        string AvailableTargetVisualElements
        {
            get;
        }

        /// <summary>All not available elements in the target
        /// </summary>
        string NotAvailableTargetVisualElements
        {
            get;
        }

        /// <summary>A string containing all available image formats
        /// </summary>
        [Obsolete("Please use IAvailableTargetConstraintsProvider6.AllSupportedImageFormats instead")]
        string TargetImageFormats
        {
            get;
        }

        /// <summary>Maximum number of visualizations that the target can support
        /// </summary>
        int MaxNumOfVisualizations
        {
            get;
        }

        /// <summary>Maximum number of elements that each visualization of the target can contain
        /// </summary>
        int MaxNumOfElementsPerVisualization
        {
            get;
        }
    }
}
