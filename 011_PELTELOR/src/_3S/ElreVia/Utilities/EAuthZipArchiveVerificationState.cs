/*
 * Verification outcomes for a zip archive; powers of two, so several can combine.
 */
using System;

namespace _3S.ElreVia.Utilities
{
    [Flags]
    public enum EAuthZipArchiveVerificationState
    {
        Undefined = 0,
        Corrupted = 1,
        Verified = 2,
        Expired = 4,
        SelfSigned = 8,
        Timestamped = 16,
        TSACertificateExpired = 32,
    }
}
