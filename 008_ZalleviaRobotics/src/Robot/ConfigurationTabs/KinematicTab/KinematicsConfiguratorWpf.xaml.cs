/*
 * Shows a WinForms kinematics configurator control inside this WPF control's WindowsFormsHost,
 * driven by the KinematicsConfigurator dependency property. When the property changes, the
 * callback wraps the configurator's Control in a Panel docked to fill and makes that panel the
 * host's child. A null value clears the child instead. The callback also finds the nearest
 * enclosing ScrollViewer and forwards the panel's mouse-wheel events to it, so wheel input over
 * the WinForms content scrolls that viewer.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;
	using Zallevia.ThemeLoader;
	using Zallevia.Robotics.Helper;
	using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
	using _3S.ElreVia.AxisGroupEditor;

	/// <summary>
	/// Interaktionslogik für KinematicsConfiguratorWpf.xaml
	/// </summary>
	public partial class KinematicsConfiguratorWpf
	{
		#region DependencyProperty

		public static readonly DependencyProperty KinematicsConfiguratorProperty = DependencyProperty.Register(
			nameof(KinematicsConfigurator), typeof(IKinematicsConfigurator), typeof(KinematicsConfiguratorWpf),
			new PropertyMetadata(null, KinematicsConfiguratorChanged));

		private ScrollViewer _scrollViewer;

        public IKinematicsConfigurator KinematicsConfigurator
        {
            get => (IKinematicsConfigurator)GetValue(KinematicsConfiguratorProperty);
            set => SetValue(KinematicsConfiguratorProperty, value);
        }

        private static void KinematicsConfiguratorChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var configurator = dependencyObject as KinematicsConfiguratorWpf;
            var host = configurator?.KinematicsConfiguratorWindowsFormsHost;
            // Returns without attaching anything when the object is not this type or its host
            // field is not set.
            if (host == null) return;

            if (dependencyPropertyChangedEventArgs.NewValue == null)
            {
                host.Child = null;
                return;
            }

            host.Child = new System.Windows.Forms.Panel
                         {
                             Dock = DockStyle.Fill,
                             Controls =
                             {
                                 ((IKinematicsConfigurator) dependencyPropertyChangedEventArgs.NewValue).Control
                             }
                         };

            host.Child.MouseWheel += configurator.ChildOnMouseWheel;
            // The ScrollViewer is looked up again on every change and cached. It stays null when
            // no ScrollViewer encloses the host, and the wheel handler then does nothing.
            configurator._scrollViewer = XamlHelper.FindParentOfType<ScrollViewer>(host);
        }

		private void ChildOnMouseWheel(object sender, MouseEventArgs e)
		{
            // WinForms reports a Delta of +120 per notch when the wheel turns up. An offset of 500
            // therefore becomes 380, which moves the view up.
            _scrollViewer?.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - e.Delta);
		}

		#endregion

		public KinematicsConfiguratorWpf()
		{
			ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
		}
	}
}
