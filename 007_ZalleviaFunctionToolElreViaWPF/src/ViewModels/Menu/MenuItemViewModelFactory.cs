/*
 * Turns menu descriptions and command GUIDs into menu view models. A popup description is built
 * recursively into a PopupMenuItemViewModel, and a command item is resolved through the command
 * manager and mapped by command type. A separator becomes a SeparatorMenuItemViewModel. Anything
 * that cannot be mapped yields null, and the list overload drops those nulls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.Core.Views;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public static class MenuItemViewModelFactory
    {
        public static IEnumerable<MenuItemViewModelBase> Create(IEnumerable<IMenuItemBase> items, Workspace workspace)
        {
            // The result is lazy: view models are created on enumeration, and each enumeration
            // creates new ones.
            return items.Select(m => Create(m, workspace)).Where(item => item != null);
        }

        public static MenuItemViewModelBase Create(IMenuItemBase elreviaItem, Workspace workspace)
        {
            // Kinds are checked in the order popup, command, separator, and an item of none of
            // these kinds returns null.
            var popupItem2 = elreviaItem as IPopupMenuItem2;
            if (popupItem2 != null)
            {
                // Children are built with the same workspace as the popup.
                return new PopupMenuItemViewModel(popupItem2.DefaultName,
                    popupItem2.GetLocalizedText(CultureInfo.CurrentUICulture, true), Create(popupItem2.Items, workspace));
            }

            var commandItem = elreviaItem as ICommandMenuItem;
            if (commandItem != null)
            {
                return Create(commandItem.CommandGuid, workspace);
            }

            if (elreviaItem is ISeparatorMenuItem)
            {
                return new SeparatorMenuItemViewModel();
            }

            return null;
        }

        public static MenuItemViewModelBase Create(Guid commandGuid, Workspace workspace)
        {
            // An unknown GUID returns null, so the entry disappears from the list overload's
            // result.
            var command = ElreVia.Singleton.CommandManager.GetCommand(commandGuid);
            if (command == null)
            {
                return null;
            }

            // The first matching type in the order list, standard, toggle decides the view model.
            // A command of any other type returns null.
            var listCommand = command as ListCommand;
            if (listCommand != null)
            {
                return new ListCommandMenuItemViewModel(commandGuid, listCommand, workspace);
            }

            var standardCommand = command as StandardCommand;
            if (standardCommand != null)
            {
                return new StandardCommandMenuItemViewModel(commandGuid, standardCommand, workspace);
            }

            var toggleCommand = command as ToggleCommand;
            if (toggleCommand != null)
            {
                return new ToggleCommandMenuItemViewModel(commandGuid, toggleCommand, workspace);
            }

            return null;
        }

        public static MenuItemViewModelBase CreateSeparator()
        {
            return new SeparatorMenuItemViewModel();
        }
    }
}
