namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which deletes selected objects or text.
    /// </summary>
    /// <seealso cref="EditCommand" />
    internal class DeleteCommand : EditCommand
    {
        /// <summary>
        /// Constructor <see cref="DeleteCommand"/>
        /// </summary>
        internal DeleteCommand()
            : base(TypeGuids.Commands.Edit.Delete)
        {
        }
    }
}
