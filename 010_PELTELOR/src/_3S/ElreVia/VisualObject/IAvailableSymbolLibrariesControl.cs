using System.Collections.Generic;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Interface to handle usage of symbol libraries in the target visualization.
    /// </summary>
    /// <remarks>See <see cref="VisuSymbolLibraryInfos"/> for a list of all retrievable entries.</remarks>
    [ReleasedInterface]
    public interface IAvailableSymbolLibrariesControl
    {
        /// <summary>
        /// List of all available (not disabled) symbol libraries that are referenced in the visualization
        /// </summary>
        IEnumerable<ISymbolLibraryInfo> VisuSymbolLibraryInfos { get; }

        /// <summary>
        /// Should be called after changing the Enabled state of an ISymbolLibraryInfo.
        /// </summary>
        void StoreSymbolLibraryConfiguration();

        /// <summary>
        /// Should be called to retrieve the current Enabled state of an ISymbolLibraryInfo.
        /// </summary>
        void LoadSymbolLibraryConfiguration();
    }
}
