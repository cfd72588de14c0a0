/*
 * WPF code-behind that loads the view's markup, then sets its data context to a view model built
 * from the given service provider.
 */
using System;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI.ViewModels;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI
{
    public partial class DisconnectedDeviceView
    {
        /// <summary>
        /// Each read builds a new Guid, always with this same value.
        /// </summary>
        public static Guid ViewGuid => new Guid("{80740007-105F-4B88-AEAB-E56CAD3AEEDA}");

        public DisconnectedDeviceView(ServiceProvider serviceProvider)
        {
            InitializeComponent();
            DataContext = new DisconnectedDeviceViewModel(serviceProvider);
        }
    }
}
