using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
    /// <summary>
    /// Describes a visualization's access group and whether or not the groups members are allowed to operate the current visualization.
    /// </summary>
    [ReleasedInterfaceAttribute]
    public interface IVisuAccessRightInHotkey
    {
        /// <summary>
        /// The access group name.
        /// </summary>
        string GroupName
        { get; set; }

        /// <summary>
        /// The access group's id.
        /// </summary>
        int GroupId
        { get; set; }

        /// <summary>
        /// Specifies whether or not the group's members are allowed to operate.
        /// </summary>
        bool IsOperable
        { get; set; }
    }
}
