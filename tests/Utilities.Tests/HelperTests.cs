using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using _3S.ElreVia.Utilities;
using ELREVIA.InstallerSupport;
using Xunit;

namespace Utilities.Tests
{
    public class HelperTests
    {
        [Fact]
        public void EscapeAndStringHelpers()
        {
            string escaped = EscapeHelper.Escape("a/b%", new[] { '/' });
            Assert.Equal("a%47 b%37 ", escaped);
            Assert.Equal("a/b%", EscapeHelper.Unescape(escaped));
            Assert.Equal("abc...", StringHelper.LimitString("abcdef", 3));
            Assert.Equal("ONLINE: Device.App", StringHelper.GetOnlineStateString(Guid.NewGuid(), "Device.App"));
            Assert.Equal("OFFLINE", StringHelper.GetOnlineStateString(Guid.Empty, "Device.App"));
        }

        [Fact]
        public void FrameworkAssembliesAreKnownByTheEmbeddedList()
        {
            Assert.True(NetFrameworkService.IsNetFrameworkAssembly(typeof(object).Assembly.GetName()));
            Assert.False(NetFrameworkService.IsNetFrameworkAssembly(typeof(LList<>).Assembly.GetName()));
        }

        [Fact]
        public void PacksFilesIntoAZip()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "1"), "one");
            File.WriteAllText(Path.Combine(dir, "2"), "two");
            string zipPath = Path.Combine(dir, "z.zip");
            AuthFile.PackIntoZip(zipPath, new[] { Path.Combine(dir, "1"), Path.Combine(dir, "2") }, new[] { "a/1.txt", "ü.txt" });
            using (var zip = ZipFile.OpenRead(zipPath))
            {
                Assert.Equal(new[] { "a/1.txt", "ü.txt" }, zip.Entries.Select(e => e.FullName));
                Assert.Equal("two", new StreamReader(zip.Entries[1].Open()).ReadToEnd());
            }
        }
    }
}
