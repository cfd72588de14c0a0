using System;
using Zallevia.EngineeringTool.GenericDevice.ServiceProviders;
using Zallevia.Tool.Contract;
using log4net;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders
{
    /// <summary>
    /// Encapsulates a service provider, which is an element of the service container, i.e. the infrastructure for services in the
    /// EngineeringTool.
    /// The service provider provides services for a plugin. The service consumer is the plugin, that holds the service provider instance.
    /// </summary>
    public sealed class ServiceProvider : IDisposable
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(ServiceProvider));


        public ServiceProvider()
        { }


        /// <summary>
        /// Initializes all service providers of this service provider. Must be called before using any services.
        /// </summary>
        /// <param name="host">The host.</param>
        public void Initialize(IHost host)
        {
            HostServices = new HostServices(host);
            InternalServices = new InternalServices(this);
            this.ToolServices = new ToolServices(this);
        }

        /// <summary>
        /// Accesses the frame work host's provided services
        /// </summary>
        public HostServices HostServices { get; private set; }
        
        public ToolServices ToolServices { get; private set; }

        public InternalServices InternalServices { get; private set; }

        /// <summary>
        /// Implements dispose-pattern, disposes all services of this service provider
        /// </summary>
        public void Dispose()
        {
            ToolServices?.Dispose();
            InternalServices?.Dispose();
        }
    }
}
