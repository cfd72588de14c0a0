/*
 * Wraps a ZipArchive so that a created archive can be signed and written out encrypted, and a read
 * archive can be decrypted and its signature checked before its entries are handed out. In Create
 * mode, entries are written into an in-memory stream. Dispose then either signs that zip through
 * SignatureBlock and writes the magic bytes, key fields and ciphertext to the target stream, or
 * copies the zip unchanged when no Certificate is set. In Read mode, the constructor checks the
 * leading magic bytes: unmarked input is read as a plain zip, while marked input is decrypted into
 * memory, its central directory is located, and its signature block is verified.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Tsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace _3S.ElreVia.Utilities
{
	public class AuthZipArchive : IDisposable
	{
		/// <summary>
		/// In Create mode this is the in-memory zip being built; in Read mode it is either the
		/// decrypted payload or, for unmarked input, the input stream itself.
		/// </summary>
		public Stream DecryptedStream
		{
			get;
			private set;
		}

		public bool IsVerified
		{
			get;
			private set;
		}

		public bool SupportsVerification
		{
			get;
			private set;
		}

		/// <summary>
		/// Gates GetEntry and Entries. It is true for created archives, unmarked archives, verified
		/// archives, and marked archives whose signature block version is unsupported.
		/// </summary>
		private bool EntriesAreSafeToUse
		{
			get;
			set;
		}

		public EAuthZipArchiveVerificationState VerificationState
		{
			get;
			private set;
		}

		public DateTime Timestamp
		{
			get;
			private set;
		}

		public AuthZipArchive(Stream stream, ZipArchiveMode mode, bool leaveOpen, string stTsaTimestampServiceUrl)
		{
			if (mode == ZipArchiveMode.Update)
				throw new ArgumentException("Updating of signed zip archives is not supported");

			_mode = mode;
			_stream = stream;
			_leaveOpen = leaveOpen;
			_stTsaTimestampServiceUrl = stTsaTimestampServiceUrl;

			if (mode == ZipArchiveMode.Create)
			{
				DecryptedStream = new ChunkedMemoryStream();
				EntriesAreSafeToUse = true;
				// ZipArchive leaves the memory stream open, so Dispose can still rewind and read
				// it after _zip is disposed; the caller's choice stays in _leaveOpen.
				leaveOpen = true;
			}
			else if (mode == ZipArchiveMode.Read)
			{
				// Sets DecryptedStream before the ZipArchive below is built on it. A failed
				// verification throws out of the constructor.
				TryToVerify();
			}
			_zip = new ZipArchive(DecryptedStream, mode, leaveOpen);
		}

		public AuthZipArchive(Stream stream, ZipArchiveMode mode, bool leaveOpen)
			: this(stream, mode, leaveOpen, null)
		{ }

		public AuthZipArchive(Stream stream, ZipArchiveMode mode)
			: this(stream, mode, true, null)
		{ }

		public AuthZipArchive(Stream stream)
			: this(stream, ZipArchiveMode.Read, true)
		{ }

		public X509Certificate2 Certificate
		{
			get;
			set;
		}

		public X509Certificate2 TSACertificate
		{
			get
			{
				// Each call builds a new X509Certificate2 from the DER encoding of the stored
				// certificate, or returns null when none was captured.
				X509Certificate2 timestampCertificate = null;
				if (_tsaTSACertificate != null)
				{
					timestampCertificate = new X509Certificate2();
					timestampCertificate.Import(_tsaTSACertificate.GetEncoded());
				}
				return timestampCertificate;
			}
		}

		public ZipArchiveEntry CreateEntry(string entryName)
		{
			return _zip.CreateEntry(entryName);
		}

		public ZipArchiveEntry GetEntry(string entryName)
		{
			if (EntriesAreSafeToUse)
				return _zip.GetEntry(entryName);

			throw new ArchiveSignatureVerificationException();
		}

		public IEnumerable<ZipArchiveEntry> Entries
		{
			get
			{
				if (EntriesAreSafeToUse)
					return _zip.Entries;

				throw new ArchiveSignatureVerificationException();
			}
		}

		#region Verification

		private void TryToVerify()
		{
			byte[] buf = new byte[ARCHIVE_EMBEDDED_SIGNATURE_MAGIC.Length];

			// Consumes the first 16 bytes of the input; the rest is treated as the encrypted
			// layout only when they match the magic.
			_stream.Read(buf, 0, buf.Length);

			SupportsVerification = buf.SequenceEqual(ARCHIVE_EMBEDDED_SIGNATURE_MAGIC);
			if (SupportsVerification)
			{
				// The length is passed to ChunkedMemoryStream only if it fits in an int; larger
				// inputs pass 0.
				int resultLenth = _stream.Length <= int.MaxValue ? (int)_stream.Length : 0;
				DecryptedStream = new ChunkedMemoryStream(resultLenth);
				try
				{
					LoadChecksumStream(ARCHIVE_EMBEDDED_SIGNATURE_MAGIC, _stream, DecryptedStream);
					SignatureBlock signingBlock = ReadFromArchive();
					if (signingBlock.IsVersionSupported)
					{
						IsVerified = Verify(signingBlock);

						if (!IsVerified)
							throw new ArchiveSignatureVerificationException();
					}
					else
					{
						// A marked archive with an unsupported signature block version is still
						// decrypted and opened, with IsVerified false.
						SupportsVerification = false;
					}

					_tsaTSACertificate = signingBlock.TSACertificate;
				}
				catch
				{
					// Before the exception propagates, the decrypted data is swapped for an empty
					// stream.
					DecryptedStream = new ChunkedMemoryStream();
					IsVerified = false;
					throw;
				}
				finally
				{
					// After a failed verification, IsVerified is false and SupportsVerification
					// true, which leaves entries blocked.
					EntriesAreSafeToUse = IsVerified || !SupportsVerification;
				}
			}
			else
			{
				DecryptedStream = _stream;
				EntriesAreSafeToUse = true;
			}
		}

		private SignatureBlock ReadFromArchive()
		{
			if (_mode != ZipArchiveMode.Read)
				throw new ArgumentException("Verification is only supported when reading archives");

			long centralDirectoryPos, posOfCentralDirInEndOfCentralDirRecord;
			if (!FindCentralDirectory(DecryptedStream, out centralDirectoryPos, out posOfCentralDirInEndOfCentralDirRecord))
				throw new ArgumentException("Invalid zip archive");

			SignatureBlock signatureBlock = new SignatureBlock(DecryptedStream, centralDirectoryPos, posOfCentralDirInEndOfCentralDirRecord);
			signatureBlock.ReadFromArchive();
			return signatureBlock;
		}

		private bool Verify(SignatureBlock signingBlock)
		{
			if (_mode != ZipArchiveMode.Read)
				throw new ArgumentException("Verification is only supported when reading archives");

			EAuthZipArchiveVerificationState verificationState;
			DateTime timestamp = DateTime.MinValue;
			// VerificationState and Timestamp are recorded whether or not verification succeeds;
			// Certificate is set only on success.
			var isVerified = signingBlock.Verify(out verificationState, out timestamp);
			VerificationState = verificationState;
			Timestamp = timestamp;
			// Leaves the decrypted data at its start for the ZipArchive the constructor creates
			// next.
			DecryptedStream.Seek(0, SeekOrigin.Begin);
			if (isVerified)
				Certificate = signingBlock.Certificate;
			return isVerified;
		}

		#endregion

		#region Signing

		public void Dispose()
		{
			// Disposing the zip first completes the in-memory archive, including its central
			// directory, which the signing and copying below read.
			_zip.Dispose();
			if (_mode == ZipArchiveMode.Create)
			{
				if (Certificate != null)
				{
					SignArchive();
					// The signature block is written into the in-memory zip before that content is
					// hashed and encrypted to the target stream.
					SaveChecksumStream(ARCHIVE_EMBEDDED_SIGNATURE_MAGIC, DecryptedStream, _stream);
				}
				else
				{
					DecryptedStream.Position = 0;
					DecryptedStream.CopyTo(_stream);
				}
			}
			if (!_leaveOpen && DecryptedStream != _stream)
				_stream.Dispose();
		}

		private void SignArchive()
		{
			long centralDirectoryPos, posOfCentralDirInEndOfCentralDirRecord;
			if (!FindCentralDirectory(DecryptedStream, out centralDirectoryPos, out posOfCentralDirInEndOfCentralDirRecord))
				throw new ApplicationException("Invalid zip archive");

			SignatureBlock signatureBlock = new SignatureBlock(DecryptedStream, centralDirectoryPos, posOfCentralDirInEndOfCentralDirRecord, _stTsaTimestampServiceUrl);
			signatureBlock.Certificate = Certificate;
			signatureBlock.CreateForArchive();
			signatureBlock.WriteToArchive();
			_tsaTSACertificate = signatureBlock.TSACertificate;
		}

		#endregion

		internal const int BUFFER_SIZE = 1048576; // 1 MB
		/// <summary>
		/// Distance from the end of the 4-byte end-record signature to the field holding the
		/// central directory's start offset, 16 bytes into the record.
		/// </summary>
		internal const int OffsetCentralDirectoryPositionInEndOfCentralDirectory = 12;

		private static bool FindCentralDirectory(Stream stream, out long offsetOfRecord, out long posOfCentralDirOffsetInEndOfCentralDirFromEnd)
		{
			// Search window: a 22-byte end record plus up to 65536 bytes of trailing comment,
			// capped by the stream length.
			long num = 22 + Convert.ToInt32(Math.Pow(2, 16));
			num = Math.Min(num, stream.Length);
			// Counts bytes back from the end, starting at 4. Example: in a 100-byte zip with no
			// comment, the record at 78 is found when numChecked is 22, and the offset field is
			// read at 78 + 4 + 12 = 94.
			int numChecked = 4;
			byte[] buf = new byte[c_EndOfCentralDirMagic.Length];
			do
			{
				stream.Seek(-numChecked, SeekOrigin.End);
				if (stream.Read(buf, 0, buf.Length) != 4) // buf.Length == c_EndOfCentralDirMagic.Length
					break;

				if (buf.SequenceEqual(c_EndOfCentralDirMagic))
				{
					try
					{
						// Receives the absolute position just past the matched signature.
						posOfCentralDirOffsetInEndOfCentralDirFromEnd = stream.Position;
						stream.Seek(OffsetCentralDirectoryPositionInEndOfCentralDirectory, SeekOrigin.Current);
						stream.Read(buf, 0, 4);
						uint posCentralFromStart = BitConverter.ToUInt32(buf, 0);
						stream.Seek(posCentralFromStart, SeekOrigin.Begin);
						stream.Read(buf, 0, 4);
						// A candidate counts only if its offset leads to the central directory
						// signature. Otherwise, or if any seek or read throws, the backward scan
						// continues.
						if (buf.SequenceEqual(c_CentralDirMagic))
						{
							offsetOfRecord = posCentralFromStart;
							return true;
						}
					}
					catch { }
				}
				numChecked++;
			}
			while (numChecked <= num);
			offsetOfRecord = -1;
			posOfCentralDirOffsetInEndOfCentralDirFromEnd = -1;
			return false;
		}

		private static readonly byte[] c_CentralDirMagic = new byte[] { 0x50, 0x4B, 0x01, 0x02 };
		private static readonly byte[] c_EndOfCentralDirMagic = new byte[] { 0x50, 0x4B, 0x05, 0x06 };

		/// <summary>
		/// 16 bytes from a fixed GUID; they prefix every encrypted archive written by Dispose.
		/// </summary>
		private static readonly byte[] ARCHIVE_EMBEDDED_SIGNATURE_MAGIC = new Guid("{A7D5A610-EF6B-4DA0-B4DE-2C309FBC0BC5}").ToByteArray();

		private static readonly RandomNumberGenerator RNG = new RNGCryptoServiceProvider();
		private const int SALT_IV_SIZES = 16;
		private const int KEY_SIZE_BYTES = 32;
		private const int KEY_SIZE_BITS = 256;
		private const int CHECKSUM_SIZE_ENCRYPTION = KEY_SIZE_BYTES;

		private static void SaveChecksumStream(byte[] byHeaderInformation, Stream inputStream, Stream outputStream)
		{
			using (var sha256 = new SHA256Managed())
			{
				inputStream.Position = 0;

				// The SHA-256 of the whole plaintext zip is stored in the header and also serves
				// as the secret for key derivation.
				byte[] pwd = sha256.ComputeHash(inputStream);

				inputStream.Position = 0;

				byte[] saltBytes = GenerateRandomBytes(SALT_IV_SIZES);

				byte[] ivBytes = GenerateRandomBytes(SALT_IV_SIZES);

				// Layout: magic, a 16-byte IV, a 16-byte derivation salt, the 32-byte hash, then
				// ciphertext. LoadChecksumStream reads the fields in this order.
				outputStream.Write(byHeaderInformation, 0, byHeaderInformation.Length);

				outputStream.Write(saltBytes, 0, SALT_IV_SIZES);

				outputStream.Write(ivBytes, 0, SALT_IV_SIZES);

				outputStream.Write(pwd, 0, pwd.Length);

				using (SymmetricAlgorithm algorithm = CreateRijndaelAlgorithm(pwd, ivBytes))
				{
					algorithm.IV = saltBytes;

					// The final PKCS7 block is written when this CryptoStream is disposed, not by
					// Flush; leaveOpen keeps the target stream usable.
					using (var cryptoStream = new CryptoStream(outputStream, algorithm.CreateEncryptor(), CryptoStreamMode.Write, true))
					{
						int read = 0;
						byte[] buf = new byte[BUFFER_SIZE];
						while ((read = inputStream.Read(buf, 0, BUFFER_SIZE)) != 0)
						{
							cryptoStream.Write(buf, 0, read);
						}
						cryptoStream.Flush();
					}
				}
			}
		}

		private static byte[] LoadChecksumStream(byte[] byHeaderInformation, Stream inputStream, Stream outputStream)
		{
			byte[] byStreamHeader = new byte[SALT_IV_SIZES];

			byte[] byKeyCSBytes = new byte[SALT_IV_SIZES];

			byte[] byKeyBytes = new byte[CHECKSUM_SIZE_ENCRYPTION];

			// Skips the magic bytes without comparing them again.
			inputStream.Position = byHeaderInformation.Length;

			inputStream.Read(byStreamHeader, 0, SALT_IV_SIZES);

			inputStream.Read(byKeyCSBytes, 0, SALT_IV_SIZES);

			inputStream.Read(byKeyBytes, 0, CHECKSUM_SIZE_ENCRYPTION);

			// The second 16-byte block is the derivation salt and the first is the IV, mirroring
			// SaveChecksumStream.
			using (SymmetricAlgorithm symmetricAlgorithm = CreateRijndaelAlgorithm(byKeyBytes, byKeyCSBytes))
			{
			symmetricAlgorithm.IV = byStreamHeader;

			using (var cryptoStream = new CryptoStream(inputStream, symmetricAlgorithm.CreateDecryptor(), CryptoStreamMode.Read, true))
			{
				int read = 0;
				byte[] buf = new byte[BUFFER_SIZE];
				while ((read = cryptoStream.Read(buf, 0, BUFFER_SIZE)) != 0)
				{
					outputStream.Write(buf, 0, read);
				}

				// Rewound so the decrypted zip can be searched and parsed from its start.
				outputStream.Position = 0;
			}
			}

			return byKeyBytes;
		}

		private static byte[] GenerateRandomBytes(int nCount)
		{
			byte[] buf = new byte[nCount];
			RNG.GetBytes(buf);
			return buf;
		}

		private static SymmetricAlgorithm CreateRijndaelAlgorithm(byte[] secretData, byte[] salt)
		{
			var hashAlgorithm = "SHA256";
			var iterations = 1000;

			// The 32-byte key comes from PasswordDeriveBytes with SHA-256 and 1000 iterations;
			// callers set the IV.
			PasswordDeriveBytes passwordBytes = new PasswordDeriveBytes(secretData, salt, hashAlgorithm, iterations);

			Rijndael rijndael = Rijndael.Create();
			rijndael.KeySize = KEY_SIZE_BITS;
			rijndael.Key = passwordBytes.GetBytes(KEY_SIZE_BYTES);
			rijndael.Padding = PaddingMode.PKCS7;
			return rijndael;
		}

		private readonly ZipArchive _zip;
		private readonly ZipArchiveMode _mode;
		private readonly Stream _stream;
		private readonly bool _leaveOpen;
		private readonly string _stTsaTimestampServiceUrl;
		/// <summary>
		/// Set after reading a marked archive and after signing; TSACertificate converts it on
		/// demand.
		/// </summary>
		internal Org.BouncyCastle.X509.X509Certificate _tsaTSACertificate = null;
	}
}
