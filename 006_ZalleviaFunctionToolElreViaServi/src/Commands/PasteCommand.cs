using _3S.ElreVia.Core.Objects;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which inserts the clipboard contents into the active view.
    /// </summary>
    /// <seealso cref="EditCommand" />
    internal class PasteCommand : EditCommand
    {
        /// <summary>
        /// Constructor <see cref="PasteCommand"/>
        /// </summary>
        internal PasteCommand()
            : base(TypeGuids.Commands.Edit.Paste)
        {
        }
    }
}
