using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Specialized <see cref="StandardCommand"/> which ensures that the current command text/tooltip text are properly refreshed.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    public class DynamicStandardCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="DynamicStandardCommand"/>
        /// </summary>
        /// <param name="elreviaCommand">The underlying <see cref="IStandardCommand"/>.</param>
        public DynamicStandardCommand(IStandardCommand elreviaCommand)
            : base(elreviaCommand)
        {
        }

        /// <inheritdoc />
        protected override void OnUpdateState()
        {
            SafeInvoke(() => Name = ElreViaCommand.Name ?? string.Empty);
            SafeInvoke(() => ToolTipText = ElreViaCommand.ToolTipText ?? string.Empty);

            base.OnUpdateState();
        }
    }
}
