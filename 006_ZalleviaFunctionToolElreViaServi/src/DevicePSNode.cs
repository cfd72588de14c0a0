/*
 * Wraps a parameter-set tree node whose object is a device. It classifies the node once from its
 * identification type and offers reads of its identification, info and connector parameters. The
 * Result-returning methods nest ElreVia.Singleton.Invoke inside InvokeHelper.SafeInvoke, while
 * GetParameter returns the raw parameter or null.
 */
namespace Zallevia.FunctionTool.ElreViaService
{
    using Zallevia.ElreVia.Contract;
    using Zallevia.FunctionTool.ElreViaService.Parameter;
    using System.Linq;

    internal class DevicePSNode : PSNode, Zallevia.ElreVia.Contract.IDevicePSNode
    {
        public DevicePSNode(_3S.ElreVia.Core.Objects.IPSNode psNode)
                : base(psNode)
        {
            // Classification is fixed at construction from Type alone, unlike DeviceObject, which
            // also checks Id. Type 16 sets only IsCanOpenManager, 15 only IsCanBus, 64 only
            // IsEtherCATMaster, and any other type sets none.
            _3S.ElreVia.Core.Device.IDeviceIdentification devId = ElreVia.GetDeviceIdentification(psNode.ProjectHandle, psNode.ObjectGuid);

            IsCanOpenManager = devId.Type == 16;
            IsCanBus = devId.Type == 15;
            IsEtherCATMaster = devId.Type == 64;
        }

        public bool IsCanBus { get; }

        public bool IsCanOpenManager { get; }

        public bool IsEtherCATMaster { get; }

        public Result<DeviceIdentification> GetDeviceIdentification()
        {
            return InvokeHelper.SafeInvoke(() => {
                return ElreVia.Singleton.Invoke(() =>
                {
                    // GetObject(false) reads the node's object. An object that is not a device
                    // yields default(DeviceIdentification) instead of an error.
                    _3S.ElreVia.Core.Device.IDeviceIdentification device = (InnerNode.GetObject(false) as _3S.ElreVia.DeviceObject.IDeviceObject)?.DeviceIdentification;

                    return device != null ? new DeviceIdentification(device.Type, device.Id, device.Version) : default(DeviceIdentification);
                });
            });
        }

        public Result<DeviceInfo> GetDeviceInfo()
        {
            return InvokeHelper.SafeInvoke(() => {
                return ElreVia.Singleton.Invoke(() =>
                {
                    // Falls back to DeviceInfo.Unknown when the object is not a device or has no
                    // info.
                    var info = (InnerNode.GetObject(false) as _3S.ElreVia.DeviceObject.IDeviceObject)?.DeviceInfo;

                    return info != null ? new DeviceInfo(info.Name, info.Description, info.Vendor,
                        info.OrderNumber, info.Categories, info.Families, info.Custom) :
                        DeviceInfo.Unknown;
                });
            });
        }

        public Result<string> GetParameterValue(string connectorInterface, long parameterID)
        {
            return InvokeHelper.SafeInvoke(() =>
            {
                // Null when the connector, its host parameter set or the parameter is missing,
                // through the null-conditional chain in GetParameter.
                return GetParameter(connectorInterface, parameterID)?.Value;
            });
        }

        public _3S.ElreVia.DeviceObject.IParameter GetParameter(string connectorInterface, long parameterID)
        {
            return ElreVia.Singleton.Invoke(() =>
            {
                // This is a direct cast, unlike the as-casts above, so a node whose object isn't
                // an IDeviceObject throws InvalidCastException here. GetParameterValue makes this
                // call inside SafeInvoke.
                var obj = (_3S.ElreVia.DeviceObject.IDeviceObject)InnerNode.GetObject(false);

                return obj.Connectors.OfType<_3S.ElreVia.DeviceObject.IConnector8>()
                        .FirstOrDefault((conn) => conn.Interface == connectorInterface)
                        ?.HostParameterSet?.GetParameter(parameterID);
            });
        }
    }
}
