/*
 * Recognizes one pair of fieldbus device type codes, 640 for the master and 650 for the slave,
 * through the static IsSupportedType check. FieldbusMasterManagerFactory runs that check first
 * and, on a match, hands out one shared instance of this manager for both codes.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.DeviceTool.ElreVia.WinPlc.Master
{
    internal class APFieldbusMasterManager : AbstractFieldbusMasterManager
    {
        private const int MASTER_DEVICE_TYPE = 640;
        private const int SLAVE_DEVICE_TYPE = 650;

        public APFieldbusMasterManager(IGenericElreVia elrevia) : base(elrevia)
        {
        }

        public override IDevicePSNode AddMasterNode(Guid cdsParentId, DeviceIdentification di)
        {
            throw new NotImplementedException();
        }

        public override IDevicePSNode AddSlaveNode(Guid cdsParentId, DeviceIdentification di, string name)
        {
            throw new NotImplementedException();
        }

        public static bool IsSupportedType(int type)
        {
            return type == MASTER_DEVICE_TYPE || type == SLAVE_DEVICE_TYPE;
        }
    }
}
