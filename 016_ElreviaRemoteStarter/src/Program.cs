/*
 * Picks a starter to run: it reads a target folder from an INI-style file in the current directory
 * and launches that folder's ElreviaStarter.exe elevated when its assembly version is newer than
 * this one. Otherwise, or after any exception, it runs the bundled ElreviaStarter.Program.Main
 * in-process.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using static System.Console;

namespace ElreviaRemoteStarter
{
    static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                var packagerPath = Path.Combine(Environment.CurrentDirectory, "Packager.txt");
                if (!File.Exists(packagerPath))
                    packagerPath = Path.Combine(Environment.CurrentDirectory, "Autorun.inf");

                var buffer = new StringBuilder(1024);
                ElreviaStarter.Program.GetPrivateProfileString("toolpackagerdata", "target", "", buffer,
                    (uint)buffer.Capacity, packagerPath);

                // An empty target leaves a relative path, so the lookup falls back to the current
                // directory.
                var elreviaStarterPath = Path.Combine(buffer.ToString(), "ELREVIA", "Install", "ElreviaStarter.exe");
                if (File.Exists(elreviaStarterPath)
                    && Assembly.GetExecutingAssembly().GetName().Version <
                    Assembly.ReflectionOnlyLoadFrom(elreviaStarterPath).GetName().Version)
                {
                    return Zallevia.Common.Commandline.FluentProcess.Create()
                        .WithWorkingDirectory(Environment.CurrentDirectory)
                        .WithFileName(elreviaStarterPath)
                        .WithArgument(string.Join(" ", Array.ConvertAll(args, arg => $"\"{arg}\"")))
                        .HideConsole()
                        .AsAdministrator()
                        .Start((Stream)null, true);
                }
            }
            catch (Exception ex)
            {
                // The exception is only printed, and control still reaches the in-process
                // fallback.
                WriteLine(ex);
            }

            return ElreviaStarter.Program.Main(args);
        }

    }
}
