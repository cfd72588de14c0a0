/*
 * Turns a semicolon-separated text such as "42;Valve;A" into a DeviceIdentification of product
 * code, device type and optional variant, with Parse throwing where TryParse returns false.
 */
using Zallevia.ElreVia.Contract;
using System;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public class DeviceIdentificationFactory
    {
        public static DeviceIdentification Parse(string input)
        {
            if (input == null)
                throw new ArgumentNullException(nameof(input));
            if (!TryParse(input, out var deviceIdentification))
            {
                throw new FormatException($"Unable to parse device identification from '{input}'");
            }

            return deviceIdentification;
        }

        public static bool TryParse(string input, out DeviceIdentification deviceIdentification)
        {
            // A null input becomes an empty array, so TryParse reports false instead of throwing,
            // while Parse rejects null earlier with ArgumentNullException.
            string[] deviceIdentificationParts = input?.Split(';') ?? new string[0];
            // Only two or three parts are accepted: "42;Valve;A;B" fails, and "x;Valve" fails
            // because the product code must be an integer.
            if ((deviceIdentificationParts.Length >= 2) && (deviceIdentificationParts.Length <= 3) &&
                int.TryParse(deviceIdentificationParts[0], out var productCode))
            {
                string deviceType = deviceIdentificationParts[1];
                if (!string.IsNullOrWhiteSpace(deviceType))
                {
                    // For "42;Valve" the variant is null; for "42;Valve;A" it is "A".
                    string variant = deviceIdentificationParts.Length == 3 ? deviceIdentificationParts[2] : null;
                    deviceIdentification = new DeviceIdentification(productCode, deviceType, variant);
                    return true;
                }
            }

            deviceIdentification = default;
            return false;
        }
    }
}
