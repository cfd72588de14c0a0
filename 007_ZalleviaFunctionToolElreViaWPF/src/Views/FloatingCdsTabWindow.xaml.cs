/*
 * A window built on the custom main-window base class; its constructor only loads the XAML.
 */
using Zallevia.CustomWindow;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class FloatingCdsTabWindow : ZalleviaMainWindow
    {
        public FloatingCdsTabWindow()
        {
            InitializeComponent();
        }
    }
}
