/*
 * The signature of an AuthZipArchive. It is a block in the zip between the last entry and the
 * central directory; the central directory offset in the end-of-central-directory record is moved
 * past it, so zip readers skip it:
 *   "AZSB" | version (int32) | length of the CMS data (int32) | CMS data | block length (int32) | "AZSB"
 * The CMS data is a detached CMS/PKCS#7 SignedData over the SHA-256 hash of the archive as it is
 * without the block, with the signer's certificate and, when a TSA URL is given, the RFC 3161
 * timestamp of the signature as unsigned attribute.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace _3S.ElreVia.Utilities
{
    internal class SignatureBlock
    {
        private const int VERSION = 1;
        private const int TRAILER_SIZE = 8;
        private static readonly byte[] MAGIC = { (byte)'A', (byte)'Z', (byte)'S', (byte)'B' };

        private readonly Stream _zip;
        private readonly long _centralDirPos;
        private readonly long _posOfCentralDirOffset;
        private readonly string _stTsaUrl;
        private long _blockPos;
        private int _version;
        private byte[] _cms;

        public SignatureBlock(Stream zip, long centralDirPos, long posOfCentralDirOffsetInEndOfCentralDir)
            : this(zip, centralDirPos, posOfCentralDirOffsetInEndOfCentralDir, null)
        {
        }

        /// <param name="posOfCentralDirOffsetInEndOfCentralDir">Position just after the signature of the end-of-central-directory record.</param>
        public SignatureBlock(Stream zip, long centralDirPos, long posOfCentralDirOffsetInEndOfCentralDir, string stTsaUrl)
        {
            _zip = zip;
            _centralDirPos = centralDirPos;
            _posOfCentralDirOffset = posOfCentralDirOffsetInEndOfCentralDir + AuthZipArchive.OffsetCentralDirectoryPositionInEndOfCentralDirectory;
            _stTsaUrl = stTsaUrl;
            _blockPos = centralDirPos;
        }

        public X509Certificate2 Certificate { get; set; }

        public X509Certificate TSACertificate { get; private set; }

        public bool IsVersionSupported
        {
            get { return _version == VERSION; }
        }

        public void ReadFromArchive()
        {
            BinaryReader reader = new BinaryReader(_zip);
            if (_centralDirPos < TRAILER_SIZE)
            {
                throw new ArchiveSignatureVerificationException();
            }
            _zip.Position = _centralDirPos - TRAILER_SIZE;
            int blockLength = reader.ReadInt32();
            if (!reader.ReadBytes(MAGIC.Length).SequenceEqual(MAGIC) || blockLength < 12 + TRAILER_SIZE || blockLength > _centralDirPos)
            {
                throw new ArchiveSignatureVerificationException();
            }
            _blockPos = _centralDirPos - blockLength;
            _zip.Position = _blockPos + MAGIC.Length;
            _version = reader.ReadInt32();
            if (IsVersionSupported)
            {
                _cms = reader.ReadBytes(reader.ReadInt32());
            }
        }

        public void CreateForArchive()
        {
            X509Certificate cert = DotNetUtilities.FromX509Certificate(Certificate);
            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            generator.AddSigner(DotNetUtilities.GetKeyPair(Certificate.PrivateKey).Private, cert, CmsSignedGenerator.DigestSha256);
            generator.AddCertificates(CollectionUtilities.CreateStore(new[] { cert }));
            CmsSignedData signedData = generator.Generate(new CmsProcessableByteArray(HashWithoutBlock()), false);
            if (!string.IsNullOrEmpty(_stTsaUrl))
            {
                signedData = AddTimestamp(signedData);
            }
            _cms = signedData.GetEncoded();
            _version = VERSION;
        }

        public void WriteToArchive()
        {
            byte[] tail = new byte[_zip.Length - _centralDirPos];
            _zip.Position = _centralDirPos;
            for (int n = 0; n < tail.Length;)
            {
                n += _zip.Read(tail, n, tail.Length - n);
            }
            int blockLength = MAGIC.Length + 8 + _cms.Length + TRAILER_SIZE;
            BitConverter.GetBytes((uint)(_centralDirPos + blockLength)).CopyTo(tail, (int)(_posOfCentralDirOffset - _centralDirPos));

            BinaryWriter writer = new BinaryWriter(_zip);
            _zip.Position = _centralDirPos;
            writer.Write(MAGIC);
            writer.Write(VERSION);
            writer.Write(_cms.Length);
            writer.Write(_cms);
            writer.Write(blockLength);
            writer.Write(MAGIC);
            writer.Write(tail);
            writer.Flush();
        }

        /// <summary>
        /// True if the signature matches the archive and the certificate it carries; state then also
        /// tells whether that certificate is self-signed or expired and whether the signature has a
        /// timestamp (its time in timestamp).
        /// </summary>
        public bool Verify(out EAuthZipArchiveVerificationState state, out DateTime timestamp)
        {
            state = EAuthZipArchiveVerificationState.Corrupted;
            timestamp = DateTime.MinValue;
            try
            {
                CmsSignedData signedData = new CmsSignedData(new CmsProcessableByteArray(HashWithoutBlock()), _cms);
                SignerInformation signer = signedData.GetSignerInfos().GetSigners().FirstOrDefault();
                X509Certificate cert = signer == null ? null : signedData.GetCertificates().EnumerateMatches(signer.SignerID).FirstOrDefault();
                if (cert == null || !signer.Verify(cert))
                {
                    return false;
                }

                DateTime checkTime = DateTime.UtcNow;
                Org.BouncyCastle.Asn1.Cms.Attribute timestampAttribute = signer.UnsignedAttributes == null ? null
                    : signer.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
                EAuthZipArchiveVerificationState flags = EAuthZipArchiveVerificationState.Verified;
                if (timestampAttribute != null)
                {
                    TimeStampToken token = new TimeStampToken(new CmsSignedData(timestampAttribute.AttrValues[0].GetEncoded()));
                    TSACertificate = token.GetCertificates().EnumerateMatches(token.SignerID).FirstOrDefault();
                    if (TSACertificate == null || !token.TimeStampInfo.GetMessageImprintDigest().SequenceEqual(DigestUtilities.CalculateDigest("SHA-256", signer.GetSignature())))
                    {
                        return false;
                    }
                    token.Validate(TSACertificate);
                    timestamp = checkTime = token.TimeStampInfo.GenTime;
                    flags |= EAuthZipArchiveVerificationState.Timestamped;
                    if (!TSACertificate.IsValid(DateTime.UtcNow))
                    {
                        flags |= EAuthZipArchiveVerificationState.TSACertificateExpired;
                    }
                }
                if (!cert.IsValid(checkTime))
                {
                    flags |= EAuthZipArchiveVerificationState.Expired;
                }
                if (cert.IssuerDN.Equivalent(cert.SubjectDN))
                {
                    flags |= EAuthZipArchiveVerificationState.SelfSigned;
                }
                Certificate = new X509Certificate2(cert.GetEncoded());
                state = flags;
                return true;
            }
            catch (CmsException)
            {
                return false;
            }
            catch (TspException)
            {
                return false;
            }
        }

        private CmsSignedData AddTimestamp(CmsSignedData signedData)
        {
            SignerInformation signer = signedData.GetSignerInfos().GetSigners().First();
            TimeStampRequestGenerator requestGenerator = new TimeStampRequestGenerator();
            requestGenerator.SetCertReq(true);
            TimeStampRequest request = requestGenerator.Generate(TspAlgorithms.Sha256,
                DigestUtilities.CalculateDigest("SHA-256", signer.GetSignature()), BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            TimeStampResponse response = new TimeStampResponse(PostToTsa(request.GetEncoded()));
            response.Validate(request);
            TimeStampToken token = response.TimeStampToken;
            if (token == null)
            {
                throw new TspException("The timestamp service refused the request: " + response.GetStatusString());
            }
            TSACertificate = token.GetCertificates().EnumerateMatches(token.SignerID).FirstOrDefault();

            Org.BouncyCastle.Asn1.Cms.Attribute attribute = new Org.BouncyCastle.Asn1.Cms.Attribute(
                PkcsObjectIdentifiers.IdAASignatureTimeStampToken, new DerSet(Asn1Object.FromByteArray(token.GetEncoded())));
            SignerInformation stamped = SignerInformation.ReplaceUnsignedAttributes(signer,
                new Org.BouncyCastle.Asn1.Cms.AttributeTable(new Asn1EncodableVector(attribute)));
            return CmsSignedData.ReplaceSigners(signedData, new SignerInformationStore(stamped));
        }

        private byte[] PostToTsa(byte[] request)
        {
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(_stTsaUrl);
            http.Method = "POST";
            http.ContentType = "application/timestamp-query";
            http.ContentLength = request.Length;
            using (Stream stream = http.GetRequestStream())
            {
                stream.Write(request, 0, request.Length);
            }
            using (WebResponse response = http.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream result = new MemoryStream())
            {
                stream.CopyTo(result);
                return result.ToArray();
            }
        }

        /// <summary>
        /// SHA-256 of the archive as it is without the block: the bytes before the block and from the
        /// central directory on, with the central directory offset read as the block's position.
        /// </summary>
        private byte[] HashWithoutBlock()
        {
            using (SHA256 sha = SHA256.Create())
            {
                _zip.Position = 0;
                HashBytes(sha, _blockPos);
                _zip.Position = _centralDirPos;
                HashBytes(sha, _posOfCentralDirOffset - _centralDirPos);
                byte[] offset = BitConverter.GetBytes((uint)_blockPos);
                sha.TransformBlock(offset, 0, offset.Length, null, 0);
                _zip.Position = _posOfCentralDirOffset + offset.Length;
                HashBytes(sha, _zip.Length - _zip.Position);
                sha.TransformFinalBlock(new byte[0], 0, 0);
                return sha.Hash;
            }
        }

        private void HashBytes(HashAlgorithm sha, long count)
        {
            byte[] buf = new byte[65536];
            while (count > 0)
            {
                int n = _zip.Read(buf, 0, (int)Math.Min(buf.Length, count));
                if (n == 0)
                {
                    throw new EndOfStreamException();
                }
                sha.TransformBlock(buf, 0, n, null, 0);
                count -= n;
            }
        }
    }
}
