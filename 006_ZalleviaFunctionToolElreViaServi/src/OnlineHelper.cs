/*
 * Resolves an IP address to a gateway plus device address through the ElreVia online manager.
 * GetDevicePathAsync pings the target, adds a TCP/IP gateway if none exists, then tries each local
 * TCP/IP gateway in turn through GetDeviceAddressForIpAddressAsync. That method runs one
 * resolution at a time under a static semaphore, because the static _currentJob is shared with
 * DeviceCallback, which stores the resolved address, and with ResolveBlkDrvAddrComplete, which
 * ends the call. A gateway connection opened for a job is closed again afterwards.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Online.GwClient;
using _3S.ElreVia.DeviceCommunicationEditor;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Helper class that provide additional functionality for the ElreVia online APIs.
    /// </summary>
    public static class OnlineHelper
    {
        /// <summary>
        /// Represents a full device path from gateway until target device.
        /// </summary>
        public class DevicePath
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DevicePath"/> class.
            /// </summary>
            /// <param name="gateway">The gateway.</param>
            /// <param name="deviceAddress">The device address.</param>
            public DevicePath(IGateway gateway, IDeviceAddress deviceAddress)
            {
                Gateway = gateway;
                DeviceAddress = deviceAddress;
            }

            /// <summary>
            /// Gets the <see cref="IGateway"/>.
            /// </summary>
            public IGateway Gateway { get; }

            /// <summary>
            /// Gets the <see cref="IDeviceAddress"/>.
            /// </summary>
            public IDeviceAddress DeviceAddress { get;}
        }

        /// <summary>
        /// Provides the gateway path async.
        /// </summary>
        /// <param name="ip">The IP-Address of the target device.</param>
        /// <param name="token">The cancellation token.</param>
        public static async Task<DevicePath> GetDevicePathAsync(IPAddress ip, CancellationToken token)
        {
            // The synchronous ping waits up to 1000 ms. A failed reply or any exception from the
            // ping returns null before any gateway is touched.
            try
            {
                using (var ping = new System.Net.NetworkInformation.Ping())
                {
                    var reply = ping.Send(ip, 1000);
                    if (reply == null || reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                    {
                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }

            // Resolution stops with null when no device address handler instance can be created.
            var comp = _3S.ElreVia.Core.Components.ComponentManager.Singleton.InstanceFactory.CreateInstance<IDeviceAddressHandler>(TypeGuids.DeviceAddressHandler);
            if (comp == null)
                return null;

            var onlineMgr = APEnvironment.OnlineMgr;
            var gateways = onlineMgr.GetGateways();
            
            // A TCP/IP driver is picked only when no existing gateway already uses that driver
            // guid, so a gateway is added at most once per driver.
            var tcpIpDrivers = onlineMgr.GetGatewayDrivers().Where(driver => driver.DriverGuid == TypeGuids.GatewayDrivers.TcpIp && gateways.All(gw => driver.DriverGuid != gw.DriverGuid)).ToArray();
            if (tcpIpDrivers.Length != 0)
            {
                // Names continue from the current count: with 2 gateways and one driver, the
                // pre-increment names the new one "Gateway-3".
                var offset = gateways.Length;
                foreach (var driver in tcpIpDrivers)
                    onlineMgr.AddGateway($"Gateway-{++offset}", driver.DriverGuid, driver.CreateParams());
                // The list is read again so that the gateways just added are tried below.
                gateways = onlineMgr.GetGateways();
            }

            // Only gateways with no flags set and the TCP/IP driver are tried.
            var localGateways = gateways.Where(g => g.Flags == GatewayFlags.None && g.DriverGuid == TypeGuids.GatewayDrivers.TcpIp).ToArray();
            // Holds the last failure. A later gateway that succeeds still returns its path. If
            // none succeeds, the last exception is rethrown, or null is returned when no gateway
            // threw.
            Exception exception = null;
            foreach (var gw in localGateways)
            {
                try
                {
                    // The port passed on is fixed at 11740 for every gateway.
                    var addr = await GetDeviceAddressForIpAddressAsync(ip, 11740, gw, token);
                    if (addr != null)
                    {
                        return new DevicePath(gw, addr);
                    }
                }
                catch (Exception e)
                {
                    exception = e;
                }
            }
            if (exception != null)
                throw exception;
            return null;
        }

        /// <summary>
        /// A single permit makes resolutions run one at a time. This is needed because _currentJob
        /// is static and DeviceCallback matches incoming results against it.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim _mutex = new System.Threading.SemaphoreSlim(1,1);
        private static AddressResolveJob _currentJob = null;

        /// <summary>
        /// Provides the device address for an IP address async.
        /// </summary>
        /// <param name="ip">The IP address.</param>
        /// <param name="usPort">Port.</param>
        /// <param name="gateway">The gateway.</param>
        /// <param name="token">The token.</param>
        public static Task<IDeviceAddress> GetDeviceAddressForIpAddressAsync(IPAddress ip, ushort usPort, IGateway gateway, CancellationToken token)
        {
            return GetDeviceAddressForIpAddressAsync(ip, usPort, gateway, BlockDriverType.BlkDriverTcp, BlockDriverFlags.ResolveBlkDrvAddressForPlc, token);
        }

        /// <summary>
        /// Provides the device address for an IP address async.
        /// </summary>
        /// <param name="ip">The IP address.</param>
        /// <param name="usPort">Port.</param>
        /// <param name="gateway">The gateway.</param>
        /// <param name="type">Type of the block driver.</param>
        /// <param name="flags">The block driver flags.</param>
        /// <param name="token">The token.</param>
        private static async Task<IDeviceAddress> GetDeviceAddressForIpAddressAsync(IPAddress ip, ushort usPort, IGateway gateway, BlockDriverType type, BlockDriverFlags flags, CancellationToken token)
        {
            // Only IGateway2 offers the resolve calls, so any other gateway yields null.
            if (!(gateway is IGateway2 gateway2))
                return null;

            try
            {
                // Cancellation while waiting for the lock returns null instead of throwing. The
                // token is used only for this wait.
                await _mutex.WaitAsync(token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            // Starts as true so that the finally block does not disconnect if reading IsConnected
            // throws before the real state is known.
            var wasConnected = true;
            try
            {
                wasConnected = gateway2.IsConnected;
                if (!gateway2.IsConnected)
                    gateway2.Connect();
                if (!gateway2.IsConnected)
                    return null;

                // OwnsConnection lets the completion callback close a connection opened here.
                _currentJob = new AddressResolveJob(gateway2, type, flags) { OwnsConnection = !wasConnected };
                // FromAsync wraps the Begin/End pair. _currentJob is passed as the async state so
                // that DeviceCallback can recognise results that belong to this job.
                await Task.Factory.FromAsync((callback, state) => gateway2.BeginResolveBlockDriverAddress(type, (byte)flags, (byte)48, GetIPAddressAndPortBytes(ip, usPort), DeviceCallback, callback, state), ResolveBlkDrvAddrComplete, _currentJob);
                // Address stays null when no matching target description was reported.
                return _currentJob.Address;
            }
            finally
            {
                // Closes a connection this call opened unless the completion callback already
                // closed it, then clears the job and frees the lock for the next caller.
                if (!wasConnected && gateway2.IsConnected)
                    gateway2.Disconnect();
                _currentJob = null;
                _mutex.Release();
            }
        }

        private class AddressResolveJob
        {
            public AddressResolveJob(IGateway2 gateway, BlockDriverType blockDriverType, BlockDriverFlags flags)
            {
                Gateway = gateway;
                BlockDriverType = blockDriverType;
                BlockDriverFlags = flags;
            }

            public IGateway2 Gateway { get; }

            public BlockDriverType BlockDriverType { get; }

            public BlockDriverFlags BlockDriverFlags { get; }

            /// <summary>
            /// Whether the gateway connection was opened for this job.
            /// </summary>
            public bool OwnsConnection { get; set; }

            /// <summary>
            /// The resolved device address.
            /// </summary>
            public IDeviceAddress Address { get; set; }
        }

        /// <summary>
        /// ResolveBlkDrvAddressForPlc is the zero value and the default used by the public
        /// overload.
        /// </summary>
        [Flags]
        private enum BlockDriverFlags : byte
        {
            ResolveBlkDrvAddressForPlc = 0,
            ResolveBlkDrvAddressForGateway = 1,
            ResolveBlkDrvAddressDirectly = 2,
        }

        /// <summary>
        /// EndResolveBlockDriverAddress raises any error of the operation, and that error reaches
        /// the awaited task. The finally block still closes an owned connection.
        /// </summary>
        private static void ResolveBlkDrvAddrComplete(IAsyncResult asyncRes)
        {
            AddressResolveJob job = (AddressResolveJob)asyncRes.AsyncState;
            try
            {
                job.Gateway.EndResolveBlockDriverAddress(asyncRes);
            }
            finally
            {
                if (job.OwnsConnection && job.Gateway.IsConnected)
                    job.Gateway.Disconnect();
            }
        }

        private static void DeviceCallback(ITargetDescription devDesc, IAsyncResult asyncRes)
        {
            // Results whose async state is not the current job are ignored.
            if (asyncRes.AsyncState != _currentJob)
                return;

            // Only ITargetDescription3 exposes Address. A TCP driver always takes it. A serial
            // driver takes it only when the flags equal ResolveBlkDrvAddressDirectly exactly.
            if (devDesc is ITargetDescription3 td)
            {
                if (_currentJob.BlockDriverType == BlockDriverType.BlkDriverTcp)
                    _currentJob.Address = td.Address;
                else if (_currentJob.BlockDriverType == BlockDriverType.BlkDriverSerial && _currentJob.BlockDriverFlags == BlockDriverFlags.ResolveBlkDrvAddressDirectly)
                    _currentJob.Address = td.Address;
            }
        }

        /// <summary>
        /// Builds a 6-byte buffer: the port big-endian, then the first four address bytes. For
        /// example, port 11740 gives ret[0]=45 and ret[1]=220, since 45*256+220=11740.
        /// </summary>
        private static byte[] GetIPAddressAndPortBytes(IPAddress ipaddress, ushort usPort)
        {
            var ret = new byte[6];
            try
            {
                var address = ipaddress.GetAddressBytes();
                ret[0] = (byte)(usPort >> 8);
                ret[1] = (byte)(usPort & 255);
                for (var i = 2; i < 6; i++)
                {
                    // Only the first four address bytes are copied. An address with fewer bytes,
                    // or a null address, throws; the empty catch then returns the buffer with the
                    // remaining bytes left at zero.
                    ret[i] = address[i - 2];
                }
            }
            catch { }
            return ret;
        }
    }
}
