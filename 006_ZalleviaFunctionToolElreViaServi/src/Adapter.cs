/*
 * Exposes a device-object IAdapter through the ICdsAdapter contract, forwarding each member
 * straight to the wrapped adapter with no caching, so results follow the adapter's current state.
 */
using System;
using Zallevia.ElreVia.Contract;
using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class Adapter : ICdsAdapter
    {
        private readonly IAdapter _adapter;

        public Adapter(IAdapter adapter)
        {
            _adapter = adapter;
        }

        public Guid GetDeviceGuid(int index)
        {
            return _adapter.GetDeviceGuid(index);
        }

        public int ModulesCount { get { return _adapter.ModulesCount; } }

        public Guid[] Modules { get { return _adapter.Modules; } }
    }
}
