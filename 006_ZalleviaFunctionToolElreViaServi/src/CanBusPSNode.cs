/*
 * Reads a CAN bus node's baud rate from parameter BaudrateParameter of its Common.CANbus
 * connector, either directly or through ElreVia.Singleton.InvokeAsync.
 */
using System.Threading.Tasks;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using Zallevia.FunctionTool.ElreViaService.Properties;

namespace Zallevia.FunctionTool.ElreViaService
{
    class CanBusPSNode : DevicePSNode, ICanBusPSNode
    {
        #region Constants

        private const string ConnectorInterface = "Common.CANbus";
        private const int BaudrateParameter = 0;
        #endregion Constants

        public CanBusPSNode(IPSNode psNode)
            : base(psNode)
        {
        }

        #region ICanBusPSNode

        public Task<int> GetBaudrateAsync()
        {
            return ElreVia.Singleton.InvokeAsync(GetBaudrate);
        }
        public int GetBaudrate()
        {
            // A missing parameter, a null value or non-numeric text all leave value at 0, so
            // callers get 0 instead of an exception.
            int.TryParse(GetParameter(ConnectorInterface, BaudrateParameter)?.Value, out var value);
            return value;
        }

        #endregion
    }
}
