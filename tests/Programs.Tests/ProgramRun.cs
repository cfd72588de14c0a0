using System;
using System.IO;
using System.Text;
using Zallevia.Common.Commandline;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Programs.Tests
{
    /// <summary>Runs one of the programs beside the tests in a working folder of its own, as its user would.</summary>
    internal static class ProgramRun
    {
        public static string Bin => AppDomain.CurrentDomain.BaseDirectory;

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ElreViaTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static (int ExitCode, string Output) Run(string folder, string exe, params string[] args)
        {
            var output = new StringBuilder();
            using var process = FluentProcess.Create()
                .WithFileName(Path.Combine(Bin, exe))
                .WithWorkingDirectory(folder)
                .HideConsole()
                .WithOutputHandler((_, e) => { lock (output) output.AppendLine(e.Data); });
            foreach (var arg in args)
                process.WithArgument(arg);
            // Mono keeps the registry in files: each test folder has a machine registry of its own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            var exitCode = process.Start();
            lock (output) return (exitCode, output.ToString());
        }
    }
}
