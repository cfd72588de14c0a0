/*
 * Hands out one fieldbus master manager per device type code and caches each under its code behind
 * a lock, so concurrent callers get the same instance. Codes handled by the same manager class
 * share one object. The ElreVia instance is created through the Lazy only when the first real
 * manager is built. Unknown codes get a placeholder whose add methods throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.ElreVia.Contract;

namespace Zallevia.DeviceTool.ElreVia.WinPlc.Master
{
    internal class FieldbusMasterManagerFactory : IDisposable
    {
        private Lazy<IGenericElreVia> _lazyElrevia;
        private readonly object _lock = new object();
        private IDictionary<int, IFieldbusMasterManager> _managerMap = new Dictionary<int, IFieldbusMasterManager>();

        public FieldbusMasterManagerFactory(Lazy<IGenericElreVia> elrevia)
        {
            _lazyElrevia = elrevia;
        }

        /// <summary>
        /// Example: asking for 64 creates an EC manager and caches it under 64. Asking for 65 then
        /// misses the cache, finds that same instance through ResolveManager and caches it under 65
        /// as well.
        /// </summary>
        public IFieldbusMasterManager GetMasterManager(int deviceType)
        {
            lock (_lock)
            {
                if (_managerMap.TryGetValue(deviceType, out var manager))
                {
                     return manager;
                }

                if (APFieldbusMasterManager.IsSupportedType(deviceType))
                {
                    manager = ResolveManager(() => new APFieldbusMasterManager(_lazyElrevia.Value));
                }
                else if (ECFieldbusMasterManager.IsSupportedType(deviceType))
                {
                    manager = ResolveManager(() => new ECFieldbusMasterManager(_lazyElrevia.Value));
                }
                else
                {
                    manager = new DummyManager(deviceType);
                }
                
                _managerMap.Add(deviceType, manager);
                return manager;
            }
        }

        private IFieldbusMasterManager ResolveManager<T>(Func<T> createManager) where T : IFieldbusMasterManager
        {
            return _managerMap.Values.FirstOrDefault(m => m.GetType() == typeof(T)) ?? createManager.Invoke();
        }

        /// <summary>
        /// Once the map reference is cleared, GetMasterManager must not be called again.
        /// </summary>
        public void Dispose()
        {
            _lazyElrevia = null;
            _managerMap = null;
        }

        /// <summary>
        /// Cached per unknown code, and each of its add methods throws NotImplementedException.
        /// </summary>
        private class DummyManager : IFieldbusMasterManager
        {
            private readonly int _type;

            public DummyManager(int type)
            {
                _type = type;
            }

            public IDevicePSNode AddMasterNode(Guid cdsParentId, DeviceIdentification di)
            {
                throw new NotImplementedException($"Unknown Fieldbus type: {_type}");
            }

            public IDevicePSNode AddSlaveNode(Guid cdsParentId, DeviceIdentification di, string name)
            {
                throw new NotImplementedException();
            }

            public IDevicePSNode AddSlaveNode(IDevicePSNode masterNode, DeviceIdentification di)
            {
                throw new NotImplementedException($"Unknown Fieldbus type: {_type}");
            }
        }
    }
}
