/*
 * Builds a WPF user control by passing itself and InitializeComponent to
 * ThemeLoaderService.LoadZalleviaThemeDlls instead of calling InitializeComponent directly.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab
{
	using Zallevia.ThemeLoader;
	using System.Windows.Controls;

	/// <summary>
	/// Interaktionslogik für KinematicConfigView.xaml
	/// </summary>
	public partial class KinematicConfigView : UserControl
	{
		public KinematicConfigView()
		{
			ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
		}
	}
}
