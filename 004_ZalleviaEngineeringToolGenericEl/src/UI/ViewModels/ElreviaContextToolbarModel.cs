/*
 * Exposes four host commands to a toolbar, each looked up by a fixed command GUID through the
 * shared service provider, and turns their state into bindable booleans. Each Enabled property
 * combines the wrapped command's own Enabled flag with whether the device is in the open project,
 * so a button is active only when both hold. Two sources drive refreshes: an Enabled change on one
 * command re-raises only that command's combined property, while a device object id change from
 * the status service re-raises the whole set. The constructor assigns all four commands before
 * attaching handlers to them.
 */
using System;
using System.ComponentModel;
using Zallevia.ElreVia.Contract;
using TypeGuids = Zallevia.FunctionTool.ElreViaService.TypeGuids;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.EngineeringTool.GenericElreviaDevice.UI.Elrevia;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.UI.ViewModels
{
    public class ElreviaContextToolbarModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies the host connection used to build the commands and the status service read by
        /// IsToolbarEnabled; it is queried again on every read, so it must stay valid for the
        /// object's lifetime.
        /// </summary>
        private readonly ServiceProvider _serviceProvider;

        /// <summary>
        /// Backing fields for the command properties, filled once in the constructor through the
        /// setters.
        /// </summary>
        private StandardCommand    _addDeviceCommand;
        private StandardCommand    _writeAllCommand;
        private StandardCommand    _forceAllCommand;
        private StandardCommand    _unforceAllCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        public ElreviaContextToolbarModel(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            // Each wrapper resolves the host command registered under the given GUID; assigning
            // through the property runs its change notice, though no listener can be attached yet
            // at this point.
            AddDeviceCommand = 
                new StandardCommand(_serviceProvider.HostServices.ElreVia, 
                    TypeGuids.Commands.Project.AddDevice);

            WriteAllCommand =
                new StandardCommand(_serviceProvider.HostServices.ElreVia,
                    TypeGuids.Commands.Debug.WriteValuesActiveApplication);

            ForceAllCommand =
                new StandardCommand(_serviceProvider.HostServices.ElreVia,
                    TypeGuids.Commands.Debug.ForceValuesActiveApplication);

            UnforceAllCommand =
                new StandardCommand(_serviceProvider.HostServices.ElreVia,
                    TypeGuids.Commands.Debug.UnforceValuesActiveApplication);

            // Each command's notifications go to its own handler, which passes on only Enabled
            // changes.
            AddDeviceCommand.PropertyChanged  += AddDeviceCommand_PropertyChanged;
            WriteAllCommand.PropertyChanged   += WriteAllCommand_PropertyChanged;
            ForceAllCommand.PropertyChanged   += ForceAllCommand_PropertyChanged;
            UnforceAllCommand.PropertyChanged += UnforceAllCommand_PropertyChanged;

            // Whether the device is in the project is not part of any command's state, so changes
            // to it arrive separately from the status service.
            _serviceProvider.InternalServices.ElreviaStatus.DeviceObjectIdChanged += ElreviaStatus_DeviceObjectIdChanged;
        }

        /// <summary>
        /// Other changes from the command, such as Name or Visible, are dropped here because only
        /// Enabled feeds the combined flag.
        /// </summary>
        private void UnforceAllCommand_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StandardCommand.Enabled))
                OnPropertyChanged(nameof(UnforceAllCommandEnabled));
        }

        private void ForceAllCommand_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StandardCommand.Enabled))
                OnPropertyChanged(nameof(ForceAllCommandEnabled));
        }

        private void WriteAllCommand_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StandardCommand.Enabled))
                OnPropertyChanged(nameof(WriteAllCommandEnabled));
        }

        private void AddDeviceCommand_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StandardCommand.Enabled))
                OnPropertyChanged(nameof(AddDeviceCommandEnabled));
        }

        /// <summary>
        /// Raises notices for the combined properties so bindings re-read them and pick up the new
        /// IsToolbarEnabled part; every getter recomputes from live state, so repeated notices only
        /// cause extra reads.
        /// </summary>
        private void ElreviaStatus_DeviceObjectIdChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(AddDeviceCommand));
            OnPropertyChanged(nameof(WriteAllCommandEnabled));
            OnPropertyChanged(nameof(ForceAllCommandEnabled));
            OnPropertyChanged(nameof(UnforceAllCommandEnabled));
            OnPropertyChanged(nameof(AddDeviceCommandEnabled));
            OnPropertyChanged(nameof(WriteAllCommandEnabled));
            OnPropertyChanged(nameof(ForceAllCommandEnabled));
            OnPropertyChanged(nameof(UnforceAllCommandEnabled));
        }

        /// <summary>
        /// Not cached: every read asks the status service, so the value is current whenever a
        /// binding re-queries after a notice.
        /// </summary>
        public bool IsToolbarEnabled
        {
            get
            {
                return _serviceProvider.InternalServices.ElreviaStatus.IsInElreviaProject;
            }
        }


        /*! This is a source object for AddDeviceCommandEnabled. */
        public StandardCommand AddDeviceCommand
        {
            get
            {
                return _addDeviceCommand;
            }
            set
            {
                // Reference comparison, so assigning the same instance again raises nothing.
                if (_addDeviceCommand != value)
                {
                    _addDeviceCommand = value;
                    OnPropertyChanged(nameof(AddDeviceCommand));
                }
            }
        }

        /*! It will be disabled if the device object is not in elrevia. */
        public bool AddDeviceCommandEnabled
        {
            get
            {
                // Example: if the command reports Enabled true but the device is not in the
                // project, this gives false; only true and true gives true. AddDeviceCommand must
                // be set before a binding reads this.
                return AddDeviceCommand.Enabled && IsToolbarEnabled;
            }
        }


        /*! This is a source object for WriteAllCommandEnabled. */
        public StandardCommand WriteAllCommand
        {
            get
            {
                return _writeAllCommand;
            }
            set
            {
                if (_writeAllCommand != value)
                {
                    _writeAllCommand = value;
                    OnPropertyChanged(nameof(WriteAllCommand));
                }
            }
        }

        /*! It will be disabled if the device object is not in elrevia. */
        public bool WriteAllCommandEnabled
        {
            get
            {
                return WriteAllCommand.Enabled && IsToolbarEnabled;
            }
        }


        /*! This is a source object for ForceAllCommandEnabled. */
        public StandardCommand ForceAllCommand
        {
            get
            {
                return _forceAllCommand;
            }
            set
            {
                if (_forceAllCommand != value)
                {
                    _forceAllCommand = value;
                    OnPropertyChanged(nameof(ForceAllCommand));
                }
            }
        }

        /*! It will be disabled if the device object is not in elrevia. */
        public bool ForceAllCommandEnabled
        {
            get
            {
                return ForceAllCommand.Enabled && IsToolbarEnabled;
            }
        }


        /*! This is a source object for UnforceAllCommandEnabled. */
        public StandardCommand UnforceAllCommand
        {
            get
            {
                return _unforceAllCommand;
            }
            set
            {
                if (_unforceAllCommand != value)
                {
                    _unforceAllCommand = value;
                    OnPropertyChanged(nameof(UnforceAllCommand));
                }
            }
        }

        /*! It will be disabled if the device object is not in elrevia. */
        public bool UnforceAllCommandEnabled
        {
            get
            {
                return UnforceAllCommand.Enabled && IsToolbarEnabled;
            }
        }


        /// <summary>
        /// Runs on whichever thread raised the source event; the null-conditional call skips
        /// raising when no listener is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
