/*
 * Serves scan requests for a controller reached either by gateway and device address or by IP
 * address. Each public overload runs its work through ElreVia.Singleton.InvokeAsync with a
 * dispatcher priority, inside a progress entry. The IP overloads first resolve the device path,
 * and every path ends in DoScanAsync. DoScanAsync finds the gateway, connects, runs one ScanJob
 * per scan root with the first factory that matches the root's device type, and disconnects in its
 * finally block. The factories come from a static field that Init fills, so Init has to run before
 * any scan.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceScan;
using Zallevia.ElreVia.Contract.Scan;
using Zallevia.ElreVia.Contract.Runtime;
using Zallevia.ToolData.Contract;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Zallevia.FunctionTool.ElreViaService.Properties;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.LanguageModel;
using System.Windows.Threading;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    public class ScanManager : ManagerBase, IScanManager, IScanManager2
    {
        /// <summary>
        /// Shared by all instances and replaced by each Init call. If it is still null, the factory
        /// lookup in DoScanAsync throws and the scan returns an unknown-error result.
        /// </summary>
        private static IEnumerable<IDeviceScannerFactory> _factories;

        protected override void Init()
        {
            _factories = APEnvironment.CreateDeviceScannerFactories();
            base.Init();
        }

        public Task<IEnumerable<IScanResult>> ScanAsync(Guid gatewayGuid, IDeviceAddress deviceAddress, params ScanRoot[] scanRoots)
        {
            return ScanAsync(gatewayGuid, deviceAddress, scanRoots, null);
        }

        /// <summary>
        /// The same token goes to the dispatcher call and to DoScanAsync; a null tokenSource
        /// becomes CancellationToken.None.
        /// </summary>
        public Task<IEnumerable<IScanResult>> ScanAsync(Guid gatewayGuid, IDeviceAddress deviceAddress, ScanRoot[] scanRoots, CancellationTokenSource tokenSource)
        {
            return ElreVia.Singleton.InvokeAsync(async () =>
            {
                using (Progress progress = ElreVia.Singleton.ProgressService.AddProgress("Scan", 100))
                {
                    return await DoScanAsync(gatewayGuid, deviceAddress, progress, scanRoots, tokenSource?.Token ?? CancellationToken.None);
                }

            }, DispatcherPriority.Normal, tokenSource?.Token ?? CancellationToken.None);
        }

        /// <summary>
        /// Single-root shortcut that wraps the arguments into one ScanRoot and returns the first
        /// result, or null when the list is empty, as after cancellation.
        /// </summary>
        public async Task<IScanResult> ScanAsync(string plcIpAddress, int scanRootDeviceType, uint moduleInstance)
        {
            ScanRoot[] scanRoots = new[] { new ScanRoot(scanRootDeviceType, moduleInstance) };
            var results = await ScanAsync(plcIpAddress, scanRoots);
            return results.FirstOrDefault();
        }
        public async Task<IScanResult> ScanAsync(string plcIpAddress, int scanRootDeviceType, uint moduleInstance, CancellationTokenSource tokenSource)
        {
            ScanRoot[] scanRoots = new[] { new ScanRoot(scanRootDeviceType, moduleInstance) };
            var results = await ScanAsync(plcIpAddress, scanRoots, tokenSource);
            return results.FirstOrDefault();
        }

        public Task<IEnumerable<IScanResult>> ScanAsync(string plcIpAddress, ScanRoot[] scanRoots)
        {
            return ScanAsync(plcIpAddress, scanRoots, null);
        }

        /// <summary>
        /// Resolves the IP address to a gateway and device address, then scans. An address that
        /// resolves to no path gives one failed result with a connect message instead of an
        /// exception. Malformed address text and other exceptions are logged with their inner
        /// exception and rethrown.
        /// </summary>
        public Task<IEnumerable<IScanResult>> ScanAsync(string plcIpAddress, ScanRoot[] scanRoots, CancellationTokenSource tokenSource)
        {
            return ElreVia.Singleton.InvokeAsync(async () =>
            {
                using (Progress progress = ElreVia.Singleton.ProgressService.AddProgress("Scan", 100))
                {
                    try
                    {
                        var token = tokenSource?.Token ?? CancellationToken.None;

                        progress.ReportAction(ScanProgress.GettingAddress);
                        var path = await OnlineHelper.GetDevicePathAsync(IPAddress.Parse(plcIpAddress), token);

                        // Cancellation during the lookup returns an empty list, so single-root
                        // callers get null.
                        if (token.IsCancellationRequested)
                        {
                            return Array.Empty<IScanResult>();
                        }

                        if (path?.DeviceAddress != null && path.Gateway != null)
                        {
                            return await DoScanAsync(path.Gateway.GatewayGuid, path.DeviceAddress, progress, scanRoots, token);
                        }
                        else
                        {
                            // Regex.Unescape turns escape sequences in the formatted resource text
                            // into real characters; the result carries a default scan root.
                            var scanResult = new ScanResult(default, Array.Empty<ScannedDevice> (), 
                                CmpError.CMPERR_FAILED, Regex.Unescape(string.Format(ScanStrings.ErrorConnect, plcIpAddress)));
                            return new IScanResult[] { scanResult };
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn("Exception occured: " + ex.Message, ex);
                        if (ex.InnerException != null)
                        {
                            _logger.Warn("Inner exception: " + ex.InnerException.Message, ex.InnerException);
                        }
                        throw;
                    }
                }


            }, DispatcherPriority.Normal, tokenSource?.Token ?? CancellationToken.None);
        }

        /// <summary>
        /// Any failure inside, from a missing gateway to a failed connect, becomes a single result
        /// with CMPERR_UNKNOWN and the exception message, so this method does not throw for those.
        /// Cancellation between roots returns an empty list and drops the results already gathered.
        /// </summary>
        private async Task<IEnumerable<IScanResult>> DoScanAsync(Guid gatewayGuid, IDeviceAddress plcDeviceAddress, Progress progress, IEnumerable<ScanRoot> scanRoots, CancellationToken token)
        {
            IOnlineDevice3 onlineDevice3 = null;
            IOnlineDevice onlineDevice = null;
            // The same object is passed to SharedConnect and to SharedDisconnect, which pairs the
            // disconnect with this connect.
            object connectObject = new object();
            IGateway gw = null;
            try
            {
                progress.ReportAction(ScanProgress.GettingGateway);
                gw = APEnvironment.OnlineMgr.GetGateways().FirstOrDefault((IGateway g) => g.GatewayGuid == gatewayGuid);
                if (gw == null)
                    throw new Exception($"Gateway '{gatewayGuid}' not found!");

                progress.ReportAction(ScanProgress.CreatingOnlineDevice);
                onlineDevice = APEnvironment.OnlineMgr.CreateOnlineDevice(gw.Name, plcDeviceAddress);
                onlineDevice3 = onlineDevice as IOnlineDevice3;

                progress.ReportAction(ScanProgress.ConnectingDevice);
                if (onlineDevice3 != null)
                    onlineDevice3.SharedConnect(connectObject);
                else
                    onlineDevice.Connect();

                // Connecting can return without a connection; the exception is turned into the
                // unknown-error result by the catch below.
                if (!onlineDevice.IsConnected)
                    throw new DeviceNotConnectedException(ScanProgress.NotConnected);

                _logger.Debug(() => "Connected to device @'" + plcDeviceAddress.ToString() + "' via gateway '" + gw.Name + "'");

                List<ScanResult> scanResults = new List<ScanResult>();

                progress.ReportAction(ScanProgress.Scanning);

                foreach (var scanRoot in scanRoots)
                {
                    // Each root gets the first factory whose GetMatch accepts its device type, or
                    // null when none does, and ScanJob then works without a factory.
                    var scanResult = await ScanJob.RunAsync(onlineDevice, scanRoot, 
                        _factories.FirstOrDefault(f => f.GetMatch(scanRoot.DeviceType)), token);
                    if (token.IsCancellationRequested)
                    {
                        return Array.Empty<IScanResult>();
                    }

                    // ScanJob returns null only on cancellation, which the check above already
                    // handles, so this only guards the list.
                    if (scanResult != null)
                    {
                        scanResults.Add(scanResult);
                    }
                }

                return scanResults;
            }
            catch (Exception ex)
            {
                var scanResult = new ScanResult(default, Array.Empty<ScannedDevice>(), CmpError.CMPERR_UNKNOWN, ex.Message);
                return new[] { scanResult };
            }
            finally
            {
                // Runs on success, error and cancellation alike. It disconnects only when a device
                // was created and is still connected, using the disconnect call that matches how
                // it was connected.
                progress.ReportAction(ScanProgress.DisconnectingFromDevice);
                if (onlineDevice != null)
                {
                    if (onlineDevice.IsConnected)
                    {
                        if (onlineDevice3 != null)
                            onlineDevice3.SharedDisconnect(connectObject);
                        else
                            onlineDevice.Disconnect();
                        _logger.Debug(() => "Disconnected from device @'" + plcDeviceAddress.ToString() + "' via gateway '" + (gw?.Name ?? "??") + "'");
                    }
                }
                progress.ReportAction(ScanProgress.ScanFinished);
            }
        }

        private readonly static Log _logger = new Log(typeof(ScanManager));
    }
}
