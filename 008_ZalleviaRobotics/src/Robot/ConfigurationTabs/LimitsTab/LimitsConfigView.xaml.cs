/*
 * Builds the WPF limits view, passing InitializeComponent to ThemeLoaderService so the theme is
 * loaded when the view initializes.
 */
using Zallevia.ThemeLoader;
using System.Windows.Controls;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.LimitsTab
{
    public partial class LimitsConfigView : UserControl
    {
        public LimitsConfigView()
        {
            ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
        }
    }
}
