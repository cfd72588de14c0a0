using System;

using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.ElreVia.Contract.View;
using Zallevia.SuiteUI.Contract.ToolView;
using Zallevia.SuiteUI.Contract;
using Zallevia.ElreVia.Contract;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices.WpfViewProvider
{
    /// <summary>
    /// Provides actual view content for the current state to the ElreVia view host.
    /// </summary>
    public class ElreviaWorkspace : ICustomWorkspace, IDisposable
    {
        private readonly ServiceProvider _serviceProvider;

        /// <summary>
        /// Creates a New Object of <see cref="ElreviaWorkspace"/>
        /// </summary>
        /// <param name="serviceProvider"></param>
        public ElreviaWorkspace(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _serviceProvider.InternalServices.ElreviaStatus.DeviceObjectIdChanged += ElreviaStatus_DeviceObjectIdChanged;


            SetupElreviaView();
        }

        private void ElreviaStatus_DeviceObjectIdChanged(object sender, EventArgs e)
        {
            SetupElreviaView();
        }

        private void SetupElreviaView()
        {
            if (!_serviceProvider.InternalServices.ElreviaStatus.IsInElreviaProject)
                SetContent(new ViewReference(DisconnectedDeviceView.ViewGuid));
            else
                SetContent(new ViewReference(_serviceProvider.InternalServices.ElreviaStatus.Workspace.ContentViewGuid, _serviceProvider.HostServices.ElreViaInstanceGuid));
        }

        /// <summary>
        /// Sets the content and raises <see cref="ContentChanged"/>
        /// </summary>
        /// <param name="v">The new content</param>
        private void SetContent(ViewReference v)
        {
            Content = new ViewReference(v.ViewGuid, v.SourceGuid);
            //Raises the Event
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets raised if the Content changed
        /// </summary>
        public event EventHandler ContentChanged;

        /// <summary>
        /// Returns the current content
        /// </summary>
        public ViewReference Content { get; private set; }

        public void Dispose()
        {
            _serviceProvider.InternalServices.ElreviaStatus.DeviceObjectIdChanged -= ElreviaStatus_DeviceObjectIdChanged;
        }
    }
}
