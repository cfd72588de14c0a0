/*
 * Thrown by AuthZipArchive when a signed archive does not verify, and when its entries are asked
 * for after that.
 */
using System;

namespace _3S.ElreVia.Utilities
{
    public class ArchiveSignatureVerificationException : Exception
    {
        public ArchiveSignatureVerificationException()
            : base("The signature of the archive could not be verified.")
        {
        }
    }
}
