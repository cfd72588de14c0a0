/*
 * Adapts the ELREVIA device repository to the suite's device contract. Every public lookup runs
 * its body through ElreVia.Singleton.Invoke and reads the repository lazily through
 * InnerRepository. The lookups return wrapper objects or contract copies rather than the raw SDK
 * objects. Queries match devices on their type, id and version, and the SDK-side identification
 * adapter at the bottom of the file feeds that triple into GetDevice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.FunctionTool.ElreViaService.Parameter;
using DeviceIdentification = Zallevia.ElreVia.Contract.DeviceIdentification;
using DeviceInfo = Zallevia.ElreVia.Contract.DeviceInfo;
using IConnector = _3S.ElreVia.DeviceObject.IConnector;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class DeviceRepository : BaseObject, ICdsDeviceRepository3
    {
        public IComparer<IDeviceDescription> DeviceDescriptionComparer
        {
            // Built on first read and then reused, so every sort and ordered query shares one
            // comparer instance.
            get { return _deviceDescriptionComparer ?? (_deviceDescriptionComparer = new DeviceDescriptionComparer()); }
        }

        private IDeviceRepository _deviceRepository;
        private IComparer<IDeviceDescription> _deviceDescriptionComparer;

        private IDeviceRepository InnerRepository
        {
            // The ?? only caches a non-null repository, so a null result is fetched again on the
            // next access instead of being kept.
            get { return _deviceRepository ?? (_deviceRepository = APEnvironment.DeviceRepository); }
        }
        public const string PLC = "4096";
        public const string SoftMotionPlc = "4102";
        public const string EtherCatMaster = "64";
        public const string EtherCatSlave = "65";
        public const string EtherCatModule = "68";

        /// <summary>
        /// A null typeFilter, idRegex or versionRegex skips that filter, so GetAllDevices(false,
        /// null, null, null) returns every device unsorted.
        /// </summary>
        public IEnumerable<ICdsDeviceDescription> GetAllDevices(bool orderByNameAndVersion, int? typeFilter, string idRegex, string versionRegex)
        {
            return ElreVia.Singleton.Invoke<IEnumerable<ICdsDeviceDescription>>(() =>
            {
                // With no repository available, callers get an empty sequence rather than null.
                if (InnerRepository == null)
                    return Enumerable.Empty<ICdsDeviceDescription>();

                IEnumerable<IDeviceDescription> innerResults = InnerRepository.GetAllDevices().Cast<IDeviceDescription>();

                if (typeFilter.HasValue)
                {
                    innerResults = innerResults.Where(device => device.DeviceIdentification.Type == typeFilter.Value);
                }

                if (idRegex != null)
                {
                    // The pattern is compiled once per call and not once per device. An invalid
                    // pattern throws here, and matching is unanchored, so "12" matches an id of
                    // "0123".
                    var idRgx = new Regex(idRegex);
                    innerResults = innerResults.Where(device => idRgx.IsMatch(device.DeviceIdentification.Id));
                }

                if (versionRegex != null)
                {
                    var versionRgx = new Regex(versionRegex);
                    innerResults = innerResults.Where(device => versionRgx.IsMatch(device.DeviceIdentification.Version));
                }

                if (orderByNameAndVersion)
                {
                    // Ordering comes after filtering, so only the surviving descriptions are
                    // compared.
                    innerResults = innerResults.OrderBy(di => di, DeviceDescriptionComparer);
                }

                return innerResults.Select(dev => new DeviceDescription(dev)).ToList();
            });
        }

        /// <summary>
        /// Gets a device description by a given device ID.
        /// </summary>
        /// <param name="id">Device ID</param>
        /// <returns>Device description</returns>
        public ICdsDeviceDescription GetDeviceDescription(DeviceIdentification id)
        {
            // All three identification fields must be equal. A missing repository makes the ?.
            // chain null, which fails the property pattern, so the method returns null just as it
            // does when no device matches.
            return ElreVia.Singleton.Invoke(() => InnerRepository?.GetAllDevices().Cast<IDeviceDescription>()
                .FirstOrDefault(devDesc => devDesc.DeviceIdentification.Type == id.Type
                                                     && devDesc.DeviceIdentification.Id == id.Id
                                                     && devDesc.DeviceIdentification.Version == id.Version) is { } deviceDescription
                 ? new DeviceDescription(deviceDescription)
                 : null);
        }

        /// <summary>
        /// Sorts the provided device descriptions by device name and device version.
        /// Note: this should be executed in the corresponding ElreVia context.
        /// </summary>
        /// <param name="devices">The device descriptions to sort.</param>
        public IEnumerable<IDeviceDescription> SortDevicesByNameAndVersion(IEnumerable<IDeviceDescription> devices)
        {
            // Copying into a new list leaves the caller's sequence untouched by the in-place Sort.
            var devicesInternal = devices.ToList();
            devicesInternal.Sort(DeviceDescriptionComparer);
            return devicesInternal;
        }

        public static DeviceIdentification CreateDeviceIdentification(IDeviceIdentification devId)
        {
            return new DeviceIdentification(devId.Type, devId.Id, devId.Version);
        }

        public static DeviceInfo CreateDeviceInfo(IDeviceInfo devInfo)
        {
            return new DeviceInfo(devInfo.Name, devInfo.Description, devInfo.Vendor, devInfo.OrderNumber, devInfo.Categories, devInfo.Families, devInfo.Custom);
        }

        public DeviceInfo GetDeviceInfo(DeviceIdentification id)
        {
            // Matches devices the same way GetDeviceDescription does, but a miss or a missing
            // repository yields DeviceInfo.Unknown instead of null.
            return ElreVia.Singleton.Invoke(() => InnerRepository?.GetAllDevices().Cast<IDeviceDescription>()
                         .FirstOrDefault(devDesc => devDesc.DeviceIdentification.Type == id.Type
                                                     && devDesc.DeviceIdentification.Id == id.Id
                                                     && devDesc.DeviceIdentification.Version == id.Version) is { } deviceDescription
                               ? new DeviceInfo(deviceDescription.DeviceInfo.Name, deviceDescription.DeviceInfo.Description, deviceDescription.DeviceInfo.Vendor, deviceDescription.DeviceInfo.OrderNumber, deviceDescription.DeviceInfo.Categories, deviceDescription.DeviceInfo.Families, deviceDescription.DeviceInfo.Custom)
                               : DeviceInfo.Unknown);
        }

        public ICdsParameterSet GetHostParameterSet(DeviceIdentification id, int moduleType, int moduleInstance = 0)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke<ICdsParameterSet>(() =>
                {
                    var device = InnerRepository?.GetDevice(new _3SDeviceIdentification(id));
                    // Only connectors of the requested module type are kept, and moduleInstance is
                    // a zero-based index into them in repository order.
                    var connectors = device?.Connectors.OfType<IConnector>().Where(c => c.ModuleType == moduleType).ToList();

                    // A null device makes Count null, and the lifted < with null is false, so the
                    // method returns null. With three matching connectors, moduleInstance 3 gives
                    // 3 < 3, which is false, so it also returns null.
                    if (!(moduleInstance < connectors?.Count))
                        return null;

                    return connectors[moduleInstance].HostParameterSet.Wrap();
                }, null, null)
                .Value);
        }

        public bool IsPLC(string elreviaDeviceIdentification)
        {
            // Only the text before the first ';' is compared, so "4096;x;1.0" is treated as a PLC.
            // A null argument leaves deviceType null, and the method returns false.
            var deviceType = elreviaDeviceIdentification?.Split(';')[0];
            return PLC.Equals(deviceType) || SoftMotionPlc.Equals(deviceType);
        }

        /// <summary>
        /// Presents a contract identification as the SDK interface so that it can be passed to
        /// GetDevice.
        /// </summary>
        private class _3SDeviceIdentification : IDeviceIdentification
        {
            private readonly DeviceIdentification _deviceIdentification;

            public _3SDeviceIdentification(DeviceIdentification devIdentification)
            {
                _deviceIdentification = devIdentification;
            }

            public int Type => _deviceIdentification.Type;
            public string Id => _deviceIdentification.Id;
            public string Version => _deviceIdentification.Version;
        }
    }

    public static class DeviceTypes
    {
        public static readonly int CPXSystem = 0x81B1;
        public static readonly int CPXModule = 0x81B2;
    }
}
