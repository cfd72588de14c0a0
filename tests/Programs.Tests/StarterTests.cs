using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

namespace Programs.Tests
{
    public class StarterTests
    {
        private const string ProductCode = "{3C1A0F6B-7E0D-4D1B-9B4E-2A6E4C8D9F10}";

        /// <summary>A medium: the starter's settings, the setup stand-in and its response files.</summary>
        private static string Medium(out string installDir)
        {
            var folder = ProgramRun.NewFolder();
            installDir = Path.Combine(folder, "ELREVIA");
            File.Copy(Path.Combine(ProgramRun.Bin, "setup.exe"), Path.Combine(folder, "setup.exe"));
            File.WriteAllText(Path.Combine(folder, "ElreviaStarter.ini"),
                $"[Product0]\nProductCode={ProductCode}\nProfile=ELREVIA V3.5 SP12\nSetupExe=setup.exe\n" +
                "SetupIss=setup.iss\nUninstallIss=uninstall.iss\nMaxInstallCount=1\nMaxUninstallCount=1\nIs64Bit=true\n");
            File.WriteAllText(Path.Combine(folder, "setup.iss"),
                $"[InstallShield Silent]\n[{ProductCode}-SdAskDestPath-0]\nszDir={installDir}\nResult=1\n");
            File.WriteAllText(Path.Combine(folder, "uninstall.iss"),
                $"[InstallShield Silent]\n[{ProductCode}-SdWelcomeMaint-0]\nResult=303\n");
            return folder;
        }

        [Fact]
        public void InstallsAProductThatIsNotInstalled()
        {
            var folder = Medium(out var installDir);
            var (exitCode, output) = ProgramRun.Run(folder, "ElreviaStarter.exe");
            Assert.Equal(0, exitCode);
            Assert.Contains($"{ProductCode} (ELREVIA V3.5 SP12) is installed at {installDir}.", output);
        }

        [Fact]
        public void RefusesToUninstallWhileAProcessRunsFromTheInstallFolder()
        {
            var folder = Medium(out var installDir);
            Assert.Equal(0, ProgramRun.Run(folder, "ElreviaStarter.exe").ExitCode);
            var program = Path.Combine(installDir, "sleep");
            File.Copy("/bin/sleep", program);
            using (var running = Process.Start(program, "30"))
            {
                var (exitCode, output) = ProgramRun.Run(folder, "ElreviaStarter.exe", "/uninstall");
                running.Kill();
                Assert.NotEqual(0, exitCode);
                Assert.Contains($"is not uninstalled, close these programs first: {program} ({running.Id})", output);
            }

            Assert.Equal(0, ProgramRun.Run(folder, "ElreviaStarter.exe", "/uninstall").ExitCode);
        }

        [Fact]
        public void RemoteStarterRunsItsOwnStarterWhenTheTargetHoldsNoNewerOne()
        {
            var folder = Medium(out var installDir);
            var target = ProgramRun.NewFolder();
            Directory.CreateDirectory(Path.Combine(target, "ELREVIA", "Install"));
            File.Copy(Path.Combine(ProgramRun.Bin, "ElreviaStarter.exe"), Path.Combine(target, "ELREVIA", "Install", "ElreviaStarter.exe"));
            File.WriteAllText(Path.Combine(folder, "Packager.txt"), $"[toolpackagerdata]\ntarget={target}\n");
            var (exitCode, output) = ProgramRun.Run(folder, "ElreviaRemoteStarter.exe");
            Assert.Equal(0, exitCode);
            Assert.Contains($"is installed at {installDir}.", output);
        }

        [Fact]
        public void RemoteStarterHandsItsArgumentsToANewerStarterInTheTarget()
        {
            var folder = ProgramRun.NewFolder();
            var install = Directory.CreateDirectory(Path.Combine(folder, "target", "ELREVIA", "Install")).FullName;
            // The newer starter: a higher assembly version, printing the arguments it gets.
            var newer = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(install, "ElreviaStarter.exe") },
                "[assembly: System.Reflection.AssemblyVersion(\"99.0.0.0\")] static class P { static void Main(string[] a) " +
                "{ System.Console.WriteLine(\"args=[\" + string.Join(\",\", a) + \"]\"); } }");
            Assert.Empty(newer.Errors);
            File.WriteAllText(Path.Combine(folder, "Packager.txt"), $"[toolpackagerdata]\ntarget={Path.Combine(folder, "target")}\n");
            Assert.Contains("args=[/uninstall]", ProgramRun.Run(folder, "ElreviaRemoteStarter.exe", "/uninstall").Output);
        }
    }
}
