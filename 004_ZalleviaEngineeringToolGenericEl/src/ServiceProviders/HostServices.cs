/*
 * Gives a plugin lazy, cached access to services the framework host publishes. Each property asks
 * the host for service tokens, blocks on the task's Result, takes the first token's service and
 * keeps it in a field for later reads. A lookup that finds nothing leaves the field null, so the
 * next read asks the host again. The ElreVia lookup also records which instance supplied the
 * service, and ElreViaInstanceGuid returns that value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zallevia.ElreVia.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.Contract.Navigation;
using Zallevia.SuiteUI.WPF.Contract;
using Zallevia.Tool.Contract;

namespace Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders
{
    public class HostServices
    {
        private readonly IHost _host;

        private IHostDialogService _hostDialogService;

        private IWpfViewProviderService _hostWpfViewProviderService;

        private INavigationService _navigationService;

        private IComponentDataService _componentDataService;

        private IElreVia _elreviaService;

        private IGenericElreVia _genericelreviaService;

        private Guid _elreviaInstanceGuid;


        public HostServices(IHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Passes the request straight to the host for any source instance. Nothing is cached, so
        /// every call queries the host again.
        /// </summary>
        public async Task<IEnumerable<IServiceToken<TService>>> GetServicesAsyncFromHost<TService>(Guid sourceInstanceGuid)
        {
            return await _host.GetServicesAsync<TService>(sourceInstanceGuid);
        }

        public IHostDialogService HostDialogService
        {
            // Queries under the host's own InstanceGuid. If the host is null or returns no token,
            // the getter yields null instead of throwing. The next three getters follow the same
            // pattern.
            get { return _hostDialogService ?? (_hostDialogService = _host?.GetServicesAsync<IHostDialogService>(_host.InstanceGuid)?.Result?.FirstOrDefault()?.Service); }
        }

        public IWpfViewProviderService HostWpfViewProviderService
        {
            get { return _hostWpfViewProviderService ?? (_hostWpfViewProviderService = _host?.GetServicesAsync<IWpfViewProviderService>(_host.InstanceGuid)?.Result?.FirstOrDefault()?.Service); }
        }

        public INavigationService HostNavigationService
        {
            get { return _navigationService ?? (_navigationService = _host?.GetServicesAsync<INavigationService>(_host.InstanceGuid)?.Result?.FirstOrDefault()?.Service); }
        }

        public IComponentDataService HostComponentDataService
        {
            get { return _componentDataService ?? (_componentDataService = _host?.GetServicesAsync<IComponentDataService>(_host.InstanceGuid)?.Result?.FirstOrDefault()?.Service); }
        }

        public IElreVia ElreVia {
            get
            {
                if (_elreviaService == null)
                {
                    // Elrevia-Service anfordern und speichern falls vorhanden
                    var elreviaToken = _host?.GetServicesAsync<IElreVia>()?.Result?.FirstOrDefault();
                    if (elreviaToken != null)
                    {
                        _elreviaService = elreviaToken.Service;
                        // The SourceGuid is stored only together with the service, so it keeps its
                        // default value until a token is found.
                        _elreviaInstanceGuid = elreviaToken.SourceGuid;
                    }
                }
                return _elreviaService;
            }
        }
        public IGenericElreVia GenericElreVia => _genericelreviaService ?? (_genericelreviaService = _host?.GetServicesAsync<IGenericElreVia>()?.Result?.FirstOrDefault()?.Service);


        public Guid ElreViaInstanceGuid
        {
            get
            {
                // Reading ElreVia first runs the lookup, so the Guid is filled in before it is
                // returned. If no service exists, the caller gets an exception.
                if (ElreVia != null)
                    return _elreviaInstanceGuid;
                else
                    throw new Exception("Elrevia-Service not availiable");
            }
        }
    }
}
