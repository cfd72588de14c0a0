/*
 * Base view model for menu entries that wrap a command. It copies the command's name and icon
 * once, then mirrors the command's visibility and asks its parent to refresh when Enabled changes.
 * Subclasses hook further property changes through OnCommandPropertyChanged. A static handler,
 * attached once when the type is initialised, makes the workspace passed to an executing command
 * the active one.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Drawing;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    [DebuggerDisplay("{Name}, {Visibility}, {Command.Enabled}")]
    public abstract class CdsCommandMenuItemViewModel : MenuItemViewModelBase
    {
        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so the
        /// handler is attached a single time for all instances.
        /// </summary>
        static CdsCommandMenuItemViewModel()
        {
            CdsCommand.Executing += OnExecuting;
        }

        /// <summary>
        /// The second tuple item is acted on only when it is a Workspace. Any other value, null
        /// included, leaves the active workspace unchanged.
        /// </summary>
        private static void OnExecuting(object sender, ValueTuple<string[], object> e)
        {
            var workspace = e.Item2 as Workspace;
            if (workspace != null)
            {
                ElreVia.Singleton.WorkspaceManager.ActiveWorkspace = workspace;
            }
        }

        protected CdsCommandMenuItemViewModel(Guid commandGuid, CdsCommandWrapper command, Workspace workspace)
        {
            CommandGuid = commandGuid;
            Command = command;
            Workspace = workspace;

            // A command without a small icon leaves Icon unset.
            if (command.SmallIcon != null)
            {
                Icon = new Image {Source = command.SmallIcon.ToImageSource()};
            }

            command.PropertyChanged += Command_PropertyChanged;
            Header = command.Name;
            Name = command.Name;

            // Visibility is taken from the command once here, and later changes arrive through
            // Command_PropertyChanged.
            Visibility = Command.Visible ? Visibility.Visible : Visibility.Hidden;
        }

        public Guid CommandGuid { get; }

        public CdsCommandWrapper Command { get; }

        public Workspace Workspace { get; }

        private void Command_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(Command.Visible):
                    Visibility = Command.Visible ? Visibility.Visible : Visibility.Hidden;
                    break;
                case nameof(Command.Enabled):
                    // Parent stays null until a PopupMenuItemViewModel adopts this item, so an
                    // Enabled change before then refreshes nothing.
                    Parent?.Refresh();
                    break;
            }

            // Called for every property name, Visible and Enabled included, after the handling
            // above.
            OnCommandPropertyChanged(e.PropertyName);
        }

        protected virtual void OnCommandPropertyChanged(string name)
        {
        }
    }
}
