using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Interface for a combobox textlist
    /// </summary>
    [ReleasedInterface]
    public interface IComboboxTextlistInfo
    {
        /// <summary>Readable name of the combobox textlist
        /// </summary>
        string TextlistName { get; }
        /// <summary>Unique Guid of the combobox textlist
        /// </summary>
        Guid TextlistGuid { get; }
    }
}
