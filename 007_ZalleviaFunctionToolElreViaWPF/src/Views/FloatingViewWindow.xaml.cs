/*
 * A custom main-window subclass whose constructor only loads the XAML layout.
 */
using Zallevia.CustomWindow;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class FloatingViewWindow : ZalleviaMainWindow
    {
        public FloatingViewWindow()
        {
            InitializeComponent();
        }
    }
}
