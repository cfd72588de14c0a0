/*
 * Tracks whether the device description is installed in the host and exposes that as one bindable
 * flag. The constructor takes an initial reading and then subscribes. Each status event queries
 * the service again rather than reading the event data, so the flag follows the latest state.
 */
using System;
using System.ComponentModel;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI.ViewModels
{
    public class DisconnectedDeviceViewModel : INotifyPropertyChanged
    {
        private readonly ServiceProvider _serviceProvider;

        private bool _isAvailiableInElrevia;

        public event PropertyChangedEventHandler PropertyChanged;

        public DisconnectedDeviceViewModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            
            // Read before subscribing, so the flag is correct even if no status event ever fires.
            IsAvailiableInElrevia = _serviceProvider.InternalServices.ElreviaStatus.IsDeviceDescriptionInElrevia();

            _serviceProvider.InternalServices.ElreviaStatus.DeviceDescriptionStatusChanged += ElreviaStatus_DeviceDescriptionStatusChanged;
        }

        private void ElreviaStatus_DeviceDescriptionStatusChanged(object sender, EventArgs e)
        {
            IsAvailiableInElrevia = _serviceProvider.InternalServices.ElreviaStatus.IsDeviceDescriptionInElrevia();
        }

        public bool IsAvailiableInElrevia
        {
            get => _isAvailiableInElrevia;
            private set 
            {
                // Comparing with the current value means that repeated events with an unchanged
                // status raise no notice; for example, two events that both find the description
                // installed produce at most one notice.
                if (IsAvailiableInElrevia != value)
                {
                    _isAvailiableInElrevia = value;
                    OnPropertyChanged(nameof(IsAvailiableInElrevia));
                }
            }
        }

        protected virtual void OnPropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
