using System;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider7
        : IAvailableTargetConstraintsProvider6, IAvailableTargetConstraintsProvider5, IAvailableTargetConstraintsProvider4, IAvailableTargetConstraintsProvider3, IAvailableTargetConstraintsProvider2, IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>true or false accordingly
        /// </summary>
        bool SupportSemiTransparentDrawing
        {
            get;
        }

        /// <summary>String with all available elements for target visualization.
        /// The different elements are separated with '|' characters.
        /// </summary>
        string AdditionalAvailableTargetVisualElements
        {
            get;
        }

        /// <summary>Omitted
        /// </summary>
        bool SVGFullSupported
        {
            get;
        }

        /// <summary>Default value for the transfer of converted images and vector images
        /// </summary>
        bool TransferSvgAndConvertedImagesDefaultValue
        {
            get;
        }
    }
}
