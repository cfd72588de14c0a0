/*
 * Builds the WPF axis configuration control, passing its InitializeComponent call to the theme
 * loader as a callback.
 */
using System.Windows.Controls;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.AdvancedTab
{
    public partial class AxisConfigView : UserControl
    {
        public AxisConfigView()
        {
            ThemeLoaderService.LoadZalleviaThemeDlls(this, () => InitializeComponent());
        }
    }
}
