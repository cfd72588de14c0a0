using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using _3S.ElreVia.Utilities;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Utilities.Tests
{
    public class CryptoTests
    {
        private static readonly AsymmetricCipherKeyPair Keys = NewKeys();

        private static AsymmetricCipherKeyPair NewKeys()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            return generator.GenerateKeyPair();
        }

        private static X509Certificate2 SelfSignedCertificate()
        {
            var generator = new X509V3CertificateGenerator();
            var name = new X509Name("CN=Test");
            generator.SetSerialNumber(BigInteger.One);
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddDays(1));
            generator.SetPublicKey(Keys.Public);
            var store = new Pkcs12StoreBuilder().Build();
            var cert = new X509CertificateEntry(generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", Keys.Private)));
            store.SetKeyEntry("test", new AsymmetricKeyEntry(Keys.Private), new[] { cert });
            var pfx = new MemoryStream();
            store.Save(pfx, "pw".ToCharArray(), new SecureRandom());
            return new X509Certificate2(pfx.ToArray(), "pw", X509KeyStorageFlags.Exportable);
        }

        private static byte[] SignedArchive(X509Certificate2 cert)
        {
            var output = new MemoryStream();
            using (var zip = new AuthZipArchive(output, ZipArchiveMode.Create) { Certificate = cert })
            using (var writer = new StreamWriter(zip.CreateEntry("a.txt").Open()))
            {
                writer.Write("content");
            }
            return output.ToArray();
        }

        [Fact]
        public void SignedArchiveRoundTrip()
        {
            X509Certificate2 cert = SelfSignedCertificate();
            using (var zip = new AuthZipArchive(new MemoryStream(SignedArchive(cert))))
            {
                Assert.True(zip.IsVerified);
                Assert.Equal(EAuthZipArchiveVerificationState.Verified | EAuthZipArchiveVerificationState.SelfSigned, zip.VerificationState);
                Assert.Equal(cert.Thumbprint, zip.Certificate.Thumbprint);
                Assert.Equal("content", new StreamReader(zip.GetEntry("a.txt").Open()).ReadToEnd());
            }
        }

        [Fact]
        public void SigningLeavesTheCallersStreamOpen()
        {
            var output = new MemoryStream();
            using (var zip = new AuthZipArchive(output, ZipArchiveMode.Create, true) { Certificate = SelfSignedCertificate() })
            {
                zip.CreateEntry("a.txt");
            }
            output.Position = 0;
            using (var zip = new AuthZipArchive(output, ZipArchiveMode.Read, true))
            {
                Assert.True(zip.IsVerified);
            }
            Assert.True(output.CanRead);
        }

        [Fact]
        public void TamperedArchiveIsRejected()
        {
            byte[] archive = SignedArchive(SelfSignedCertificate());
            archive[100] ^= 1;
            Assert.Throws<ArchiveSignatureVerificationException>(() => new AuthZipArchive(new MemoryStream(archive)));
        }

        [Fact]
        public void ReadsAnRsaPublicKeyFromPem()
        {
            var pem = new StringWriter();
            new PemWriter(pem).WriteObject(Keys.Public);
            var parameters = new CryptoHelperService().GetParamsForPublicKey(pem.ToString());
            Assert.Equal(((RsaKeyParameters)Keys.Public).Modulus.ToByteArrayUnsigned(), parameters.Modulus);
        }
    }
}
