using System;
using Zallevia.Common.Contract;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Hands out the online connection state of the devices of the project, once the IDE is initialized.
    /// </summary>
    internal class OnlineManager : ManagerBase, ICdsOnlineManager2
    {
        private readonly EventSource<ICdsOnlineManager2, bool> _initCompleted = new EventSource<ICdsOnlineManager2, bool>();
        private CdsDeviceConnectionStateFactory _connectionStateFactory;

        public bool IsInitialized => _connectionStateFactory != null;

        public IEventSource<ICdsOnlineManager2, bool> InitCompleted => _initCompleted;

        protected override void Init()
        {
            base.Init();
            _connectionStateFactory = new CdsDeviceConnectionStateFactory();
            _initCompleted.Invoke(this, true);
        }

        /// <summary>The connection state host of the device; null for an object the project does not hold.</summary>
        public ICdsOnlineDeviceHost GetDeviceConnectionStatus(Guid objectGuid)
        {
            return ElreVia.Singleton.Invoke(() => _connectionStateFactory?.CreateCdsOnlineDeviceHost(objectGuid));
        }
    }
}
