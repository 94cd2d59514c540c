/*
 * Implements RSA key storage and raw modular exponentiation over a BigNumber type, plus block
 * padding for encryption and for signatures. ImportParameters sets the shared state: the modulus,
 * the public exponent, the optional private values, and the block size in bytes taken from the
 * modulus length. PadForEncryption builds a 00 02 block with nonzero random filler and raises it
 * to the public exponent through EncryptPublic. RemoveEncryptionPadding reverses this through
 * DecryptPrivate and strips everything up to the first zero separator. SignHash and PadSignature
 * build a 00 01 block of 0xFF filler, a digest prefix and the hash, and apply the private exponent
 * through DecryptPrivate.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal partial class CipherEngine : RSA
        {
            /// <summary>
            /// With no key imported yet, the block size defaults to 128 bytes, which suits a
            /// 1024-bit modulus.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)] public CipherEngine()
            {
                keySizeBytes = 128;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CipherEngine(int keySize)
            {
                // The size is given in bits, so 2048 gives 256 bytes; any remainder below 8 bits
                // is dropped by integer division.
                keySizeBytes = keySize / 8;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override void ImportParameters(RSAParameters parameters)
            {
                modulus = new BigNumber(parameters.Modulus);
                // The block size comes from the modulus array's byte length and replaces any
                // constructor value, so a leading zero byte in that array would also be counted.
                keySizeBytes = parameters.Modulus.Length;
                publicExponent = new BigNumber(parameters.Exponent);
                // Private and CRT values are optional; a public-only import leaves them null, and
                // DecryptPrivate rejects that case through its privateExponent check.
                p = parameters.P != null ? new BigNumber(parameters.P) : null;
                q = parameters.Q != null ? new BigNumber(parameters.Q) : null;
                dp = parameters.DP != null ? new BigNumber(parameters.DP) : null;
                dq = parameters.DQ != null ? new BigNumber(parameters.DQ) : null;
                inverseQ = parameters.InverseQ != null ? new BigNumber(parameters.InverseQ) : null;
                privateExponent = parameters.D != null ? new BigNumber(parameters.D) : null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters parameters = new RSAParameters();
                parameters.Modulus = (byte[])GetBigNumberValue(modulus);
                parameters.Exponent = (byte[])GetBigNumberValue(publicExponent);
                if (includePrivateParameters)
                {
                    parameters.P = (byte[])GetBigNumberValue(p);
                    parameters.Q = (byte[])GetBigNumberValue(q);
                    parameters.DP = (byte[])GetBigNumberValue(dp);
                    parameters.DQ = (byte[])GetBigNumberValue(dq);
                    parameters.InverseQ = (byte[])GetBigNumberValue(inverseQ);
                    parameters.D = (byte[])GetBigNumberValue(privateExponent);
                }
                return parameters;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] EncryptPublic(byte[] data)
            {
                // Input must already be exactly one block long, for example 128 bytes for a
                // 1024-bit key.
                if (data.Length != keySizeBytes)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7178));
                }
                if (ReferenceEqual(modulus, null))
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7250));
                }
                BigNumber value = new BigNumber(data);
                // A value at or above the modulus cannot be recovered after reduction, so it is
                // rejected before exponentiation.
                if (IsGreaterOrEqual(value, modulus))
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7276));
                }
                value = (BigNumber)ModPowValue(value, publicExponent, modulus);
                byte[] result = (byte[])GetBigNumberValue(value);
                // GetBigNumberValue can return fewer bytes than the block when the top bytes are
                // zero, so the result goes through PadToLength with keySizeBytes before it is
                // returned.
                return PadToLength(result, keySizeBytes);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] DecryptPrivate(byte[] data)
            {
                if (data.Length != keySizeBytes)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7322));
                }
                // Only the plain private exponent is used here; the imported p, q, dp, dq and
                // inverseQ values play no part in this operation.
                if (ReferenceEqual(privateExponent, null))
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7394));
                }
                BigNumber value = new BigNumber(data);
                if (IsGreaterOrEqual(value, modulus))
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7436));
                }
                value = (BigNumber)ModPowValue(value, privateExponent, modulus);
                byte[] result = (byte[])GetBigNumberValue(value);
                return PadToLength(result, keySizeBytes);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool CheckKeyConsistency()
            {
                // p and q must both be set. The check requires n = p·q and gcd(e, (p−1)(q−1)) = 1.
                // For example, p=61 and q=53 give n=3233 and phi=3120: e=17 passes, while e=3
                // fails because gcd(3, 3120)=3.
                BigNumber product = (BigNumber)MultiplyValues(p, q);
                if (NotEqualValues(product, modulus))
                    return false;
                BigNumber pMinusOne = (BigNumber)SubtractValues(p, FromInt(1));
                BigNumber qMinusOne = (BigNumber)SubtractValues(q, FromInt(1));
                BigNumber phi = (BigNumber)MultiplyValues(pMinusOne, qMinusOne);
                BigNumber gcd = (BigNumber)GcdValue(publicExponent, phi);
                if (NotEqualsUInt(gcd, 1u))
                {
                    return false;
                }
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] PadForEncryption(byte[] data, bool useOaep)
            {
                byte[] block, padding;
                int dataLength, paddingLength;
                // Only the non-OAEP layout is supported, and the OAEP flag always throws.
                if (useOaep)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7482));
                }

                dataLength = data.Length;
                // Three bytes are reserved for the 00 and 02 header and the 00 separator, with at
                // least 8 filler bytes required, so a 128-byte block carries at most 117 data
                // bytes.
                paddingLength = keySizeBytes - 3 - dataLength;
                if (paddingLength < 8)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7552));
                }

                block = new byte[keySizeBytes];

                block[0] = 0;
                block[1] = 2;

                padding = new byte[paddingLength];
                RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
                FillRandomBytes(random, padding);
                random.Dispose();
                // After this loop every filler byte is nonzero. A zero becomes the low byte of its
                // index, and indexes whose low byte is zero (0, 256, …) are forced to 1. This
                // matters because the first zero after the header marks where the data starts.
                for (int i = 0; i < paddingLength; ++i)
                {
                    if (padding[i] == 0)
                    {
                        padding[i] = (byte)i;
                    }
                    if ((byte)i == 0)
                    {
                        padding[i] = 1;
                    }
                }
                CopyArray(padding, 0, block, 2, paddingLength);

                // With a 128-byte block and 20 data bytes, paddingLength is 105, the separator
                // sits at index 107, and the data fills indexes 108 to 127.
                block[paddingLength + 2] = 0;

                CopyArray(data, 0, block, paddingLength + 3, dataLength);

                return EncryptPublic(block);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] RemoveEncryptionPadding(byte[] data, bool useOaep)
            {
                int length;
                if (useOaep)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7584));
                }

                // The decrypted block has the full block length, so the header sits at indexes 0
                // and 1.
                byte[] decrypted = DecryptPrivate(data);

                if (decrypted[0] != 0)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7654));
                }

                if (decrypted[1] != 2)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7654));
                }

                length = decrypted.Length;

                // The scan starts after the header and stops at the first zero byte. If it reaches
                // the last byte without finding one, it throws, so a zero only in the final
                // position, which would mean empty data, is rejected.
                int index = 2;
                while (true)
                {
                    if (index >= length - 1)
                    {
                        throw new ArgumentException(StringTable.StringLookup.GetString(7704));
                    }
                    if (decrypted[index] == 0)
                        break;
                    index++;
                }
                index++;

                // For the 128-byte example above, the separator at 107 moves index to 108, which
                // leaves 20 result bytes.
                int resultLength = length - index;
                byte[] result = new byte[resultLength];
                CopyArray(decrypted, index, result, 0, resultLength);
                return result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public CryptoHelper.HashAlgorithmKind GetHashAlgorithmKind(string name)
            {
                // The incoming name is compared with MapNameToOid results for two table strings.
                // Only these two comparisons can succeed, so every other name throws.
                if (CompareStrings(name, MapNameToOid(StringTable.StringLookup.GetString(7738)), true) == 0)
                    return CryptoHelper.HashAlgorithmKind.Md5;
                if (CompareStrings(name, MapNameToOid(StringTable.StringLookup.GetString(7748)), true) == 0)
                    return CryptoHelper.HashAlgorithmKind.Sha1;
                throw new ArgumentException(StringTable.StringLookup.GetString(7760));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] SignHash(byte[] hash, string algorithm)
            {
                CryptoHelper.HashAlgorithmKind kind = GetHashAlgorithmKind(algorithm);
                // Signing applies the private exponent to a padded block, so SignHash needs a key
                // imported with its private exponent.
                return PadSignature(hash, kind);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public byte[] PadSignature(byte[] hash, CryptoHelper.HashAlgorithmKind kind)
            {
                byte[] block;
                int hashLength;
                int paddingLength;
                hashLength = hash.Length;

                switch (kind)
                {
                    case CryptoHelper.HashAlgorithmKind.Md2:
                    case CryptoHelper.HashAlgorithmKind.Md4:
                    case CryptoHelper.HashAlgorithmKind.Md5:
                        if (hashLength != 16)
                        {
                            throw new ArgumentException(StringTable.StringLookup.GetString(7816));
                        }
                        // The subtracted amount covers the digest prefix plus the hash: 18 + 16 =
                        // 34 for the MD kinds and 15 + 20 = 35 for Sha1, matching the copies
                        // below. A 128-byte block with Sha1 therefore gets 90 filler bytes.
                        paddingLength = keySizeBytes - 3 - 34;
                        break;
                    case CryptoHelper.HashAlgorithmKind.Sha1:
                        if (hashLength != 20)
                        {
                            throw new ArgumentException(StringTable.StringLookup.GetString(7884));
                        }
                        paddingLength = keySizeBytes - 3 - 35;
                        break;
                    case CryptoHelper.HashAlgorithmKind.None:
                        // With None the hash is copied as given, with no prefix, so its length
                        // alone sets the filler size.
                        paddingLength = keySizeBytes - 3 - hashLength;
                        break;
                    default:
                        throw new ArgumentException(StringTable.StringLookup.GetString(7954));
                }

                // Fewer than 8 filler bytes is rejected, for example None with a 128-byte block
                // and a hash longer than 117 bytes.
                if (paddingLength < 8)
                {
                    throw new ArgumentException(StringTable.StringLookup.GetString(7954));
                }

                block = new byte[keySizeBytes];

                block[0] = 0;
                block[1] = 1;

                // Unlike the encryption filler, this filler is fixed at 0xFF, so the same hash and
                // key always give the same block.
                for (int i = 0; i < paddingLength; i++)
                {
                    block[i + 2] = 255;
                }

                block[paddingLength + 2] = 0;

                switch (kind)
                {
                    case CryptoHelper.HashAlgorithmKind.Md2:
                    case CryptoHelper.HashAlgorithmKind.Md4:
                    case CryptoHelper.HashAlgorithmKind.Md5:
                        // One 18-byte template serves the MD kinds: after copying it, the byte at
                        // offset 13 is overwritten with the numeric value of kind.
                        CopyArray(Sha1DigestInfo, 0, block, paddingLength + 3, 18);
                        block[paddingLength + 3 + 13] = (byte)kind;
                        CopyArray(hash, 0, block, paddingLength + 3 + 18, hashLength);
                        break;
                    case CryptoHelper.HashAlgorithmKind.Sha1:
                        CopyArray(MdDigestInfo, 0, block, paddingLength + 3, 15);
                        CopyArray(hash, 0, block, paddingLength + 3 + 15, hashLength);
                        break;
                    case CryptoHelper.HashAlgorithmKind.None:
                        CopyArray(hash, 0, block, paddingLength + 3, hashLength);
                        break;
                }

                // The leading zero byte keeps the block below a modulus of the same length whose
                // top byte is nonzero, so the range check in DecryptPrivate passes.
                return DecryptPrivate(block);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool VerifySignatureHash(byte[] hash, string algorithm, byte[] signature)
            {
                // The name is mapped the same way as in SignHash, so an unrecognised algorithm
                // throws instead of returning false.
                CryptoHelper.HashAlgorithmKind kind = GetHashAlgorithmKind(algorithm);
                return VerifyPkcs1Signature(hash, signature, kind);
            }
        }
    }
}
