using System;
using System.Diagnostics;
using System.Linq;
using _3S.ElreVia.Utilities;
using Xunit;

namespace Utilities.Tests
{
    /// <summary>CommandLine parses the command line of its own process: the tests start this assembly as a program.</summary>
    public class CommandLineTests
    {
        /// <summary>The program: prints what CommandLine made of its command line.</summary>
        private static void Main()
        {
            var cl = new CommandLine();
            Console.Write(cl.HasError ? cl.Error : string.Join("|", cl.Switches) + ";"
                + string.Join("|", cl.Options.Select(o => o + "=" + cl.GetOptionValue(o))) + ";" + string.Join("|", cl.Subjects));
        }

        private static string Run(string arguments)
        {
            string exe = new Uri(typeof(CommandLineTests).Assembly.CodeBase).LocalPath; // not the shadow copy
            bool mono = Type.GetType("Mono.Runtime") != null;
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ParsesSwitchesOptionsAndSubjects()
        {
            Assert.Equal("v|force;level=3|name=x;file.txt|q", Run("-v --force /level=3 --name:x file.txt \\\"q\\\""));
        }

        [Fact]
        public void ReportsAnIllegalStart()
        {
            Assert.Equal("A parameter must not start with '?'.", Run("-v ?x"));
        }
    }
}
