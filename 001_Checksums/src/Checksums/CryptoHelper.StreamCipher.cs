/*
 * Runs Rijndael in CBC mode over in-memory data, pushing the whole input through a CryptoStream
 * into a MemoryStream and returning the collected bytes. Key and IV come from strings held on the
 * instance, turned into byte arrays one character per byte, or from a key the caller supplies. The
 * methods differ only in which key and IV they use and in direction, chosen by calling
 * CreateEncryptorTransform or CreateDecryptorTransform. Each method runs inside a catch-all, so a
 * bad key, a wrong-length IV or corrupt ciphertext gives a marker value instead of an exception: a
 * one-element byte array from the byte-returning methods, null from EncryptToStream.
 */
namespace Checksums
{
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;

    internal sealed partial class CryptoHelper
    {
        /// <summary>
        /// Decrypts with either the primary key and IV or, when useSecondaryKey is true, the
        /// secondary pair; the flag always switches key and IV together, never one without the
        /// other.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] CipherStreamToBytes(System.IO.MemoryStream input, bool useSecondaryKey)
        {
            string keyString;
            string ivString;
            byte[] keyBytes;
            int keyIndex;
            byte[] ivBytes;
            int ivIndex;
            try
            {
                // The casts throw if a field holds something other than a string, and a null
                // string fails at Length; both end in the catch below.
                keyString = (string)this.primaryKey;
                ivString = (string)this.primaryIv;
                if (useSecondaryKey)
                {
                    keyString = (string)this.secondaryKey;
                    ivString = (string)this.secondaryIv;
                }

                // Each character becomes exactly one byte through ToByteFromChar, so the key's
                // byte length equals the string's length; Rijndael accepts only 16, 24 or 32 byte
                // keys, so a 20-character string cannot yield a usable key.
                keyBytes = new byte[keyString.Length];
                keyIndex = 0;
                while (keyIndex < keyString.Length)
                {
                    keyBytes[keyIndex] = ToByteFromChar(keyString[keyIndex]);
                    keyIndex++;
                }

                // With RijndaelManaged's default 128-bit block the IV must be 16 bytes, so the IV
                // string must be 16 characters long.
                ivBytes = new byte[ivString.Length];
                ivIndex = 0;
                while (ivIndex < ivString.Length)
                {
                    ivBytes[ivIndex] = ToByteFromChar(ivString[ivIndex]);
                    ivIndex++;
                }

                RijndaelManaged rijndael;
                rijndael = new RijndaelManaged();
                // Only Mode is set here; Padding keeps whatever the algorithm has, PKCS7 by
                // default, under which decryption with a wrong key usually throws on invalid
                // padding.
                rijndael.Mode = CipherMode.CBC;
                ICryptoTransform transform;
                transform = (ICryptoTransform)CreateDecryptorTransform(rijndael, keyBytes, ivBytes);
                System.IO.MemoryStream output;
                output = new System.IO.MemoryStream();
                CryptoStream cryptoStream;
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                byte[] data;
                // ToArray copies the whole buffer regardless of the input's Position, so callers
                // need not rewind the stream first.
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                // FlushFinalBlock pushes the last block through the transform; reading output
                // before this call would miss it.
                cryptoStream.FlushFinalBlock();
                byte[] result;
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
                // A one-element zero array marks failure, which callers can only tell from real
                // output by its length.
                return new byte[1];
            }
        }

        /// <summary>
        /// Decrypts with a key the caller supplies as bytes, while the flag picks only the IV: the
        /// primary IV by default, the secondary IV when useSecondaryIv is true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DecryptStreamWithIvBytes(System.IO.MemoryStream input, byte[] keyBytes, bool useSecondaryIv)
        {
            try
            {
                string ivString;
                ivString = (string)this.primaryIv;
                if (useSecondaryIv)
                {
                    ivString = (string)this.secondaryIv;
                }

                byte[] ivBytes;
                ivBytes = new byte[ivString.Length];
                int index;
                index = 0;
                while (index < ivString.Length)
                {
                    ivBytes[index] = ToByteFromChar(ivString[index]);
                    index++;
                }

                RijndaelManaged rijndael;
                rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;
                ICryptoTransform transform;
                transform = (ICryptoTransform)CreateDecryptorTransform(rijndael, keyBytes, ivBytes);
                System.IO.MemoryStream output;
                output = new System.IO.MemoryStream();
                CryptoStream cryptoStream;
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                byte[] data;
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                byte[] result;
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
                return new byte[1];
            }
        }

        /// <summary>
        /// Encrypts a byte array with the caller's key and always the primary IV; with PKCS7
        /// padding and 16-byte blocks a 20-byte input gives 32 bytes, and a 16-byte input also
        /// gives 32 because a full padding block is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptBytes(byte[] data, byte[] key)
        {
            try
            {
                var ivString = (string)this.primaryIv;
                var ivBytes = new byte[ivString.Length];
                int index;
                index = 0;
                while (index < ivString.Length)
                {
                    ivBytes[index] = ToByteFromChar(ivString[index]);
                    index++;
                }

                RijndaelManaged rijndael;
                rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;
                ICryptoTransform transform;
                transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, key, ivBytes);
                System.IO.MemoryStream output;
                output = new System.IO.MemoryStream();
                CryptoStream cryptoStream;
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                // The data array is written as given, with no copy through a stream as in the
                // decrypting methods.
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                byte[] result;
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
            }

            // Reached only when the try block throws, since success returns inside it.
            return new byte[1];
        }

        /// <summary>
        /// Decrypting counterpart of EncryptBytes, taking the same kind of caller key and the same
        /// fixed primary IV; ciphertext whose length is not a multiple of 16 bytes cannot be
        /// decrypted and ends in the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DecryptStreamWithKey(System.IO.MemoryStream input, byte[] key)
        {
            try
            {
                var ivString = (string)this.primaryIv;
                var ivBytes = new byte[ivString.Length];
                int index;
                index = 0;
                while (index < ivString.Length)
                {
                    ivBytes[index] = ToByteFromChar(ivString[index]);
                    index++;
                }

                RijndaelManaged rijndael;
                rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;
                ICryptoTransform transform;
                transform = (ICryptoTransform)CreateDecryptorTransform(rijndael, key, ivBytes);
                System.IO.MemoryStream output;
                output = new System.IO.MemoryStream();
                CryptoStream cryptoStream;
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                byte[] data;
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                byte[] result;
                result = output.ToArray();
                output.Close();
                cryptoStream.Close();
                return result;
            }
            catch
            {
                return new byte[1];
            }
        }

        /// <summary>
        /// Encrypts with the primary or secondary key and IV pair, chosen as in
        /// CipherStreamToBytes, and returns the ciphertext in a new MemoryStream positioned at zero
        /// rather than as an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.IO.MemoryStream EncryptToStream(System.IO.MemoryStream input, bool useSecondaryKey)
        {
            string keyString;
            string ivString;
            byte[] keyBytes;
            int keyIndex;
            byte[] ivBytes;
            int ivIndex;
            try
            {
                keyString = (string)this.primaryKey;
                ivString = (string)this.primaryIv;
                if (useSecondaryKey)
                {
                    keyString = (string)this.secondaryKey;
                    ivString = (string)this.secondaryIv;
                }

                keyBytes = new byte[keyString.Length];
                keyIndex = 0;
                while (keyIndex < keyString.Length)
                {
                    keyBytes[keyIndex] = ToByteFromChar(keyString[keyIndex]);
                    keyIndex++;
                }

                ivBytes = new byte[ivString.Length];
                ivIndex = 0;
                while (ivIndex < ivString.Length)
                {
                    ivBytes[ivIndex] = ToByteFromChar(ivString[ivIndex]);
                    ivIndex++;
                }

                RijndaelManaged rijndael;
                rijndael = new RijndaelManaged();
                rijndael.Mode = CipherMode.CBC;
                ICryptoTransform transform;
                transform = (ICryptoTransform)CreateEncryptorTransform(rijndael, keyBytes, ivBytes);
                System.IO.MemoryStream output;
                output = new System.IO.MemoryStream();
                CryptoStream cryptoStream;
                cryptoStream = new CryptoStream(output, transform, CryptoStreamMode.Write);
                byte[] data;
                data = input.ToArray();
                cryptoStream.Write(data, 0, data.Length);
                cryptoStream.FlushFinalBlock();
                // MemoryStream.ToArray still works after Close, which is why the copy on the
                // return line succeeds though output is already closed.
                output.Close();
                cryptoStream.Close();
                // The returned stream wraps the copied array, so it is readable from the start but
                // cannot grow.
                return new System.IO.MemoryStream(output.ToArray());
            }
            catch
            {
                // Unlike the byte-array methods, failure here yields null, so callers must check
                // for it before use.
                return null;
            }
        }
    }
}
