/*
 * Adapts the host's service lookup to IHostServiceProvider: it awaits the host's service entries,
 * copies them into an array and returns only each entry's Service object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.SuiteUI.Contract;
using Zallevia.Tool.Contract;

namespace Zallevia.FunctionTool.ElreVia
{
    public class HostServiceProvider : IHostServiceProvider
    {
        private readonly IHost _host;

        public HostServiceProvider(IHost host)
        {            
            _host = host;
        }

        public async Task<IEnumerable<TService>> GetServicesAsync<TService>()
        {
            var services = (await _host.GetServicesAsync<TService>()).ToArray();
            return services.Select(st => st.Service);
        }
    }
}
