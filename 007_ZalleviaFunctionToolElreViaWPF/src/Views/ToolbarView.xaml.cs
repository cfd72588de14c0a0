using System.Windows.Controls;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class ToolbarView : UserControl
    {
        public ToolbarView()
        {
            InitializeComponent();
        }
    }
}
