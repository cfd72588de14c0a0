/*
 * Submenu view model holding a list of child menu items. Items are adopted at construction or
 * through Insert, which set their Parent and run Refresh. InnerRefresh then tidies separators,
 * derives the popup's own visibility from its children and refreshes the filtered view.
 * UpdateCommandsCommand walks the subtree and asks each command to update its state from the
 * current project selection. The class also offers a depth-first walk, a name lookup for direct
 * child popups, recursive disposal, and a Dump that writes the tree as nested static classes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using _3S.ElreVia.Core.Objects;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class PopupMenuItemViewModel : MenuItemViewModelBase
    {
        /// <summary>
        /// Nonzero while InnerRefresh is running, and nested calls made during that pass return
        /// without doing any work.
        /// </summary>
        private int _recursionLock;
        /// <summary>
        /// A plain list without change notification, so ItemsView sees additions only after its
        /// Refresh.
        /// </summary>
        private readonly List<MenuItemViewModelBase> _items;

        public PopupMenuItemViewModel(string name, string header, IEnumerable<MenuItemViewModelBase> subItems)
        {
            Header = header;
            Name = name;
            _items = new List<MenuItemViewModelBase>();
            Items = new ReadOnlyCollection<MenuItemViewModelBase>(_items);

            ItemsView = CollectionViewSource.GetDefaultView(Items);
            // Hidden children are left out of the view, so bound menus show only visible items.
            ItemsView.Filter = item => ((MenuItemViewModelBase) item).Visibility == Visibility.Visible;

            foreach (var item in subItems)
            {
                _items.Add(item);
                item.Parent = this;
            }

            UpdateCommandsCommand = new RelayCommand(obj => UpdateCommands(this));

            Refresh();
        }

        public ICommand UpdateCommandsCommand { get; }

        private static void UpdateCommands(PopupMenuItemViewModel item)
        {
            // Without a primary project, or when it reports no selection, an empty array is passed
            // instead of null.
            ISVNode[] selection = ElreVia.Singleton.ProjectManager.PrimaryProject?.SelectedSVNodes ?? new ISVNode[0];

            foreach (var subItem in item.Items)
            {
                var popupItem = subItem as PopupMenuItemViewModel;
                if (popupItem != null)
                {
                    UpdateCommands(popupItem);
                    continue;
                }

                // Separators and sub command items are not command view models, so they are
                // skipped.
                var commandItem = subItem as CdsCommandMenuItemViewModel;
                commandItem?.Command.UpdateState(selection);
            }
        }

        public void Insert(int index, MenuItemViewModelBase item)
        {
            // List.Insert throws for an index below zero or above the count.
            _items.Insert(index, item);
            item.Parent = this;
            Refresh();
        }

        protected override void InnerRefresh()
        {
            if (_recursionLock != 0)
            {
                return;
            }

            try
            {
                _recursionLock++;
                MenuItemViewModelBase prevItem = null;
                var newVisibility = false;

                // Example: [Sep1, hidden Cmd, Sep2, visible Cmd, Sep3]. Sep1 stays visible because
                // nothing precedes it, and Sep2 is hidden because the previous visible item is
                // Sep1. Sep3 is visible in the loop but hidden afterwards as the last visible
                // item. The popup is visible because one command is.
                foreach (var item in Items)
                {
                    if (item is SeparatorMenuItemViewModel separatorMenuItemViewModel)
                    {
                        // Only a visible item updates prevItem, so a separator following another
                        // visible separator is hidden even with hidden items between them.
                        separatorMenuItemViewModel.Visibility = prevItem is SeparatorMenuItemViewModel
                            ? Visibility.Hidden
                            : Visibility.Visible;
                    }
                    else if (item is CdsCommandMenuItemViewModel command)
                    {
                        if (command.Visibility == Visibility.Visible)
                        {
                            newVisibility = true;
                        }
                    }
                    else if (item.Visibility == Visibility.Visible)
                    {
                        newVisibility = true;
                    }

                    if (item.Visibility == Visibility.Visible)
                    {
                        prevItem = item;
                    }
                }

                // A trailing separator is hidden, while a leading one stays visible because
                // prevItem is still null when it is checked.
                if (prevItem is SeparatorMenuItemViewModel)
                {
                    prevItem.Visibility = Visibility.Hidden;
                }

                // The popup is visible only if at least one non-separator child is visible, so
                // separators alone never make it visible.
                Visibility = newVisibility ? Visibility.Visible : Visibility.Hidden;
                // Needed because _items sends no change notification and filter results do not
                // update by themselves.
                ItemsView.Refresh();
            }
            finally
            {
                _recursionLock--;
            }
        }

        /// <summary>
        /// Pre-order and lazy: each popup is yielded before its own descendants.
        /// </summary>
        public IEnumerable<MenuItemViewModelBase> GetAllItems()
        {
            foreach (var item in Items)
            {
                yield return item;
                if (item is PopupMenuItemViewModel popupMenuItemViewModel)
                {
                    foreach (var subItem in popupMenuItemViewModel.GetAllItems())
                    {
                        yield return subItem;
                    }
                }
            }
        }

        /// <summary>
        /// At level 1 this writes a blank line, the class line and an opening brace indented four
        /// spaces, the children at level 2, then the closing brace and another blank line.
        /// </summary>
        public override void Dump(Action<string> dumpAction, int level = 0)
        {
            dumpAction(string.Empty);
            dumpAction($"{string.Empty.PadRight(4 * level)}public static class {TrimName()}");
            dumpAction($"{string.Empty.PadRight(4 * level)}{{");

            level++;
            foreach (var subItem in Items)
            {
                subItem.Dump(dumpAction, level);
            }

            level--;
            dumpAction($"{string.Empty.PadRight(4 * level)}}}");
            dumpAction(string.Empty);
        }

        public PopupMenuItemViewModel this[string name]
        {
            // Searches direct children only, and returns null when no child popup has exactly that
            // name.
            get { return Items.OfType<PopupMenuItemViewModel>().FirstOrDefault(item => item.Name == name); }
        }

        public IEnumerable<MenuItemViewModelBase> Items { get; }
        public ICollectionView ItemsView { get; }

        protected override void Dispose(bool disposing)
        {
            // Child popups dispose their own children in turn, so the whole subtree is disposed
            // before the list is cleared.
            foreach (var item in _items)
            {
                item.Dispose();
            }

            _items.Clear();

            base.Dispose(disposing);
        }
    }
}
