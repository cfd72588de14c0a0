/*
 * Menu entry for a plain command. All state handling comes from CdsCommandMenuItemViewModel, and
 * Dump writes the padded Guid field line with the command's type and name as a trailing comment.
 */
using System;
using System.Text;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    public class StandardCommandMenuItemViewModel : CdsCommandMenuItemViewModel
    {
        public StandardCommandMenuItemViewModel(Guid commandGuid, StandardCommand command, Workspace workspace) : base(
            commandGuid, command, workspace)
        {
        }

        public override void Dump(Action<string> dumpAction, int level = 0)
        {
            // Padding to 144 characters aligns the trailing comments of sibling lines.
            var sb = new StringBuilder(
                $"{string.Empty.PadRight(4*level)}public static readonly Guid {TrimName()} = new Guid(\"{{{CommandGuid}}}\");"
                    .PadRight(144));
            sb.Append("// " + Command.ElreViaCommand.GetType().FullName + "; [" + Command.Name + "]");
            dumpAction(sb.ToString());
        }
    }
}
