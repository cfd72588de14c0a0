/*
 * Relays the device repository's six description events (installing, installed, updating, updated,
 * uninstalling, uninstalled) to subscribers through contract event sources. Each handler copies
 * the repository's device identification type, id and version into a contract
 * DeviceIdentification, so subscribers see only contract types. For the three events before an
 * operation, one shared cancel argument goes to all subscribers, and if any of them cancelled, the
 * repository operation is cancelled with the stored reason.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsDeviceRepositoryEvents : ManagerBase, ICdsDeviceRepositoryEvents
    {
        /// <summary>
        /// Hooks all six repository events through IDeviceRepository7, which declares the
        /// cancellable events before an operation as well as the completed ones. The event sources
        /// are field initialisers, so they already exist when this runs and a relay can never hit a
        /// missing source.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            IDeviceRepository7 deviceRepository = APEnvironment.DeviceRepository as IDeviceRepository7;
            deviceRepository.DescriptionInstalled += this.ElreviaDeviceRepository_DescriptionInstalled;
            deviceRepository.DescriptionUninstalled += this.ElreviaDeviceRepository_DescriptionUninstalled;
            deviceRepository.DescriptionUpdated += this.ElreviaDeviceRepository_DescriptionUpdated;
            deviceRepository.DescriptionInstalling += this.ElreviaDeviceRepository_DescriptionInstalling;
            deviceRepository.DescriptionUninstalling += this.ElreviaDeviceRepository_DescriptionUninstalling;
            deviceRepository.DescriptionUpdating += this.ElreviaDeviceRepository_DescriptionUpdating;
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionUpdating(object sender, DeviceRepositoryCancelEventArgs e)
        {
            CdsDeviceRepositoryCancelEventArgs cancelEventArgs = new CdsDeviceRepositoryCancelEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionUpdatingEventSource.Invoke(this, cancelEventArgs);
            if (cancelEventArgs != null && cancelEventArgs.Canceled)
            {
                e.Cancel(new Exception(cancelEventArgs.CancelReason));
            }
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionUninstalling(object sender, DeviceRepositoryCancelEventArgs e)
        {
            CdsDeviceRepositoryCancelEventArgs cancelEventArgs = new CdsDeviceRepositoryCancelEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionUninstallingEventSource.Invoke(this, cancelEventArgs);
            if (cancelEventArgs != null && cancelEventArgs.Canceled)
            {
                e.Cancel(new Exception(cancelEventArgs.CancelReason));
            }
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionInstalling(object sender, DeviceRepositoryCancelEventArgs e)
        {
            CdsDeviceRepositoryCancelEventArgs cancelEventArgs = new CdsDeviceRepositoryCancelEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionInstallingEventSource.Invoke(this, cancelEventArgs);
            if (cancelEventArgs != null && cancelEventArgs.Canceled)
            {
                e.Cancel(new Exception(cancelEventArgs.CancelReason));
            }
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionUpdated(object sender, DeviceRepositoryEventArgs e)
        {
            CdsDeviceRepositoryEventArgs cdsDeviceRepositoryEventArgs = new CdsDeviceRepositoryEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionUpdatedEventSource.Invoke(this, cdsDeviceRepositoryEventArgs);
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionUninstalled(object sender, DeviceRepositoryEventArgs e)
        {
            CdsDeviceRepositoryEventArgs cdsDeviceRepositoryEventArgs = new CdsDeviceRepositoryEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionUninstalledEventSource.Invoke(this, cdsDeviceRepositoryEventArgs);
        }

        [SuppressMessage("Stylecop", "SA1202", Justification = "Old code")]
        private void ElreviaDeviceRepository_DescriptionInstalled(object sender, DeviceRepositoryEventArgs e)
        {
            CdsDeviceRepositoryEventArgs cdsDeviceRepositoryEventArgs = new CdsDeviceRepositoryEventArgs(
                new DeviceIdentification(e.DeviceIdentification.Type, e.DeviceIdentification.Id, e.DeviceIdentification.Version));
            this._descriptionInstalledEventSource.Invoke(this, cdsDeviceRepositoryEventArgs);
        }

        /// <summary>
        /// Each public property exposes the private EventSource next to it through its IEventSource
        /// interface; the Installing, Uninstalling and Updating ones carry cancellable arguments.
        /// </summary>
        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> DescriptionInstalled => this._descriptionInstalledEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> _descriptionInstalledEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs>();

        /// <summary>
        /// Subscribers receive ICdsDeviceRepositoryCancelEventArgs here and may call Cancel to stop
        /// the installation.
        /// </summary>
        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> DescriptionInstalling => this._descriptionInstallingEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> _descriptionInstallingEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs>();

        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> DescriptionUninstalled => this._descriptionUninstalledEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> _descriptionUninstalledEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs>();

        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> DescriptionUninstalling => this._descriptionUninstallingEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> _descriptionUninstallingEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs>();

        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> DescriptionUpdated => this._descriptionUpdatedEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> _descriptionUpdatedEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs>();

        /// <summary>
        /// Calling Cancel on these arguments decides, through Canceled and CancelReason, whether
        /// the repository update goes ahead.
        /// </summary>
        public IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> DescriptionUpdating => this._descriptionUpdatingEventSource;

        private readonly EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs> _descriptionUpdatingEventSource = new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryCancelEventArgs>();
    }
}
