using System;
using System.Threading.Tasks;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.SuiteUI.Contract.ToolView;
using Zallevia.SuiteUI.WPF.Contract;
using Zallevia.Tool.Contract;

namespace Zallevia.EngineeringTool.GenericElreviaDevice
{
    /// <summary>
    /// The tool the suite creates for a generic ELREVIA device: it starts the service provider and hands
    /// out the workspace and the view provider.
    /// </summary>
    public class GenericElreviaDeviceTool : ITool
    {
        private readonly ServiceProvider _serviceProvider = new ServiceProvider();

        public Task InitializeAsync(IHost host)
        {
            _serviceProvider.Initialize(host);
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Activated });
            return Task.CompletedTask;
        }

        public Task StartAsync()
        {
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Running });
            return Task.CompletedTask;
        }

        public Task StopAsync()
        {
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Stopped });
            return Task.CompletedTask;
        }

        public Task<TService> GetServiceAsync<TService>()
        {
            if (typeof(TService).IsAssignableFrom(typeof(IWpfViewProviderService)))
                return Task.FromResult((TService)(object)_serviceProvider.ToolServices.WpfViewProviderService);
            if (typeof(TService).IsAssignableFrom(typeof(ICustomWorkspace)))
                return Task.FromResult((TService)(object)_serviceProvider.ToolServices.ElreviaWorkspace);
            return Task.FromResult(default(TService));
        }

        public event EventHandler<ToolStateEventArgs> StateChanged;

        public void Dispose()
        {
            _serviceProvider.Dispose();
            StateChanged?.Invoke(this, new ToolStateEventArgs { State = ToolState.Deinitialized });
        }
    }
}
