using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Interface for a combobox textlist
    /// </summary>
    [ReleasedInterface]
    public interface IComboboxTextlistInfo3 : IComboboxTextlistInfo2
    {
        /// <summary>Returns whether the combobox textlist belongs to a textlist enumeration
        /// </summary>
        bool BelongsToTextListEnumeration { get; }
    }
}
