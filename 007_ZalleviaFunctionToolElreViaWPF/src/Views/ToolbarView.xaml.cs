/*
 * Refreshes the commands of a popup menu item each time a submenu opens, by running
 * UpdateCommandsCommand on the PopupMenuItemViewModel behind the opened element.
 */
using System.Windows;
using System.Windows.Controls;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class ToolbarView : UserControl
    {
        public ToolbarView()
        {
            InitializeComponent();
        }

        private void MenuItem_OnSubmenuOpened(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as FrameworkElement)?.DataContext is PopupMenuItemViewModel popup)
            {
                popup.UpdateCommandsCommand.Execute(null);
            }
        }
    }
}
