/*
 * Embeds a Windows Forms axis-mapping control in this WPF control and passes its mouse-wheel
 * scrolling to an outer WPF ScrollViewer. Setting AxisMapping puts the new control inside a Panel
 * that fills the WindowsFormsHost, hooks that panel's wheel event, and stores the ScrollViewer
 * that XamlHelper.FindParentOfType finds above the host. A null value empties the host.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Zallevia.ThemeLoader;

namespace Zallevia.Robotics.Robot.ConfigurationTabs.AdvancedTab
{
    /// <summary>
    /// Interaction logic for AxisMappingWpf.xaml
    /// </summary>
    public partial class AxisMappingWpf : UserControl
    {
        public static readonly DependencyProperty AxisMappingProperty =
            DependencyProperty.Register("AxisMapping",
                typeof(_3S.ElreVia.AxisGroupEditor.I3SControl), typeof(AxisMappingWpf),
                new PropertyMetadata(null, AxisMappingChanged));

        private ScrollViewer _scrollViewer;

        public _3S.ElreVia.AxisGroupEditor.I3SControl AxisMapping
        {
            get { return (_3S.ElreVia.AxisGroupEditor.I3SControl)GetValue(AxisMappingProperty); }
            set { SetValue(AxisMappingProperty, value); }
        }

        private static void AxisMappingChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            AxisMappingWpf view = dependencyObject as AxisMappingWpf;
            WindowsFormsHost windowsFormsHost = view?.AxisMappingWindowsFormsHost;

            // If the target is not this control, or its host field is still unset, the new value
            // never reaches the host.
            if (windowsFormsHost == null)
                return;

            if (dependencyPropertyChangedEventArgs.NewValue == null)
            {
                windowsFormsHost.Child = null;
                return;
            }

            try
            {
                // NewValue must be a Windows Forms UserControl. Any other type throws
                // InvalidCastException, which the catch below does not handle.
                windowsFormsHost.Child = new System.Windows.Forms.Panel
                {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                    Controls =
                    {
                        (System.Windows.Forms.UserControl)dependencyPropertyChangedEventArgs.NewValue
                    }
                };
                windowsFormsHost.Child.MouseWheel += view.ChildOnMouseWheel;
                view._scrollViewer = Helper.XamlHelper.FindParentOfType<ScrollViewer>(windowsFormsHost);
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        private void ChildOnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // With one wheel notch up (Delta 120) and offset 300, the offset becomes 180, which
            // scrolls toward the top.
            _scrollViewer?.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - e.Delta);
        }

        public AxisMappingWpf()
        {
            // InitializeComponent is passed to the theme loader as a delegate, so the host exists
            // only after the loader calls it.
            ThemeLoaderService.LoadZalleviaThemeDlls(this, InitializeComponent);
        }
    }
}
