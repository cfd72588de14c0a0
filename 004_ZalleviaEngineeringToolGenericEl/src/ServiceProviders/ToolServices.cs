using System;
using Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices.WpfViewProvider;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;

namespace Zallevia.EngineeringTool.GenericDevice.ServiceProviders
{
    /// <summary>
    /// The services the tool hands to the host: the workspace content and the WPF views.
    /// </summary>
    public class ToolServices : IDisposable
    {
        public ToolServices(ServiceProvider serviceProvider)
        {
            ElreviaWorkspace = new ElreviaWorkspace(serviceProvider);
            WpfViewProviderService = new WpfViewProviderService(serviceProvider);
        }

        public ElreviaWorkspace ElreviaWorkspace { get; }

        public WpfViewProviderService WpfViewProviderService { get; }

        public void Dispose()
        {
            ElreviaWorkspace.Dispose();
        }
    }
}
