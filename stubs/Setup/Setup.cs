/*
 * Stand-in for the ElreVia IDE's setup program (an InstallShield installer, a host program that is
 * not rebuilt). It installs nothing; it only keeps the record that ElreviaStarter's InstallInfo reads:
 *   setup.exe /s /f1"<response.iss>"    the response file's [{ProductCode}-SdAskDestPath-0] szDir
 *                                       is recorded as installed: the folder is made, and
 *                                       HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\
 *                                       InstallShield_{ProductCode} gets InstallLocation and
 *                                       UninstallString; a response file with a
 *                                       [{ProductCode}-SdWelcomeMaint-0] section removes the record.
 *   setup.exe -removeonly {ProductCode} (the UninstallString) removes the record.
 * Mono keeps the registry in files (MONO_REGISTRY_PATH names the machine's folder).
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Setup
{
    internal static class Program
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\InstallShield_";

        private static int Main(string[] args)
        {
            var root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            var remove = Array.IndexOf(args, "-removeonly");
            if (remove >= 0 && remove + 1 < args.Length)
            {
                root.DeleteSubKeyTree(UninstallKey + args[remove + 1], false);
                return 0;
            }

            var iss = args.FirstOrDefault(a => a.StartsWith("/f1", StringComparison.OrdinalIgnoreCase))?.Substring(3).Trim('"');
            if (iss == null || !File.Exists(iss))
            {
                Console.Error.WriteLine("setup: no response file (/f1\"<file.iss>\")");
                return 1;
            }

            string productCode = null, installDir = null, section = null;
            var maintenance = false;
            foreach (var line in File.ReadAllLines(iss).Select(l => l.Trim()))
            {
                if (line.StartsWith("[{"))
                {
                    section = line.Trim('[', ']');
                    productCode = section.Substring(0, section.IndexOf('}') + 1);
                    maintenance |= section.EndsWith("-SdWelcomeMaint-0", StringComparison.OrdinalIgnoreCase);
                }
                else if (section != null && section.EndsWith("-SdAskDestPath-0") && line.StartsWith("szDir=", StringComparison.OrdinalIgnoreCase))
                {
                    installDir = line.Substring("szDir=".Length);
                }
            }

            if (productCode == null || (!maintenance && installDir == null))
            {
                Console.Error.WriteLine("setup: the response file names no product or no szDir");
                return 1;
            }

            if (maintenance)
            {
                root.DeleteSubKeyTree(UninstallKey + productCode, false);
                return 0;
            }

            Directory.CreateDirectory(installDir);
            using (var key = root.CreateSubKey(UninstallKey + productCode))
            {
                key.SetValue("InstallLocation", installDir);
                key.SetValue("UninstallString", $"\"{typeof(Program).Assembly.Location}\" -removeonly {productCode}");
            }

            return 0;
        }
    }
}
