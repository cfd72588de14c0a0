using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using Zallevia.FunctionTool.ElreViaWPF.Views;

namespace Zallevia.FunctionTool.ElreViaWPF.AttachedProperties
{
    public class TreeViewItemClickBehavior
    {
        public static readonly DependencyProperty DoubleClickProperty =
            DependencyProperty.RegisterAttached("DoubleClick", typeof(NavigatorItemViewModel), typeof(TreeViewItemClickBehavior), new FrameworkPropertyMetadata(ClickCommandChanged));
        
        /// <summary> Gets the DoubleClickProperty dependency property for the specified object. </summary>
        /// <param name="obj">  The specified object. </param>
        /// <returns>   The DoubleClickProperty </returns>
        public static NavigatorItemViewModel GetDoubleClick(DependencyObject obj)
        {
            return (NavigatorItemViewModel)obj.GetValue(DoubleClickProperty);
        }

        /// <summary> Sets the DoubleClickProperty dependency property for the specified object. </summary>
        /// <param name="obj">    The specified object. </param>
        /// <param name="value">  The value. </param>
        public static void SetDoubleClick(DependencyObject obj, object value)
        {
            obj.SetValue(DoubleClickProperty, value);
        }

        /// <summary> Click command changed. </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="args">   The arguments. </param>
        private static void ClickCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is not Grid item)
                return;

            if (args.NewValue != null && args.OldValue == null)
            {
                item.PreviewMouseDown += GridOnPreviewMouseDown;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                item.PreviewMouseDown -= GridOnPreviewMouseDown;
            }
        }

        /// <summary> Grid on mouse down. </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="args">   The arguments. </param>
        private static void GridOnPreviewMouseDown(object sender, MouseButtonEventArgs args)
        {
            if (args.ClickCount != 2)
                return;

            var grid = sender as Grid;

            if(grid?.DataContext is not NavigatorItemViewModel itemViewModel)
                return;

            NavigatorViewModel navi = FindParentNavi(grid);

            if (navi.OpenEditorViewCommand != null && 
                navi.OpenEditorViewCommand.CanExecute(itemViewModel))
                    navi.OpenEditorViewCommand.Execute(itemViewModel);
            
            args.Handled = true;
        }

        private static NavigatorViewModel FindParentNavi(DependencyObject o)
        {
            while (o is not NavigatorView)
            {
                o = VisualTreeHelper.GetParent(o) ?? LogicalTreeHelper.GetParent(o);
                if(o == null)
                    break;
            }

            return (o as NavigatorView)?.DataContext as NavigatorViewModel;
        }
    }
}
