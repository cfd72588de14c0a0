/*
 * View model for one sub command of a list command, taking its header, name and icon from the sub
 * command once at construction. It does not derive from CdsCommandMenuItemViewModel, so it neither
 * tracks command state nor receives UpdateState calls.
 */
using System;
using System.Windows.Controls;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK.Drawing;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    public class SubCommandMenuItemViewModel : MenuItemViewModelBase
    {
        public SubCommandMenuItemViewModel(ListCommand.SubCommand command, Workspace workspace)
        {
            Command = command;
            Workspace = workspace;

            if (command.SmallIcon != null)
            {
                Icon = new Image {Source = command.SmallIcon.ToImageSource()};
            }

            Header = command.Name;
            Name = command.Name;
        }

        public Workspace Workspace { get; }

        /// <summary>
        /// Left empty, so sub commands are absent from dumped output.
        /// </summary>
        public override void Dump(Action<string> dumpAction, int level = 0)
        {
        }

        public ListCommand.SubCommand Command { get; }
    }
}
