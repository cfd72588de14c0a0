/*
 * A dialog view that passes the entered password to its ProjectDecryptionViewModel on OK and
 * cancels through it on Cancel. Both clicks do nothing when the DataContext is not that view
 * model.
 */
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using System;
using System.Windows.Controls;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class ProjectDecryptionView : UserControl
    {
        public ProjectDecryptionView()
        {
            InitializeComponent();
        }

        internal ProjectDecryptionViewModel ViewModel => DataContext as ProjectDecryptionViewModel;

        public static Guid ViewGuid => new Guid("33DE789E-073D-45F9-9823-704C4FA1A8ED");

        private void OkButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel?.Proceed(Password.Password);
        }

        private void CancelButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel?.Cancel();
        }
    }
}
