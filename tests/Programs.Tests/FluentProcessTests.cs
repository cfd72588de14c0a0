using System.Text;
using Xunit;
using Zallevia.Common.Commandline;

namespace Programs.Tests
{
    public class FluentProcessTests
    {
        [Fact]
        public void RunsAProcessWithItsOutputAndExitCode()
        {
            var output = new StringBuilder();
            using var process = FluentProcess.Create()
                .WithFileName("/bin/sh")
                .WithArgument("-c")
                .WithArgument("'read line; echo got $line; exit 3'")
                .HideConsole()
                .WithOutputHandler((_, e) => { if (e.Data != null) lock (output) output.Append(e.Data); });
            var exitCode = process.Start(new System.IO.MemoryStream(Encoding.ASCII.GetBytes("input\n")));
            Assert.Equal(3, exitCode);
            lock (output) Assert.Equal("got input", output.ToString());
        }
    }
}
