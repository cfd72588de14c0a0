/*
 * Menu entry whose children come from a list command's changing set of sub commands. Each sub
 * command gets one SubCommandMenuItemViewModel, cached by the sub command and never removed.
 * Update runs at construction and on each Updated event; it shows the sub commands still listed
 * and hides the rest. The default collection view over Items sorts by name and filters out hidden
 * children, and IsEnabled reports whether any child is visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Zallevia.FunctionTool.ElreViaService.Commands;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu
{
    public class ListCommandMenuItemViewModel : CdsCommandMenuItemViewModel, IDeactivable
    {
        private readonly ObservableCollection<SubCommandMenuItemViewModel> _items;
        private readonly ListCollectionView _itemCollectionView;
        /// <summary>
        /// Maps each sub command ever seen to its view model, so a sub command that disappears and
        /// later returns reuses the same item.
        /// </summary>
        private readonly Dictionary<ListCommand.SubCommand, SubCommandMenuItemViewModel> _subCommandCache;

        public ListCommandMenuItemViewModel(Guid commandGuid, ListCommand command, Workspace workspace) :
            base(commandGuid, command, workspace)
        {
            _subCommandCache = new Dictionary<ListCommand.SubCommand, SubCommandMenuItemViewModel>();

            _items = new ObservableCollection<SubCommandMenuItemViewModel>();
            Items = new ReadOnlyObservableCollection<SubCommandMenuItemViewModel>(_items);

            _itemCollectionView = (ListCollectionView) CollectionViewSource.GetDefaultView(Items);
            _itemCollectionView.SortDescriptions.Add(new SortDescription
            {
                PropertyName = nameof(SubCommandMenuItemViewModel.Name),
                Direction = ListSortDirection.Ascending
            });
            // Every item in the collection is a SubCommandMenuItemViewModel, so the cast holds.
            _itemCollectionView.Filter = o => ((SubCommandMenuItemViewModel) o).Visibility == Visibility.Visible;

            command.Updated += (sender, args) => { Update(); };
            Update();
        }

        private void Update()
        {
            var validItems = new HashSet<ListCommand.SubCommand>();

            foreach (var subCommand in ((ListCommand) Command).SubCommands)
            {
                validItems.Add(subCommand);

                if (!_subCommandCache.TryGetValue(subCommand, out var item))
                {
                    item = new SubCommandMenuItemViewModel(subCommand, Workspace);
                    _subCommandCache.Add(subCommand, item);
                    _items.Add(item);
                }
            }

            // Example: sub commands {A, B}, then later {B, C}. A stays in _items but becomes
            // Hidden, C is added, and the view shows B and C.
            foreach (var item in _items)
            {
                item.Visibility = validItems.Contains(item.Command) ? Visibility.Visible : Visibility.Hidden;
            }

            // The view does not re-run its filter when an item's Visibility changes, so without
            // Refresh shown and hidden items would not change in the view.
            _itemCollectionView.Refresh();
            // IsEnabled is computed rather than stored, so its change has to be announced here.
            OnPropertyChanged(nameof(IsEnabled));
        }

        public override void Dump(Action<string> dumpAction, int level = 0)
        {
            // Emits one C# field line, indented four spaces per level, with the Guid wrapped in
            // braces inside the string. The line is padded to 144 characters so the trailing
            // comments line up.
            var sb = new StringBuilder(
                $"{string.Empty.PadRight(4*level)}public static readonly Guid {TrimName()} = new Guid(\"{{{CommandGuid}}}\");"
                    .PadRight(144));
            sb.Append("// " + Command.ElreViaCommand.GetType().FullName + "; [" + Command.Name + "]");
            dumpAction(sb.ToString());
        }

        public IEnumerable<SubCommandMenuItemViewModel> Items { get; }

        public bool IsEnabled => Items.Any(i => i.Visibility == Visibility.Visible);
    }
}
