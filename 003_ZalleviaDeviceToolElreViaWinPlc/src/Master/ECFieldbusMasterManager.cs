/*
 * Handles the device type pair 64 and 65, adding both master and slave nodes through the shared
 * base. The factory reuses one instance for both codes.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.DeviceTool.ElreVia.WinPlc.Master
{
    internal class ECFieldbusMasterManager : AbstractFieldbusMasterManager
    {
        private const int MASTER_DEVICE_TYPE = 64;
        private const int SLAVE_DEVICE_TYPE = 65;
        private const string ETHERCAT_MASTER_NODE_NAME = "EtherCAT_Master";

        public ECFieldbusMasterManager(IGenericElreVia elrevia) : base(elrevia)
        {
        }

        /// <summary>
        /// The caller gives no name for masters, so every master is added under the fixed name
        /// EtherCAT_Master, while slaves get the name passed in.
        /// </summary>
        public override IDevicePSNode AddMasterNode(Guid cdsParentId, DeviceIdentification di)
        {
            return AddElreviaDevice(di, cdsParentId, ETHERCAT_MASTER_NODE_NAME);
        }

        public override IDevicePSNode AddSlaveNode(Guid cdsParentId, DeviceIdentification di, string name)
        {
            return AddElreviaDevice(di, cdsParentId, name);
        }

        public static bool IsSupportedType(int type)
        {
            return type == MASTER_DEVICE_TYPE || type == SLAVE_DEVICE_TYPE;
        }
    }
}
