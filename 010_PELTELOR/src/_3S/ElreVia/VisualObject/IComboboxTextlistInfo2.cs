using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Interface for a combobox textlist
    /// </summary>
    [ReleasedInterface]
    public interface IComboboxTextlistInfo2 : IComboboxTextlistInfo
    {
        /// <summary>Returns the project ID of the project in which it is used
        /// </summary>
        string ProjectId { get; }
    }
}
