/*
 * Menu entry for a toggle command that mirrors the command's Checked state in IsChecked. The state
 * is set at construction and updated whenever the command reports a Checked change. Dump writes
 * the same Guid field line as the other command entries.
 */
using System;
using System.Text;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    public class ToggleCommandMenuItemViewModel : CdsCommandMenuItemViewModel
    {
        private bool _isChecked;

        public ToggleCommandMenuItemViewModel(Guid commandGuid, ToggleCommand command, Workspace workspace) : base(
            commandGuid, command, workspace)
        {
            IsChecked = command.Checked;
        }

        protected override void OnCommandPropertyChanged(string name)
        {
            if (name == nameof(ToggleCommand.Checked))
            {
                // The base class stores the command as CdsCommandWrapper, and the constructor only
                // accepts a ToggleCommand, so this cast holds.
                IsChecked = ((ToggleCommand) Command).Checked;
            }
        }

        public override void Dump(Action<string> dumpAction, int level = 0)
        {
            var sb = new StringBuilder(
                $"{string.Empty.PadRight(4*level)}public static readonly Guid {TrimName()} = new Guid(\"{{{CommandGuid}}}\");"
                    .PadRight(144));
            sb.Append("// " + Command.ElreViaCommand.GetType().FullName + "; [" + Command.Name + "]");
            dumpAction(sb.ToString());
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // The XOR is false when both values are equal, so setting the current value, false
                // to false or true to true, raises no notification.
                if (!(value ^ _isChecked))
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
    }
}
