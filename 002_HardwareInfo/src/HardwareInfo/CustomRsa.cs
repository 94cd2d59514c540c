/*
 * Implements RSA with PKCS#1 v1.5 block formatting on top of BigNumber arithmetic, as a subclass
 * of RSA. Keys enter through ImportParameters, which also sets keySizeBytes from the modulus
 * length; every later operation then works on blocks of exactly that many bytes. Encryption builds
 * a type 2 block and raises it to the public exponent. Decryption raises to the private exponent
 * and strips the type 2 block. Signing builds a type 1 block holding an optional DigestInfo prefix
 * plus the hash and raises it to the private exponent. Verification goes through
 * GetDigestAlgorithm to VerifyPkcs1Signature.
 */
using System;
using System.Security.Cryptography;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        internal partial class CustomRsa : RSA
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CustomRsa()
            {
                // With no size given, blocks are 128 bytes, which is a 1024-bit modulus.
                keySizeBytes = 128;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CustomRsa(int nKeySize)
            {
                // The size is given in bits and divided down to whole bytes, so 2048 gives 256; a
                // size that is not a multiple of 8 is truncated, so 1020 gives 127.
                keySizeBytes = nKeySize / 8;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override void ImportParameters(RSAParameters parameters)
            {
                modulus = new BigNumber(parameters.Modulus);
                // The block size follows the modulus byte length and overrides any size set in the
                // constructor, so a 256-byte modulus makes every later block 256 bytes.
                keySizeBytes = parameters.Modulus.Length;
                publicExponent = new BigNumber(parameters.Exponent);

                // Each private component is optional and stays null when absent, which leaves a
                // public-only key; ExponentiatePrivate checks privateExponent for this.
                primeP = parameters.P != null ? new BigNumber(parameters.P) : null;
                primeQ = parameters.Q != null ? new BigNumber(parameters.Q) : null;
                exponentDp = parameters.DP != null ? new BigNumber(parameters.DP) : null;
                exponentDq = parameters.DQ != null ? new BigNumber(parameters.DQ) : null;
                inverseQ = parameters.InverseQ != null ? new BigNumber(parameters.InverseQ) : null;
                privateExponent = parameters.D != null ? new BigNumber(parameters.D) : null;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override RSAParameters ExportParameters(bool includePrivateParameters)
            {
                RSAParameters tParam = new RSAParameters();

                tParam.Modulus = modulus.GetBytes();
                tParam.Exponent = publicExponent.GetBytes();

                // The private fields are read directly, so a private export needs a key imported
                // with all six private components.
                if (includePrivateParameters)
                {
                    tParam.P = primeP.GetBytes();
                    tParam.Q = primeQ.GetBytes();
                    tParam.DP = exponentDp.GetBytes();
                    tParam.DQ = exponentDq.GetBytes();
                    tParam.InverseQ = inverseQ.GetBytes();
                    tParam.D = privateExponent.GetBytes();
                }

                return tParam;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] ExponentiatePublic(byte[] nData)
            {
                BigNumber plainText;

                // Input must already be exactly one block long; callers such as PadEncryptionBlock
                // build a full keySizeBytes block before calling.
                if (nData.Length != keySizeBytes)
                    throw new ArgumentException("QHNHLNJfHTsOhCjsAHglwDcXfCKMaLXHSpbnbbVLnnkxEFAIBG");

                if ((object)modulus == null)
                    throw new ArgumentException("X0dibtve28hYFmJBmTxjtElIqmBdFFPXqVrAVHLHZrpgLaWOJ");

                plainText = new BigNumber(nData);

                // RSA works modulo n, so a block whose value is n or more could not be recovered
                // after exponentiation and is rejected.
                if (plainText >= modulus)
                    throw new ArgumentException(Strings.Lookup.Get(12062));

                plainText = plainText.ModPow(publicExponent, modulus);

                // The result may have fewer bytes than the modulus when it has leading zero bytes,
                // so it is widened back to a full block.
                return ZeroPadTo(plainText.GetBytes(), keySizeBytes);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] ExponentiatePrivate(byte[] nData)
            {
                BigNumber plainText;

                if (nData.Length != keySizeBytes)
                    throw new ArgumentException("QlHgknjaIdDQlHiNSyVktBlRtMiuwklXRnoqxwCKcXspsWXOLt");

                if ((object)privateExponent == null)
                    throw new ArgumentException("QHNHLNJfHTsOhCjsAHglwDcXfCKMaLXHSpbnbbVLnnkxEFAIBG");

                plainText = new BigNumber(nData);

                if (plainText >= modulus)
                    throw new ArgumentException(Strings.Lookup.Get(12222));

                // Uses the plain private exponent d with one ModPow over the full modulus; the CRT
                // components are imported but not used here.
                plainText = plainText.ModPow(privateExponent, modulus);

                return ZeroPadTo(plainText.GetBytes(), keySizeBytes);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool ValidateCrtParameters()
            {
                BigNumber modulusBi, p1, p2, p3, gcd;

                // The check passes only if p times q equals the stored modulus and e shares no
                // factor with (p-1)(q-1). For p=5, q=11, n=55 and e=3: (4*10)=40 and gcd(3,40)=1,
                // so true; with e=5, gcd is 5, so false. DP, DQ, InverseQ and D are not checked.
                modulusBi = primeP * primeQ;

                if (modulusBi != modulus)
                    return false;

                p1 = primeP - 1;
                p2 = primeQ - 1;
                p3 = p1 * p2;
                gcd = publicExponent.Gcd(p3);

                if (gcd != 1)
                    return false;

                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] PadEncryptionBlock(byte[] nData, bool blOAEP)
            {
                int nLenOfDataToEncrypt;
                int nPaddingLen;

                // Only PKCS#1 v1.5 is supported; asking for OAEP always throws.
                if (blOAEP == true)
                {
                    throw new System.ArgumentException("KBwqXQcITORBtbJtFbmyfKdBSrmnsDdgDvpJAupdGwkxCuFgzC");
                }
                else
                {
                    nLenOfDataToEncrypt = nData.Length;
                }
                byte[] bPadding;
                byte[] bRetArray;

                // A type 2 block needs 3 fixed bytes and at least 8 padding bytes, hence the limit
                // of keySizeBytes - 11. With 128-byte blocks and 100 bytes of data, the padding is
                // 128 - 3 - 100 = 25 bytes.
                if (nLenOfDataToEncrypt > (keySizeBytes - 11))
                {
                    throw new ArgumentException("aAthjFAHlvGGvUxbJoHALiMtSquWprWdYmEfDxnVJuPmFEjRIK");
                }
                else
                {
                    nPaddingLen = (keySizeBytes - 3 - nLenOfDataToEncrypt);
                }

                bRetArray = new byte[keySizeBytes];

                bRetArray[0] = (byte)0;
                bRetArray[1] = (byte)2;

                bPadding = new byte[nPaddingLen];

                RNGCryptoServiceProvider oRandomProvider = new RNGCryptoServiceProvider();
                oRandomProvider.GetBytes(bPadding);
                oRandomProvider.Dispose();

                // The padding must contain no zero byte, because UnpadEncryptionBlock finds the
                // end of the padding at the first zero. A zero random byte is replaced by its
                // index, and the byte at index 0, along with any index whose low byte is zero, is
                // then set to 1.
                for (int i = 0; i < nPaddingLen; i++)
                {
                    if (bPadding[i] == 0)
                        bPadding[i] = (byte)i;

                    if ((byte)i == 0)
                        bPadding[i] = 1;
                }

                Array.Copy(bPadding, 0, bRetArray, 2, nPaddingLen);

                // Block layout is 00 02, the padding, one 00 separator, then the data, which fills
                // exactly keySizeBytes bytes.
                bRetArray[nPaddingLen + 2] = (byte)0;
                Array.Copy(nData, 0, bRetArray, nPaddingLen + 3, nLenOfDataToEncrypt);

                // The padded block is encrypted here, so the method returns ciphertext, not just
                // the padded block.
                return ExponentiatePublic(bRetArray);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] UnpadEncryptionBlock(byte[] nData, bool blOAEP)
            {
                byte[] bDezRes;

                if (blOAEP == true)
                    throw new System.ArgumentException("lkTBAtFpmMmKRyiErSLyNtnrWRkHahBKGoSDqaxrBGHEfjNBfG");

                bDezRes = ExponentiatePrivate(nData);

                // A type 2 block must start with 00 02; anything else means a wrong key or damaged
                // data.
                if (!((bDezRes[0] == 0) && (bDezRes[1] == 2)))
                    throw new ArgumentException("MxxEXKuxkIMMXJfUfTbScKakhsjnMNFXKvmUaRnMlaOBELATSF");

                int nIndex;
                int nDataLen = bDezRes.Length;

                // The search starts after the two header bytes and stops at the first zero, which
                // is the separator.
                for (nIndex = 2; nIndex < nDataLen; nIndex++)
                    if (bDezRes[nIndex] == 0)
                        break;

                // If there is no separator, or it is the last byte, there is no data to return and
                // the block is rejected.
                if (nIndex >= (nDataLen - 1))
                    throw new ArgumentException("fNIIRvClDQTenHnUkrkXCfCvnyPOpragASwamXsHrtzArRJuYt");

                byte[] bDecryptedData;
                // Everything after the separator is the message. For a 128-byte block with the
                // separator at index 100, 128 - 101 = 27 bytes are returned.
                int nLenOfDecryptedData = (nDataLen - (nIndex + 1));
                bDecryptedData = new byte[nLenOfDecryptedData];

                for (int i = 0; i < nLenOfDecryptedData; i++)
                    bDecryptedData[i] = bDezRes[nIndex + 1 + i];

                return bDecryptedData;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DigestAlgorithm GetDigestAlgorithm(string strInput)
            {
                // Matches names without regard to case, not OID strings, and maps only "md5" and
                // "sha1"; every other input throws.
                if (strInput.ToLower().CompareTo("md5") == 0)
                    return DigestAlgorithm.Md5;
                else if (strInput.ToLower().CompareTo("sha1") == 0)
                    return DigestAlgorithm.Sha1;
                else
                    throw new ArgumentException("CytvJdKOwNMIhxDfngHgHRbDXZqdswgqXlfAvnGsWoSRMUoAxD");
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] CreateSignature(byte[] nData, string strOID)
            {
                DigestAlgorithm nHashAlgo = GetDigestAlgorithm(strOID);

                // Signs a precomputed hash. The data passed in must already be the digest, not the
                // message.
                return CreateSignatureBlock(nData, nHashAlgo);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public byte[] CreateSignatureBlock(byte[] nData, DigestAlgorithm nHashAlgo)
            {
                int nDataLen;
                int nPaddingLen = 0;
                byte[] bRetArray;
                int nIndex;

                nDataLen = nData.Length;

                // The fixed overhead is 3 bytes plus the DigestInfo: for SHA-1, a 15-byte prefix
                // plus a 20-byte hash makes 35; for the MD family, an 18-byte prefix plus a
                // 16-byte hash makes 34. With 128-byte blocks that leaves 90 or 91 padding bytes.
                // With None, the raw data is placed directly.
                switch (nHashAlgo)
                {
                    case DigestAlgorithm.None:
                        nPaddingLen = (keySizeBytes - 3 - nDataLen);
                        break;
                    case DigestAlgorithm.Sha1:
                        if (nDataLen != 20)
                            throw new System.ArgumentException("tvXLQffMJnOEYsNDvWYAOlgPgANkpdGGBHJMvGEXCeZZSBAJAF");

                        nPaddingLen = (keySizeBytes - 3 - 35);
                        break;
                    case DigestAlgorithm.Md2:
                    case DigestAlgorithm.Md4:
                    case DigestAlgorithm.Md5:
                        if (nDataLen != 16)
                            throw new System.ArgumentException("BYbMkhaVJdFWtkWsiwXjjNNQULkEebCJIiQJxsfdSPyGkjDWseeCKqJQqkCLeZZSBAJAFX");

                        nPaddingLen = (keySizeBytes - 3 - 34);
                        break;
                }

                // At least 8 bytes of padding are required. This also catches None data so long
                // that the padding length becomes negative.
                if (nPaddingLen < 8)
                    throw new ArgumentException("xCoyLjQrCfjgpxoAfCAkccoymEItcFMEBEIJJJzyFvvBWuzzuF");

                bRetArray = new byte[keySizeBytes];

                bRetArray[0] = 0;
                // A type 1 block is 00 01, the padding bytes all set to FF, a 00 separator, then
                // the payload, so its length is exactly keySizeBytes.
                bRetArray[1] = 1;

                for (nIndex = 2; nIndex < nPaddingLen + 2; nIndex++)
                {
                    bRetArray[nIndex] = 0xFF;
                }

                bRetArray[nPaddingLen + 2] = 0x00;

                switch (nHashAlgo)
                {
                    case DigestAlgorithm.None:
                        Array.Copy(nData, 0, bRetArray, nPaddingLen + 3, nDataLen);
                        break;

                    case DigestAlgorithm.Sha1:
                        Array.Copy(sha1Prefix, 0, bRetArray, nPaddingLen + 3, 15);
                        Array.Copy(nData, 0, bRetArray, nPaddingLen + 3 + 15, nDataLen);
                        break;

                    case DigestAlgorithm.Md2:
                    case DigestAlgorithm.Md4:
                    case DigestAlgorithm.Md5:
                        Array.Copy(mdPrefix, 0, bRetArray, nPaddingLen + 3, 18);
                        // One shared prefix serves all three MD algorithms. The byte at offset 13
                        // within it is overwritten with the enum's numeric value, so the Md2, Md4
                        // and Md5 values must equal the byte that tells these algorithms apart.
                        bRetArray[(nPaddingLen + 3) + 13] = (byte)nHashAlgo;
                        Array.Copy(nData, 0, bRetArray, nPaddingLen + 3 + 18, nDataLen);
                        break;
                }

                // Signing is raising the formatted block to the private exponent, so this needs an
                // imported private key.
                return ExponentiatePrivate(bRetArray);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public bool VerifySignature(byte[] nDataForSign, string strOID, byte[] nSignature)
            {
                // The same name lookup as signing is used, so only "md5" and "sha1" are accepted,
                // and the comparison is done by VerifyPkcs1Signature.
                DigestAlgorithm nHashAlgo = GetDigestAlgorithm(strOID);

                return VerifyPkcs1Signature(nDataForSign, nSignature, nHashAlgo);
            }
        }
    }
}
