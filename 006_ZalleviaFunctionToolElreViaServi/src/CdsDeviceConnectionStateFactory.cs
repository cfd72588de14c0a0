/*
 * Hands out one CdsOnlineDeviceHost per existing object GUID of the current project, caching each
 * host until it is disposed or the primary project switches.
 */
using System;
using System.Collections.Concurrent;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    class CdsDeviceConnectionStateFactory
    {
        private readonly ConcurrentDictionary<Guid, CdsOnlineDeviceHost> _cache = new ConcurrentDictionary<Guid, CdsOnlineDeviceHost>();

        internal CdsDeviceConnectionStateFactory()
        {
            // Subscribes at construction, so APEnvironment.Engine.Projects must already exist when
            // the factory is created.
            APEnvironment.Engine.Projects.PrimaryProjectSwitched += this.OnPrimaryProjectSwitched;
        }

        private void OnPrimaryProjectSwitched(IProject oldProject, IProject newProject)
        {
            // Hosts are keyed by object GUID alone, so all entries from the previous project are
            // dropped.
            _cache.Clear();
        }

        internal CdsOnlineDeviceHost CreateCdsOnlineDeviceHost(Guid objectId)
        {
            // GUIDs that are not objects of the current project get null, and the cache is left
            // untouched.
            if (!APEnvironment.ObjectMgr.ExistsObject(ElreVia.Singleton.ProjectManager.ProjectHandle, objectId))
            {
                return null;
            }

            if (!this._cache.TryGetValue(objectId, out var host)
                || host.IsDisposed)
            {
                host = new CdsOnlineDeviceHost(objectId);
                _cache[objectId] = host;
            }

            return host;
        }
    }
}
