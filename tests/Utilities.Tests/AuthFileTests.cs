using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using _3S.ElreVia.Utilities;
using Xunit;

// The signing hooks of AuthFileStream are static: no test may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utilities.Tests
{
    /// <summary>Files signed with .p7s side files; the test plays the host that signs and verifies.</summary>
    public class AuthFileTests : IDisposable
    {
        public AuthFileTests()
        {
            AuthFileStream.FuncSignBytes = (file, bytes) => SHA256.Create().ComputeHash(bytes);
            AuthFileStream.ActionCreateSignatureFile = (file, bytes) => File.WriteAllBytes(file + ".p7s", AuthFileStream.FuncSignBytes(file, bytes));
            AuthFileStream.ActionVerifyBytes = (file, bytes, signature) =>
            {
                if (signature == null || !signature.SequenceEqual(SHA256.Create().ComputeHash(bytes)))
                {
                    throw new InvalidDataException(file);
                }
            };
        }

        public void Dispose()
        {
            AuthFileStream.FuncSignBytes = null;
            AuthFileStream.ActionCreateSignatureFile = null;
            AuthFileStream.ActionVerifyBytes = null;
        }

        [Fact]
        public void WrittenFilesAreSignedAndVerifiedWhenRead()
        {
            string path = Path.GetTempFileName();
            AuthFile.WriteAllText(path, "hello");
            Assert.True(File.Exists(path + ".p7s"));
            Assert.Equal("hello", AuthFile.ReadAllText(path));
            using (var stream = AuthFile.Create(path))
            {
                stream.Write(new byte[] { 104, 105 }, 0, 2);
            }
            using (var stream = AuthFile.OpenRead(path))
            {
                Assert.Equal(2, stream.Length);
            }
            File.AppendAllText(path, "?");
            Assert.Throws<InvalidDataException>(() => AuthFile.ReadAllText(path));
            Assert.Throws<InvalidDataException>(() => AuthFile.OpenRead(path));
        }

        [Fact]
        public void TruncatedSignedFileIsSignedAgain()
        {
            string path = Path.GetTempFileName();
            AuthFile.WriteAllText(path, "hello");
            using (var stream = new AuthFileStream(path, FileMode.Open))
            {
                stream.SetLength(2);
            }
            Assert.Equal("he", AuthFile.ReadAllText(path));
        }

        [Fact]
        public void AReplacedFileTakesTheSignatureOfItsReplacement()
        {
            string source = Path.GetTempFileName(), destination = Path.GetTempFileName();
            AuthFile.WriteAllText(destination, "old");
            AuthFile.WriteAllText(source, "new");

            AuthFile.Replace(source, destination, null);

            Assert.Equal("new", AuthFile.ReadAllText(destination));
        }

        [Fact]
        public void SharedWriteAccessToASignedFileIsRefused()
        {
            string path = Path.GetTempFileName();
            AuthFile.WriteAllBytes(path, new byte[] { 1 });
            Assert.Throws<InvalidOperationException>(() => AuthFile.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        }
    }
}
