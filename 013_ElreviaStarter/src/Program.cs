using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using HarmonyLib;
using Zallevia.Common.Commandline;

namespace ElreviaStarter;

public static class Program
{
    private const string SettingsFile = "ElreviaStarter.ini";
    private const string UninstallSwitch = "/uninstall";

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
        StringBuilder lpReturnedString, uint nSize, string lpFileName);

    [STAThread]
    public static int Main(string[] args)
    {
        AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
        var uninstall = args.Any(a => string.Equals(a, UninstallSwitch, StringComparison.OrdinalIgnoreCase));
        var exitCode = 0;
        foreach (var info in ReadInstallInfos(Path.Combine(Environment.CurrentDirectory, SettingsFile)))
        {
            if (!(uninstall ? Uninstall(info) : Install(info)))
                exitCode = -1;
        }

        return exitCode;
    }

    private static IEnumerable<InstallInfo> ReadInstallInfos(string settings)
    {
        var sb = new StringBuilder(1024);
        string Read(int i, string key, string defaultValue = "")
        {
            GetPrivateProfileString("Product" + i, key, defaultValue, sb, (uint)sb.Capacity, settings);
            return sb.ToString();
        }

        for (var i = 0; !string.IsNullOrWhiteSpace(Read(i, nameof(InstallInfo.ProductCode))); i++)
        {
            yield return new InstallInfo
            {
                ProductCode = Read(i, nameof(InstallInfo.ProductCode)),
                Profile = Read(i, nameof(InstallInfo.Profile)),
                ProductPathComponent = Read(i, nameof(InstallInfo.ProductPathComponent)),
                SetupExe = Read(i, nameof(InstallInfo.SetupExe)),
                SetupIss = Read(i, nameof(InstallInfo.SetupIss)),
                UninstallIss = Read(i, nameof(InstallInfo.UninstallIss)),
                MaxInstallCount = int.Parse(Read(i, nameof(InstallInfo.MaxInstallCount), "1")),
                MaxUninstallCount = int.Parse(Read(i, nameof(InstallInfo.MaxUninstallCount), "1")),
                Is64Bit = bool.Parse(Read(i, nameof(InstallInfo.Is64Bit), "true"))
            };
        }
    }

    private static bool Install(InstallInfo info)
    {
        for (var i = 0; info.GetInstallLocation() == null && i < info.MaxInstallCount; i++)
            RunSetup(info.SetupExe, info.SetupIss);

        var location = info.GetInstallLocation();
        Console.WriteLine(location == null
            ? $"{info.ProductCode} ({info.Profile}) is not installed."
            : $"{info.ProductCode} ({info.Profile}) is installed at {location}.");
        return location != null;
    }

    private static bool Uninstall(InstallInfo info)
    {
        var running = ProcessHelper.GetRunningProcesses(info.GetInstallLocation());
        if (running.Length > 0)
        {
            Console.WriteLine($"{info.ProductCode} ({info.Profile}) is not uninstalled, close these programs first: " +
                              string.Join(", ", running.Select(p => $"{p.FileName} ({p.Id})")));
            return false;
        }

        for (var i = 0; info.GetInstallLocation() != null && i < info.MaxUninstallCount; i++)
        {
            if (string.IsNullOrWhiteSpace(info.UninstallIss))
                RunCommandLine(info.GetUninstallKey());
            else
                RunSetup(info.SetupExe, info.UninstallIss);
            info.SetInstallLocation(null);
        }

        var location = info.GetInstallLocation();
        Console.WriteLine(location == null
            ? $"{info.ProductCode} ({info.Profile}) is uninstalled."
            : $"{info.ProductCode} ({info.Profile}) is still installed at {location}.");
        return location == null;
    }

    private static void RunSetup(string setupExe, string iss)
    {
        var process = FluentProcess.Create()
            .WithWorkingDirectory(Environment.CurrentDirectory)
            .WithFileName(Path.Combine(Environment.CurrentDirectory, setupExe))
            .WithArgument("/s");
        if (!string.IsNullOrWhiteSpace(iss))
            process.WithArgument($"/f1\"{Path.Combine(Environment.CurrentDirectory, iss)}\"");
        using (process)
            process.HideConsole().Start();
    }

    /// <summary>Runs a registry UninstallString: a program, quoted where it holds spaces, then its arguments.</summary>
    private static void RunCommandLine(string commandLine)
    {
        if (string.IsNullOrWhiteSpace(commandLine))
            return;
        commandLine = commandLine.Trim();
        var end = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) : commandLine.IndexOf(' ');
        if (end < 0)
            end = commandLine.Length;
        using var process = FluentProcess.Create()
            .WithFileName(commandLine.Substring(0, end).Trim('"'))
            .WithArgument(commandLine.Substring(Math.Min(end + 1, commandLine.Length)).Trim());
        process.HideConsole().Start();
    }

    private static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
    {
        var assemblyName = args.LoadedAssembly.GetName();
        if (assemblyName.Name != "Utilities" || assemblyName.Version >= Version.Parse("3.1.8.0"))
            return;

        var exists = args.LoadedAssembly.GetType("_3S.ElreVia.Utilities.LongPathDirectory")
            ?.GetMethod("Exists", BindingFlags.Static | BindingFlags.Public);
        if (exists != null)
            new Harmony(typeof(Program).FullName).Patch(exists,
                new HarmonyMethod(typeof(LongPathDirectoryPatch).GetMethod(nameof(LongPathDirectoryPatch.Exists),
                    BindingFlags.Static | BindingFlags.NonPublic)));
    }
}
