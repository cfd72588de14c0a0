/*
 * Imports a device description file into the ElreVia device repository through a converter chosen
 * by GUID, and reports progress to an optional callback. A DeviceInstaller only creates sessions.
 * Each session runs its installs through ElreVia.Singleton.InvokeAsync, converts the file into one
 * or more device descriptions and imports them one by one. Progress messages go through the
 * session's task runner and are awaited before an install returns. Converter factories and the
 * repository are cached in static fields shared by all sessions, and Dispose saves the device
 * cache only if the session has installed at least one device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zallevia.Common;
using Zallevia.ElreVia.Contract;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Threading;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;
using Zallevia.Common.Contract.IO;
using Zallevia.FunctionTool.ElreViaService.Properties;
using Core_IDeviceIdentification = _3S.ElreVia.Core.Device.IDeviceIdentification;
using Task = System.Threading.Tasks.Task;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class DeviceInstaller : ICdsDeviceInstaller
    {
        public ICdsDeviceInstallerSession CreateSession(Action<CdsDeviceInstallerProgress> installProgress = null) => new DeviceInstallerSession(installProgress);
    }

    public class DeviceInstallerSession : ICdsDeviceInstallerSession
    {
        private readonly SynchronizedTaskRunner _progressRunner = new SynchronizedTaskRunner();
        private readonly Action<CdsDeviceInstallerProgress> _installProgress;
        /// <summary>
        /// Counts devices imported since the last cache save; Dispose saves only when this is above
        /// zero, then resets it.
        /// </summary>
        private int _installCount;
        private static IDeviceRepository _deviceRepository;
        /// <summary>
        /// Holds one factory per converter GUID, created on first use and reused by every later
        /// session.
        /// </summary>
        private static readonly Dictionary<Guid, IDeviceDescriptionConverterFactory> ConverterFactories = new Dictionary<Guid, IDeviceDescriptionConverterFactory>();

        public DeviceInstallerSession(Action<CdsDeviceInstallerProgress> installProgress)
        {
            _installProgress = installProgress;
        }

        /// <summary>
        /// Caches the environment repository on the first non-null read; while it is null, each
        /// access asks the environment again.
        /// </summary>
        private static IDeviceRepository InnerRepository => _deviceRepository ?? (_deviceRepository = APEnvironment.DeviceRepository);

        public Task<IResult<DeviceIdentification[]>> InstallAsync(IFileInfo deviceDescriptionFile, CancellationToken ct = default)
        {
            // Uses the DeviceDescriptionConverterIds.All converter.
            return InstallAsync(deviceDescriptionFile, DeviceDescriptionConverterIds.All, ct);
        }

        public async Task<IResult<DeviceIdentification[]>> InstallAsync(IFileInfo deviceDescriptionFile, Guid deviceDescriptionConverterId, CancellationToken ct = default)
        {
            // The install is wrapped in InvokeHelper.SafeInvokeAsync, which yields the IResult,
            // and the token is also passed to InvokeAsync.
            return await ElreVia.Singleton.InvokeAsync(() =>
            InvokeHelper.SafeInvokeAsync(() => DoInstallAsync(deviceDescriptionFile, deviceDescriptionConverterId, ct)), DispatcherPriority.Normal, ct);
        }

        private async Task<DeviceIdentification[]> DoInstallAsync(IFileInfo deviceDescriptionFile, Guid deviceDescriptionConverterId, CancellationToken ct)
        {
            if (InnerRepository == null)
            {
                throw new InvalidOperationException(Resources.ElreVia_ELREVIANotReady);
            }

            // If CreateInstance returns null, nothing is cached, so the next call for that GUID
            // tries again.
            if (!ConverterFactories.TryGetValue(deviceDescriptionConverterId, out var converterFactory))
            {
                converterFactory = ComponentManager.Singleton.CreateInstance<IDeviceDescriptionConverterFactory>(deviceDescriptionConverterId);

                if (converterFactory == null)
                {
                    throw new InvalidOperationException(string.Format(Resources.ElreVia_CannotCreateConverter, deviceDescriptionConverterId));
                }

                ConverterFactories.Add(deviceDescriptionConverterId, converterFactory);
            }

            var converter = converterFactory.Create();
            var conv2 = converter as IDeviceDescriptionConverter2;
            // Without a directory the root path is empty and Path.Combine yields just the file
            // name, e.g. "dev.xml".
            var rootPath = deviceDescriptionFile.Directory?.GetRootPath() ?? string.Empty;
            var fullName = Path.Combine(rootPath, deviceDescriptionFile.Name);

            try
            {
                await ReportProgressAsync(deviceDescriptionFile.Name, string.Format(Resources.ElreVia_ProcessingDeviceDescription, deviceDescriptionFile.Name, converterFactory.Name));

                // Dispatcher.Yield lets the dispatcher process pending work, such as queued
                // progress reports, before the import starts.
                await Dispatcher.Yield();

                using (var fileStream = deviceDescriptionFile.OpenRead())
                {
                    bool importResult;

                    // The notifying Import overload is used only when there is a callback to
                    // forward converter messages to and the converter implements
                    // IDeviceDescriptionConverter2.
                    if (_installProgress != null && conv2 != null)
                    {
                        importResult = conv2.Import(fileStream, fullName, OnConverterNotification);
                    }
                    else
                    {
                        importResult = converter.Import(fileStream, fullName);
                    }

                    if (!importResult)
                    {
                        throw new InvalidOperationException(string.Format(Resources.ElreVia_DeviceImportFailed, deviceDescriptionFile.Name, converterFactory.Name));
                    }
                }

                if (converter.DeviceDescriptionCount == 0)
                {
                    return Array.Empty<DeviceIdentification>();
                }

                var installedDevices = new List<DeviceIdentification>();

                await Dispatcher.Yield();

                // Cancellation stops the loop without throwing, so the caller receives the devices
                // installed so far.
                for (var deviceIdx = 0; deviceIdx < converter.DeviceDescriptionCount; ++deviceIdx)
                {
                    if (ct.IsCancellationRequested)
                    {
                        break;
                    }

                    Core_IDeviceIdentification deviceIdentification;

                    using (var stream = new SegmentedMemoryStream(65536))
                    {
                        converter.GetDeviceDescription(deviceIdx, stream);
                        // Rewinds the stream after writing so the repository reads the description
                        // from its start.
                        stream.Position = 0;

                        if (InnerRepository is IDeviceRepository5 repo5)
                        {
                            deviceIdentification = repo5.ImportDevice(stream, null, fullName, false);
                        }
                        else
                        {
                            deviceIdentification = InnerRepository.ImportDevice(stream, null, fullName);
                        }
                    }

                    // A null identification means this description was not imported; it is skipped
                    // with no message and no count.
                    if (deviceIdentification != null)
                    {
                        var name = APEnvironment.DeviceRepository.GetDevice(deviceIdentification).DeviceInfo.Name;
                        await ReportProgressAsync(deviceDescriptionFile.Name, string.Format(Resources.ElreVia_InstalledDeviceName, name));

                        await Dispatcher.Yield();

                        installedDevices.Add(new DeviceIdentification(deviceIdentification.Type, deviceIdentification.Id, deviceIdentification.Version));
                        ++_installCount;
                    }
                }

                return installedDevices.ToArray();
            }
            finally
            {
                // Waits for the last queued progress report before returning or rethrowing,
                // including reports started without await from converter notifications. CleanUp
                // runs only for IDeviceDescriptionConverter2 converters.
                await _progressRunner.LastScheduledTask.ApplyExceptionHandler(null);
                conv2?.CleanUp();
            }
        }

        private void OnConverterNotification(object sender, DeviceConverterNotificationEventArgs e)
        {
            // The returned task is not awaited here; the finally block in DoInstallAsync waits for
            // the runner's last task instead.
            ReportProgressAsync(e.FileName, e.Message);
        }

        private Task ReportProgressAsync(string fileName, string message)
        {
            if (_installProgress == null)
            {
                return Task.CompletedTask;
            }

            // Reports go through _progressRunner, whose LastScheduledTask DoInstallAsync awaits at
            // the end of each install.
            return _progressRunner.Run(() =>
            {
                _installProgress(new CdsDeviceInstallerProgress(fileName, message));
            }).ApplyExceptionHandler(null);
        }

        public void Dispose()
        {
            // In ELREVIA: Calling this API at the moment might be necessary because the regular save happens
            // neither on normal closing of ELREVIA nor on closing a project.
            // Only saving the cache every n-th time (as it's done cyclically) doesn't appear feasible either, since
            // n can be nearly arbitrarily large (100s).
            ElreVia.Singleton.InvokeAsync(() =>
            {
                // The save is scheduled without waiting, so Dispose returns before the cache is
                // written. With a repository lacking IDeviceRepository5, the count is never reset.
                if (_installCount > 0 && InnerRepository is IDeviceRepository5 repo5)
                {
                    repo5.SaveDeviceCache();
                    _installCount = 0;
                }
            });
        }
    }
}
