namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which redoes the user changes.
    /// </summary>
    /// <seealso cref="EditCommand" />
    internal class RedoCommand : EditCommand
    {
        /// <summary>
        /// Constructor <see cref="RedoCommand"/>
        /// </summary>
        internal RedoCommand()
            : base(TypeGuids.Commands.Edit.Redo)
        {
        }
    }
}
