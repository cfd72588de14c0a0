using System;
using System.Threading.Tasks;
using System.Windows;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI.ViewModels;
using Zallevia.SuiteUI.WPF.Contract;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices.WpfViewProvider
{
    /// <summary>
    /// Creates the views of this tool for the host: the disconnected device page and the context toolbar.
    /// </summary>
    public class WpfViewProviderService : IWpfViewProviderService
    {
        private readonly ServiceProvider _serviceProvider;

        public WpfViewProviderService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public Task<FrameworkElement> GetViewAsync(Guid guid, uint backgroundColor)
        {
            return Application.Current.Dispatcher.InvokeAsync(() => GetView(guid)).Task;
        }

        private FrameworkElement GetView(Guid guid)
        {
            if (guid == DisconnectedDeviceView.ViewGuid)
                return new DisconnectedDeviceView(_serviceProvider);

            if (guid == ElreviaContextToolbarView.ViewGuid)
                return new ElreviaContextToolbarView { DataContext = new ElreviaContextToolbarModel(_serviceProvider) };

            return new UnknownView(guid);
        }

        public Task SuspendViewAsync(Guid guid)
        {
            return Task.CompletedTask;
        }

        public Task ResumeViewAsync(Guid guid)
        {
            return Task.CompletedTask;
        }

        public Task DisposeViewAsync(Guid guid)
        {
            return Task.CompletedTask;
        }
    }
}
