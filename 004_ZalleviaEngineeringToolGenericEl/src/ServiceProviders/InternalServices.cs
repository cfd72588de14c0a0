/*
 * Holds the plugin's internal ElreviaStatus, which is built from the shared ServiceProvider on
 * construction and disposed along with this object. ServiceProvider.Initialize creates this object
 * right after HostServices and passes itself in.
 */
using System;
using Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders
{
    public class InternalServices : IDisposable
    {
        private readonly ServiceProvider _serviceProvider;

        public InternalServices(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            ElreviaStatus = new ElreviaStatus(_serviceProvider);
        }

        public ElreviaStatus ElreviaStatus { get; private set; }
      
        public void Dispose()
        {
            this.ElreviaStatus?.Dispose();
        }
    }
}
