/*
 * Orders device descriptions by ordinal name, then by version, comparing versions numerically when
 * both parse as System.Version and as text otherwise.
 */
using Zallevia.ElreVia.Contract;

using System;
using System.Collections.Generic;

using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class DeviceDescriptionComparer : IComparer<IDeviceDescription>
    {
        public int Compare(IDeviceDescription x, IDeviceDescription y)
        {
            var nameResult = string.CompareOrdinal(x.DeviceInfo.Name, y.DeviceInfo.Name);

            if (nameResult != 0)
            {
                return nameResult;
            }

            var canParseX = Version.TryParse(x.DeviceIdentification.Version, out var versionX);
            var canParseY = Version.TryParse(y.DeviceIdentification.Version, out var versionY);

            if (!canParseX || !canParseY)
            {
                return string.CompareOrdinal(x.DeviceIdentification.Version, y.DeviceIdentification.Version);
            }

            return versionX.CompareTo(versionY);
        }
    }
}
