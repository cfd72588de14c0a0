using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualElem;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// Describes an action that executes a standard action, like a mouse click or a mouse down, etc.
    /// </summary>
    [ReleasedInterface]
    public interface IExecuteStandardAction : IHotkeyAction
    {
        /// <summary>
        /// Handle of input action to execute
        /// </summary>
        IInputAction InputAction { get; set; }
    }
}
