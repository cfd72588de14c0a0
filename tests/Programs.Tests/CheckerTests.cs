using System.IO;
using Xunit;

namespace Programs.Tests
{
    public class CheckerTests
    {
        private const string Library = "Zallevia.Common.Commandline.dll";

        /// <summary>Checks the target folder (the tests' own by default) against the requirements in ini.</summary>
        private static (int ExitCode, string[] Lines) Check(string ini, string folder = null, string target = null)
        {
            folder ??= ProgramRun.NewFolder();
            File.WriteAllText(Path.Combine(folder, "Checker.ini"), ini);
            var (exitCode, output) = ProgramRun.Run(folder, "Checker.exe", Path.Combine(target ?? ProgramRun.Bin, "Any.exe"), "en");
            return (exitCode, output.Split('\n'));
        }

        [Fact]
        public void AcceptsAVersionInRangeAndIgnoresAMissingOptionalAssembly()
        {
            var (exitCode, lines) = Check($"[Check0]\nPath={Library}\nMinVersion=1.0\nMaxVersion=2.0\n" +
                                          "[Check1]\nPath=Missing.dll\nIgnoreMissing=true\n");
            Assert.Equal(0, exitCode);
            Assert.Equal("Checker", lines[0].Trim());
            Assert.Equal("0", lines[1].Trim());
            Assert.Contains(lines, l => l.Contains("Version 1.0.0.0 of assembly") && l.Contains("accepted"));
            Assert.Contains(lines, l => l.StartsWith("Missing assembly file ignored at"));
        }

        [Fact]
        public void ReportsATooLowVersionAndAMissingAssembly()
        {
            var (exitCode, lines) = Check($"[Check0]\nPath={Library}\nMinVersion=1.5\n[Check1]\nPath=Missing.dll\n");
            Assert.NotEqual(0, exitCode);
            Assert.Equal("-1,-5,-1", lines[1].Trim());
            Assert.Contains(lines, l => l.Contains("is lower than 1.5.0.0"));
        }

        [Fact]
        public void RegistryValueBelowTheMinimumIsReported()
        {
            var (exitCode, lines) = Check("[Check0]\nRegistryPath=HKEY_LOCAL_MACHINE\\SOFTWARE\\Test\nKeyName=CurrentBuild\nMinWindowsVersion=17763\n");
            Assert.NotEqual(0, exitCode);
            Assert.Equal("-1,-30", lines[1].Trim());
            Assert.Contains(lines, l => l.Contains("does not comply") && l.Contains("'-1'"));
        }

        [Fact]
        public void PatchesAnAssemblyOutOfRange()
        {
            var folder = ProgramRun.NewFolder();
            var target = ProgramRun.NewFolder();
            File.Copy(Path.Combine(ProgramRun.Bin, Library), Path.Combine(target, "Old.dll"));
            File.WriteAllText(Path.Combine(folder, "New.dll"), "patched");
            var (exitCode, lines) = Check("[Check0]\nPath=Old.dll\nMaxVersion=0.9\nPatchFrom0=New.dll\nPatchTo0=Old.dll\n", folder, target);
            Assert.Equal(0, exitCode);
            Assert.Equal("0", lines[1].Trim());
            Assert.Contains(lines, l => l.StartsWith("Patched from"));
            Assert.Equal("patched", File.ReadAllText(Path.Combine(target, "Old.dll")));
        }
    }
}
