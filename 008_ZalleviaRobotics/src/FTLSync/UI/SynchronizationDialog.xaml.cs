/*
 * Code-behind for the WPF synchronization dialog. A mouse release on a cell's grid becomes a
 * forward or backward step of that cell's sync action, and the two shift buttons run the matching
 * commands of the view model set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zallevia.Robotics.FTLSync.Model;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.FTLSync.UI
{
    /// <summary>
    /// Interaction logic for SynchronizationDialog.xaml
    /// </summary>
    public partial class SynchronizationDialog
    {
        public SynchronizationDialog()
        {
            ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
        }

        private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GetSyncActionAndStateControl(sender)?.HandleMouseLeftButtonUpEvent();
        }

        private void UIElement_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            GetSyncActionAndStateControl(sender)?.HandleMouseRightButtonUpEvent();
        }

        /// <summary>
        /// The sender is cast to Grid, so these handlers must only be attached to Grid elements. A
        /// grid with zero or several children, or whose only child is another control, yields null
        /// and the click is ignored.
        /// </summary>
        private SyncActionAndStateControl GetSyncActionAndStateControl(object sender)
        {
            var children = ((Grid)sender).Children;
            if (children.Count != 1)
            {
                return null;
            }
            return children[0] as SyncActionAndStateControl;
        }

        /// <summary>
        /// Nothing happens if DataContext is not an FTLSyncDialogViewModel or the command is null.
        /// </summary>
        private void ShiftAllSelectedActionsLeft_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as FTLSyncDialogViewModel)?.ShiftAllSelectedActionsLeftCommand?.Execute(null);
        }

        private void ShiftAllSelectedActionsRight_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as FTLSyncDialogViewModel)?.ShiftAllSelectedActionsRightCommand?.Execute(null);
        }
    }
}
