/*
 * Exposes a command that closes every floating tab window in a list supplied by the caller, so a
 * view bound to this view model can dismiss them all at once.
 */
using System.Windows.Input;
using Zallevia.CustomWindow;
using Zallevia.FunctionTool.ElreViaWPF.Views;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
    public class EmptyToolViewModel
    {
        public EmptyToolViewModel(System.Collections.Generic.List<FloatingCdsTabWindow> floatingCdsTabWindow)
        {
            _floatingCdsTabWindows = floatingCdsTabWindow;
            CloseWindowCommand = new RelayCommand(CloseWindowAction);
        }

        private readonly System.Collections.Generic.List<FloatingCdsTabWindow> _floatingCdsTabWindows;
        
        public ICommand CloseWindowCommand { get; set; }

        private void CloseWindowAction(object parameter)
        {
            if (_floatingCdsTabWindows == null) return;
            // Loops over a copy of the list, so the loop is unaffected if closing a window changes
            // the shared list; null entries are skipped.
            foreach (var floatingElreviaWindow in _floatingCdsTabWindows.ToArray())
            {
                floatingElreviaWindow?.Close();
            }
        }
    }
}
