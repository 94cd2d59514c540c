using System;
using System.Security.Cryptography;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        /// <summary>
        /// The MD values are the algorithm byte of the MD DigestInfo (PadSignature writes it at
        /// offset 13).
        /// </summary>
        internal enum HashAlgorithmKind
        {
            /// <summary>
            /// No DigestInfo is expected for None; the payload after the zero separator must be
            /// exactly the hash bytes.
            /// </summary>
            None = 0,
            /// <summary>
            /// Sha1 is never compared as an algorithm byte. It only enables the 35-byte branch of
            /// VerifyPkcs1Signature.
            /// </summary>
            Sha1 = 1,
            Md2 = 2,
            Md4 = 4,
            Md5 = 5
        }

        internal partial class CipherEngine : RSA
        {
            /// <summary>
            /// Key size in bytes.
            /// </summary>
            private int keySizeBytes;

            private BigNumber modulus;
            private BigNumber publicExponent;
            private BigNumber p;
            private BigNumber q;
            private BigNumber dp;
            private BigNumber dq;
            private BigNumber inverseQ;
            private BigNumber privateExponent;

            /// <summary>
            /// DigestInfo prefixes as PadSignature uses them: Sha1DigestInfo is the 18-byte MD
            /// prefix with its algorithm byte (offset 13) left 0, MdDigestInfo the 15-byte SHA-1
            /// prefix.
            /// </summary>
            private static readonly byte[] Sha1DigestInfo = { 0x30, 0x20, 0x30, 0x0C, 0x06, 0x08, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x02, 0x00, 0x05, 0x00, 0x04, 0x10 };

            private static readonly byte[] MdDigestInfo = { 0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2B, 0x0E, 0x03, 0x02, 0x1A, 0x05, 0x00, 0x04, 0x14 };

            /// <summary>
            /// Checks a PKCS #1 v1.5 signature block (type 1) over the hash.
            /// </summary>
            public bool VerifyPkcs1Signature(byte[] hash, byte[] signature, CryptoHelper.HashAlgorithmKind kind)
            {
                // A signature whose length differs from the key size is rejected before any
                // arithmetic, so leading zero bytes must not be stripped from it.
                if (signature.Length != keySizeBytes)
                {
                    return false;
                }
                // The expected layout is 00 01, then a run of FF bytes, then 00, then the payload.
                byte[] block = EncryptPublic(signature);
                if (block[0] != 0 || block[1] != 1)
                {
                    return false;
                }
                int index = 2;
                while (true)
                {
                    // The block is rejected if it runs out before the zero separator or if the
                    // separator is the last byte.
                    if (index >= block.Length - 1)
                    {
                        return false;
                    }
                    if (block[index] == 0)
                    {
                        break;
                    }
                    if (block[index] != 255)
                    {
                        return false;
                    }
                    index++;
                }
                index++;
                int remaining = block.Length - index;
                // 34 bytes is the 18-byte prefix plus a 16-byte hash. With a 128-byte key that
                // leaves 128 - 34 - 3 = 91 FF padding bytes.
                if (remaining == 34)
                {
                    if (block[index + 13] != (byte)kind)
                    {
                        return false;
                    }
                    // Zeroing the checked algorithm byte lets one prefix table serve every MD
                    // kind.
                    block[index + 13] = 0;
                    return SegmentsEqual(block, index, Sha1DigestInfo, 0, 18) && SegmentsEqual(block, index + 18, hash, 0, 16);
                }
                // 35 bytes is the 15-byte prefix plus a 20-byte hash, accepted only when kind is
                // Sha1.
                if (remaining == 35 && kind == CryptoHelper.HashAlgorithmKind.Sha1)
                {
                    return SegmentsEqual(block, index, MdDigestInfo, 0, 15) && SegmentsEqual(block, index + 15, hash, 0, 20);
                }
                if (remaining != hash.Length || kind != CryptoHelper.HashAlgorithmKind.None)
                {
                    return false;
                }
                // This is reached only with kind None and a payload exactly as long as the hash.
                return SegmentsEqual(block, index, hash, 0, remaining);
            }

            public byte[] SignData(byte[] data, HashAlgorithm hashAlgorithm)
            {
                // The kind is resolved before hashing, so an unsupported algorithm throws
                // ArgumentException without reading the data.
                CryptoHelper.HashAlgorithmKind kind = GetHashKind(hashAlgorithm);
                return PadSignature(hashAlgorithm.ComputeHash(data), kind);
            }

            public bool VerifyHash(byte[] data, HashAlgorithm hashAlgorithm, byte[] signature)
            {
                CryptoHelper.HashAlgorithmKind kind = GetHashKind(hashAlgorithm);
                return VerifyPkcs1Signature(hashAlgorithm.ComputeHash(data), signature, kind);
            }

            private CryptoHelper.HashAlgorithmKind GetHashKind(HashAlgorithm hashAlgorithm)
            {
                Type type = hashAlgorithm.GetType();
                // Types must match exactly, so any other MD5 or SHA-1 implementation is rejected,
                // including a derived class.
                if (type == typeof(MD5CryptoServiceProvider))
                {
                    return CryptoHelper.HashAlgorithmKind.Md5;
                }
                if (type == typeof(SHA1CryptoServiceProvider))
                {
                    return CryptoHelper.HashAlgorithmKind.Sha1;
                }
                // The same message GetHashAlgorithmKind gives for an unsupported algorithm.
                throw new ArgumentException(StringTable.StringLookup.GetString(7760));
            }

            private static bool SegmentsEqual(byte[] first, int firstOffset, byte[] second, int secondOffset, int count)
            {
                // Ranges are not checked up front; one that runs past either array throws
                // IndexOutOfRangeException.
                for (int i = 0; i < count; i++)
                {
                    if (first[i + firstOffset] != second[i + secondOffset])
                    {
                        return false;
                    }
                }
                return true;
            }

            private static byte[] PadToLength(byte[] data, int size)
            {
                // Input that is already at or above size is returned as the same array, neither
                // copied nor truncated.
                if (data.Length >= size)
                {
                    return data;
                }
                byte[] result = new byte[size];
                // Pads on the left with zeros: 3 bytes padded to 5 become 00 00 b0 b1 b2.
                Array.Copy(data, 0, result, size - data.Length, data.Length);
                return result;
            }

            /// <summary>
            /// These helpers take object and cast it; an argument of the wrong type throws
            /// InvalidCastException.
            /// </summary>
            internal static object GetBigNumberValue(object value)
            {
                return ((BigNumber)value).GetBytes();
            }

            internal static bool ReferenceEqual(object left, object right)
            {
                return ReferenceEquals(left, right);
            }

            internal static bool IsGreaterOrEqual(object left, object right)
            {
                // True when left equals right as well as when it is larger.
                return BigNumber.Compare((BigNumber)left, (BigNumber)right) != BigNumberSeed.Negative;
            }

            internal static object ModPowValue(object value, object exponent, object modulus)
            {
                return ((BigNumber)value).ModPow((BigNumber)exponent, (BigNumber)modulus);
            }

            internal static object MultiplyValues(object left, object right)
            {
                return (BigNumber)left * (BigNumber)right;
            }

            internal static bool NotEqualValues(object left, object right)
            {
                return BigNumber.Compare((BigNumber)left, (BigNumber)right) != BigNumberSeed.Zero;
            }

            internal static object SubtractValues(object left, object right)
            {
                return (BigNumber)left - (BigNumber)right;
            }

            internal static object FromInt(int value)
            {
                return (BigNumber)value;
            }

            /// <summary>
            /// The gcd; CheckKeyConsistency checks the exponent against (P-1)(Q-1) with it.
            /// </summary>
            internal static object GcdValue(object left, object right)
            {
                return ((BigNumber)left).Gcd((BigNumber)right);
            }

            internal static bool NotEqualsUInt(object left, uint right)
            {
                return (BigNumber)left != right;
            }

            internal static void FillRandomBytes(object generator, object buffer)
            {
                ((RandomNumberGenerator)generator).GetBytes((byte[])buffer);
            }

            internal static void CopyArray(object source, int sourceIndex, object target, int targetIndex, int length)
            {
                Array.Copy((Array)source, sourceIndex, (Array)target, targetIndex, length);
            }

            internal static int CompareStrings(object left, object right, bool ignoreCase)
            {
                // Compares using the current culture; null sorts before any string.
                return string.Compare((string)left, (string)right, ignoreCase);
            }

            internal static object MapNameToOid(object name)
            {
                // Gives null for a name the framework does not know.
                return CryptoConfig.MapNameToOID((string)name);
            }
        }
    }
}
