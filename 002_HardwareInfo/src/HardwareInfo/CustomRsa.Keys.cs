using System;
using System.Security.Cryptography;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        /// <summary>
        /// Hash kinds of a PKCS #1 signature block. The MD values are the digest numbers that the
        /// MD DigestInfo prefix carries at its offset 13.
        /// </summary>
        internal enum DigestAlgorithm
        {
            /// <summary>
            /// None means the block carries the bare hash, with no DigestInfo prefix.
            /// </summary>
            None = 0,
            Sha1 = 1,
            Md2 = 2,
            Md4 = 4,
            Md5 = 5
        }

        internal partial class CustomRsa : RSA
        {
            /// <summary>
            /// The DER DigestInfo prefix of the MD family, with the digest number at offset 13 left
            /// zero.
            /// </summary>
            private static readonly byte[] mdPrefix = new byte[] { 0x30, 0x20, 0x30, 0x0C, 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x02, 0x00, 0x05, 0x00, 0x04, 0x10 };

            /// <summary>
            /// The DER DigestInfo prefix of SHA-1.
            /// </summary>
            private static readonly byte[] sha1Prefix = new byte[] { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 };

            /// <summary>
            /// Modulus length in bytes. Signatures must be exactly this long, and KeySize reports
            /// this value times 8.
            /// </summary>
            private int keySizeBytes;

            private BigNumber modulus;

            /// <summary>
            /// The public exponent.
            /// </summary>
            private BigNumber publicExponent;

            /// <summary>
            /// P.
            /// </summary>
            private BigNumber primeP;

            /// <summary>
            /// Q.
            /// </summary>
            private BigNumber primeQ;

            /// <summary>
            /// DP.
            /// </summary>
            private BigNumber exponentDp;

            /// <summary>
            /// DQ.
            /// </summary>
            private BigNumber exponentDq;

            private BigNumber inverseQ;

            private BigNumber privateExponent;

            /// <summary>
            /// SignHashedData passes the kind from GetHashKind, so from there only Md5 and Sha1
            /// reach this method.
            /// </summary>
            public byte[] CreatePkcs1Signature(byte[] hash, DigestAlgorithm algorithm)
            {
                return CreateSignatureBlock(hash, algorithm);
            }
        }
    }
}
