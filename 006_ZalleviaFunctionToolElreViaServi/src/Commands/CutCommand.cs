using _3S.ElreVia.Core.Objects;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which copies selected objects or text to the clipboard and removes the original.
    /// </summary>
    /// <seealso cref="EditCommand" />
    internal class CutCommand : EditCommand
    {
        /// <summary>
        /// Constructor <see cref="CutCommand"/>
        /// </summary>
        internal CutCommand()
            : base(TypeGuids.Commands.Edit.Cut)
        {
        }
    }
}
