/*
 * WPF view for the tool tab; its InitializeComponent is passed to
 * ThemeLoaderService.LoadZalleviaThemeDlls instead of being called directly.
 */
using System.Windows.Controls;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
    namespace ToolTab
    {
        /// <summary>
        /// Interaction logic for ToolConfigView.xaml
        /// </summary>
        public partial class ToolConfigView
        {
            public ToolConfigView()
            {
                ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
            }
        }
    }
}
