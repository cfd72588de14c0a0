/*
 * A contract for asynchronously fetching all host services of one type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zallevia.FunctionTool.ElreViaService
{
    public interface IHostServiceProvider
    {
		Task<IEnumerable<TService>> GetServicesAsync<TService>();
    }
}
