/*
 * A user control whose code only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
    public partial class EmptyToolView : UserControl
    {
        public EmptyToolView()
        {
            InitializeComponent();
        }
    }
}
