using System;
using Microsoft.Win32;

namespace ElreviaStarter
{
    internal class InstallInfo
    {
        private const string UninstallRegKey =
            @"Microsoft\Windows\CurrentVersion\Uninstall\InstallShield_";

        private const string UninstallNoInstallShieldRegKey =
            @"Microsoft\Windows\CurrentVersion\Uninstall\";

        private const string SoftwareRegKey = "SOFTWARE";


        private const string InstallLocation = "InstallLocation";

        private const string UninstallString = "UninstallString";

        private string _installLocation;

        /// <summary>
        /// Installer PRODUCTCODE
        /// </summary>
        public string ProductCode;

        /// <summary>
        /// Supported platform by the component
        /// </summary>
        public string Profile;

        /// <summary>
        /// ProductPath component name
        /// </summary>
        public string ProductPathComponent;

        /// <summary>
        /// Path to setup.exe
        /// </summary>
        public string SetupExe;

        /// <summary>
        /// Installshield install script (.iss)
        /// </summary>
        public string SetupIss;

        /// <summary>
        /// Installshield uninstall script (.iss)
        /// </summary>
        public string UninstallIss;

        /// <summary>
        /// Max install count per session
        /// </summary>
        public int MaxInstallCount;

        /// <summary>
        /// Max uninstall count per session
        /// </summary>
        public int MaxUninstallCount;

        /// <summary>
        /// 64 bit install
        /// </summary>
        public bool Is64Bit;

        public string GetInstallLocation() => _installLocation ??= GetRegistryValue(InstallLocation);

        public string GetUninstallKey()
        {
            return GetRegistryValue(UninstallString);
        }

        public void SetInstallLocation(string installLocation)
        {
            _installLocation = installLocation;
        }

        private string GetRegistryValue(string valueName)
        {
            var root64 =
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                    Is64Bit ? RegistryView.Registry64 : RegistryView.Registry32);
            var uninstallKey = string.IsNullOrWhiteSpace(SetupIss) ? UninstallNoInstallShieldRegKey : UninstallRegKey;

            try
            {
                using var key = root64.OpenSubKey(SoftwareRegKey + "\\" + uninstallKey + ProductCode);
                if (key != null) return key.GetValue(valueName) as string;
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
