/*
 * Shows a WinForms UserControl inside this WPF control's WindowsFormsHost, driven by the
 * OnlineControl dependency property. A new value is docked to fill and placed directly as the
 * host's child, without a wrapping panel. A null value clears the child. Mouse-wheel events from
 * that control are forwarded to the nearest enclosing ScrollViewer, which is cached when the
 * property changes.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs.KinematicTab
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;
	using Zallevia.ThemeLoader;
	using Zallevia.Robotics.Helper;
	using WFControl = System.Windows.Forms.Control;
	using MouseEventHandler = System.Windows.Forms.MouseEventHandler;

	/// <summary>
	/// Interaction logic for OnlineControlMappingWpf.xaml
	/// </summary>
	public partial class OnlineControlMappingWpf
	{
		#region DependencyProperty

		public static readonly DependencyProperty OnlineControlProperty = DependencyProperty.Register(
			nameof(OnlineControl), typeof(System.Windows.Forms.UserControl), typeof(OnlineControlMappingWpf),
			new PropertyMetadata(null, OnlineControlChanged));

		private ScrollViewer _scrollViewer;

        public System.Windows.Forms.UserControl OnlineControl
        {
            get => (System.Windows.Forms.UserControl)GetValue(OnlineControlProperty);
            set => SetValue(OnlineControlProperty, value);
        }

        private static void OnlineControlChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var configurator = dependencyObject as OnlineControlMappingWpf;
            var host = configurator?.OnlineControlWindowsFormsHost;
            // Returns without attaching anything when the object is not this type or its host
            // field is not set.
            if (host == null) return;

            if (dependencyPropertyChangedEventArgs.NewValue == null)
            {
                host.Child = null;
                return;
            }

            ((System.Windows.Forms.UserControl)dependencyPropertyChangedEventArgs.NewValue).Dock = DockStyle.Fill;
            // The control itself becomes the child, so its own Dock setting decides how it fills
            // the host.
            host.Child = (System.Windows.Forms.UserControl) dependencyPropertyChangedEventArgs.NewValue;

            host.Child.MouseWheel += configurator.ChildOnMouseWheel;
            configurator._scrollViewer = XamlHelper.FindParentOfType<ScrollViewer>(host);
        }

		private void ChildOnMouseWheel(object sender, MouseEventArgs e)
		{
            // A Delta of -120 means one notch down, so an offset of 200 becomes 320.
            _scrollViewer?.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - e.Delta);
		}

		#endregion

		public OnlineControlMappingWpf()
		{
			ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
		}
	}
}
