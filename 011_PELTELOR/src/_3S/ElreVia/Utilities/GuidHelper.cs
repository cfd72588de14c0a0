/*
 * Builds name-based GUIDs in the manner of RFC 4122 versions 3 and 5: the namespace GUID in
 * network byte order and one or more name byte arrays are hashed together, and the hash is shaped
 * into a GUID. The extension overloads convert strings with UTF-8 and can add an object GUID as
 * ASCII text. All of them end in the params overload, which hashes, sets the version and variant
 * bits and reorders bytes for the Guid constructor. GetNetworkBytesFor and that final reordering
 * use the same four byte swaps.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace _3S.ElreVia.Utilities
{
	/// <summary>
	/// Provides some common GUID functions 
	/// </summary>
	public static class GuidHelper
	{

		/// <summary>
		/// predefined nameSpace for DNS based names following RFC 4122
		/// </summary>
		public static readonly Guid NameSpace_DNS = new Guid("6ba7b810-9dad-11d1-80b4-00c04fd430c8"); 
		/// <summary>
		/// predefined nameSpace for URLs based on RFC 4122
		/// </summary>
		public static readonly Guid NameSpace_URL = new Guid("6ba7b811-9dad-11d1-80b4-00c04fd430c8"); 
		/// <summary>
		/// predefined nameSpace for OIDs based on RFC 4122
		/// </summary>
		public static readonly Guid NameSpace_OID = new Guid("6ba7b812-9dad-11d1-80b4-00c04fd430c8"); 
		/// <summary>
		/// predefined nameSpace for X.500 names based on RFC 4122
		/// </summary>
		public static readonly Guid NameSpace_X500 = new Guid("6ba7b814-9dad-11d1-80b4-00c04fd430c8");

		/// <summary>
		/// based on RFC 4122 construct a name on a GUID. 
		/// </summary>
		/// <param name="nameSpace">A 16 byte nameSpace (one of the predefined GUIDs NameSpace_DNS, NameSpace_URL, NameSpace_OID or NameSpace_X500) can also be use</param>
		/// <param name="name">The name the new GUID should be based on. The name is tranlated into a byte array with Encoding.UTF8.</param>
		/// <param name="version">The type of hash to use for the construction of GUID. Enter here either UUIDVersion3 to use a MD5 hash or <see cref="UUIDVersion.UUIDVersion5" > UUIDVersion5</see> to use SHA-1.</param>
		/// <returns>new name based GUID</returns>
		public static Guid CreateNameBasedGuid(this Guid nameSpace, string name, UUIDVersion version = UUIDVersion.UUIDVersion5)
		{
			// An extension on Guid, so it can be called as
			// NameSpace_DNS.CreateNameBasedGuid("name"); equal inputs always give the same GUID.
			return CreateNameBasedGuid(nameSpace, Encoding.UTF8.GetBytes(name), version);
		}

		/// <summary>
		/// based on RFC 4122 construct a name on a GUID. 
		/// </summary>
		/// <param name="nameSpace">A 16 byte nameSpace (one of the predefined GUIDs NameSpace_DNS, NameSpace_URL, NameSpace_OID or NameSpace_X500) can also be use</param>
		/// <param name="name">The byte array the new GUID should be based on.</param>
		/// <param name="version">The type of hash to use for the construction of GUID. Enter here either UUIDVersion3 to use a MD5 hash or <see cref="UUIDVersion.UUIDVersion5" > UUIDVersion5</see> to use SHA-1.</param>
		/// <returns>new name based GUID</returns>
		public static Guid CreateNameBasedGuid(this Guid nameSpace, byte[] name, UUIDVersion version = UUIDVersion.UUIDVersion5)
		{
			// The namespace comes first in the hash input, and the order of the components changes
			// the hash.
			return (CreateNameBasedGuid(version, (new[] { nameSpace.GetNetworkBytesFor(), name })));
		}

		/// <summary>
		/// based on RFC 4122 construct a name on a GUID with an object specific GUID
		/// </summary>
		/// <param name="nameSpace">A 16 byte nameSpace (one of the predefined GUIDs NameSpace_DNS, NameSpace_URL, NameSpace_OID or NameSpace_X500) can also be use</param>
		/// <param name="objectGuid">GUID of the object, for which the new GUID should be constructed. It is convert it's string representation with Encoding.ASCII into a byte array.</param>
		/// <param name="name">The name the new GUID should be based on. The name is translated into a byte array with Encoding.UTF8.</param>
		/// <param name="version">The type of hash to use for the construction of GUID. Enter here either UUIDVersion3 to use a MD5 hash or <see cref="UUIDVersion.UUIDVersion5" > UUIDVersion5</see> to use SHA-1.</param>
		/// <returns>new name based GUID</returns>
		public static Guid CreateNameBasedGuid(this Guid nameSpace, Guid objectGuid, string name, UUIDVersion version = UUIDVersion.UUIDVersion5)
		{
			return (CreateNameBasedGuid(nameSpace, objectGuid, Encoding.UTF8.GetBytes(name), version));
		}

		/// <summary>
		/// based on RFC 4122 construct a name on a GUID with an object specific GUID
		/// </summary>
		/// <param name="nameSpace">A 16 byte nameSpace (one of the predefined GUIDs NameSpace_DNS, NameSpace_URL, NameSpace_OID or NameSpace_X500) can also be use</param>
		/// <param name="objectGuid">GUID of the object, for which the new GUID should be constructed. It is convert it's string representation with Encoding.ASCII into a byte array.</param>
		/// <param name="name">The byte array the new GUID should be based on.</param>
		/// <param name="version">The type of hash to use for the construction of GUID. Enter here either UUIDVersion3 to use a MD5 hash or <see cref="UUIDVersion.UUIDVersion5" > UUIDVersion5</see> to use SHA-1.</param>
		/// <returns>new name based GUID</returns>
		public static Guid CreateNameBasedGuid(this Guid nameSpace, Guid objectGuid, byte[] name, UUIDVersion version = UUIDVersion.UUIDVersion5)
		{
			// objectGuid.ToString() uses the default hyphenated lowercase format, so the object
			// GUID contributes 36 ASCII bytes placed between namespace and name.
			return (CreateNameBasedGuid(version, (new[] { nameSpace.GetNetworkBytesFor(), Encoding.ASCII.GetBytes(objectGuid.ToString()), name })));
		}

		/// <summary>
		/// based on RFC 4122 construct a name on a GUID with the abily to build a name upon multiple byte arrays
		/// </summary>
		/// <param name="version">The type of hash to use for the construction of GUID. Enter here either UUIDVersion3 to use a MD5 hash or <see cref="UUIDVersion.UUIDVersion5" > UUIDVersion5</see> to use SHA-1.</param>
		/// <param name="nameComponents">list of byte arrays to construct the hash from. The list must not contain empty items and the names must follow the network bytes convention</param>
		/// <returns>new name based GUID</returns>
		/// <exception cref="ArgumentException">If not at least two non-empty byte arrays are given the exception <see cref="ArgumentException"/> is thrown. It is also thrown if an invalid UUID version is given. </exception>
		public static Guid CreateNameBasedGuid(UUIDVersion version, params byte[][] nameComponents)
		{
			// Only null arrays are rejected; empty arrays pass and add nothing to the hash.
			if (nameComponents == null || nameComponents.Length < 2 || nameComponents.Any(c => c == null))
				throw new ArgumentException("Need at least 2 non-null byte arrays as parameters!", "components");

			HashAlgorithm hashAlgorithm;

			// The enum values equal the RFC version numbers and are later written into the GUID,
			// so a new member also needs its own hash algorithm here.
			switch (version)
			{
				case UUIDVersion.UUIDVersion3:
					hashAlgorithm = MD5.Create();
					break;

				case UUIDVersion.UUIDVersion5:
					hashAlgorithm = SHA1.Create();
					break;

				default:
					throw new ArgumentException("Unknown UUID version" + version, "version");
			}

			using (hashAlgorithm)
			{
				// Feeding all but the last array with TransformBlock and the last with
				// TransformFinalBlock hashes their concatenation, so the same bytes split
				// differently give the same GUID.
				for (int index = 0; index < nameComponents.Length - 1; index++)
					hashAlgorithm.TransformBlock(nameComponents[index], 0, nameComponents[index].Length, null, 0);

				hashAlgorithm.TransformFinalBlock(nameComponents[nameComponents.Length - 1], 0, nameComponents[nameComponents.Length - 1].Length);

				byte[] hash = hashAlgorithm.Hash;

				// MD5 yields exactly 16 bytes; SHA-1 yields 20, which are cut to the first 16.
				if (hash.Length > 16)
					Array.Resize(ref hash, 16);

				// The upper four bits of byte 6 become the version number, so for version 5 the
				// third group of the GUID string starts with 5.
				hash[6] = (byte)((hash[6] & 0x0F) | ((byte)version << 4));
				// The top two bits of byte 8 become binary 10, the RFC 4122 variant, so the fourth
				// group starts with 8, 9, a or b.
				hash[8] = (byte)((hash[8] & 0x3F) | 0x80);
				        
				// The hash is in network order, while Guid(byte[]) reads its first three fields
				// little-endian; reversing bytes 0 to 3, 4 to 5 and 6 to 7 makes the GUID string
				// show the hash bytes in their original order.
				SwapArrayBytes(hash, 0, 3);
				SwapArrayBytes(hash, 1, 2);
				SwapArrayBytes(hash, 4, 5);
				SwapArrayBytes(hash, 6, 7);

				return new Guid(hash);
			}
		}

		/// <summary>
		/// gets the network fromat for a guid
		/// </summary>
		/// <param name="guid">A guid encoded with <see cref="System.Guid.ToByteArray">.GetByteArray()</see> (using PC byte order)</param>
		/// <returns>A byte array with the guid according to the network convention</returns>
		public static byte[] GetNetworkBytesFor(this Guid guid)
		{
			// ToByteArray stores the first three fields little-endian; the swaps below turn them
			// into big-endian network order and leave bytes 8 to 15 as they are.
			byte[] bytes = guid.ToByteArray();

			SwapArrayBytes(bytes, 0, 3);
			SwapArrayBytes(bytes, 1, 2);
			SwapArrayBytes(bytes, 4, 5);
			SwapArrayBytes(bytes, 6, 7);

			return bytes;
		}

		private static void SwapArrayBytes(byte[] data, int i, int j)
		{
			// Every caller passes indices inside a 16-byte array; each swap is its own inverse, so
			// applying the same set twice restores the input.
			byte tmp = data[i];
			data[i] = data[j];
			data[j] = tmp;
		}

		/// <summary>
		/// determine the Version of the construction according to RFC 4122
		/// </summary>
		public enum UUIDVersion
		{
			/// <summary>
			/// Use SHA-1
			/// </summary>
			UUIDVersion5 = 5,
			/// <summary>
			/// Use md5
			/// </summary>
			UUIDVersion3 = 3,
		}
	}
}
