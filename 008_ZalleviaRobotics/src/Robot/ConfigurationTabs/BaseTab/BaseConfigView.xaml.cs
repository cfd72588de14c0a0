/*
 * Builds a WPF user control by passing itself and InitializeComponent to
 * ThemeLoaderService.LoadZalleviaThemeDlls instead of calling InitializeComponent directly.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.BaseTab
{
	using Zallevia.ThemeLoader;
	using System.Windows.Controls;

	/// <summary>
	/// Interaktionslogik für BaseConfigView.xaml
	/// </summary>
	public partial class BaseConfigView : UserControl
	{
		public BaseConfigView()
		{
			ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
		}
	}
}
