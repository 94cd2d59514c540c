using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace HardwareInfo
{
    sealed partial class Archive
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DecryptBytes(MemoryStream input, bool useAlternateKey)
        {
            try
            {
                string key = (string)primaryKey;
                string iv = (string)initVector;
                if (useAlternateKey)
                {
                    key = (string)alternateKey;
                    iv = (string)alternateInitVector;
                }

                byte[] keyBytes = new byte[key.Length];
                for (int i = 0; i < key.Length; i++)
                {
                    keyBytes[i] = Convert.ToByte((int)key[i]);
                }

                byte[] ivBytes = new byte[iv.Length];
                for (int i = 0; i < iv.Length; i++)
                {
                    ivBytes[i] = Convert.ToByte((int)iv[i]);
                }

                RijndaelManaged rijndAlg = new RijndaelManaged();
                rijndAlg.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = rijndAlg.CreateDecryptor(keyBytes, ivBytes);

                MemoryStream msDecrypt = new MemoryStream();

                CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);

                byte[] data = input.ToArray();

                csDecrypt.Write(data, 0, data.Length);
                csDecrypt.FlushFinalBlock();

                byte[] result = msDecrypt.ToArray();

                csDecrypt.Close();
                msDecrypt.Close();

                return result;
            }
            catch
            {
                return new byte[1];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] TransformBytes(MemoryStream input, byte[] key, bool useAlternateInitVector)
        {
            try
            {
                string iv = (string)initVector;
                if (useAlternateInitVector)
                {
                    iv = (string)alternateInitVector;
                }

                byte[] ivBytes = new byte[iv.Length];
                for (int i = ivBytes.Count() - 1; i >= 0; i--)
                {
                    ivBytes[i] = Convert.ToByte((int)iv[i]);
                }

                RijndaelManaged rijndAlg = new RijndaelManaged();
                rijndAlg.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = rijndAlg.CreateDecryptor(key, ivBytes);

                MemoryStream msDecrypt = new MemoryStream();
                CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
                byte[] data = input.ToArray();

                csDecrypt.Write(data, 0, data.Length);
                csDecrypt.FlushFinalBlock();
                byte[] result = msDecrypt.ToArray();
                csDecrypt.Close();
                msDecrypt.Close();

                return result;
            }
            catch
            {
                return new byte[1];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] EncryptBytes(byte[] input, byte[] encryptionKey)
        {
            try
            {
                string key = (string)initVector;
                byte[] byteArray = new byte[key.Length];
                for (int i = byteArray.Count() - 1; i >= 0; i--)
                {
                    byteArray[i] = Convert.ToByte((int)key[i]);
                }

                RijndaelManaged rijndAlg = new RijndaelManaged();
                rijndAlg.Mode = CipherMode.CBC;
                ICryptoTransform encryptor = rijndAlg.CreateEncryptor(encryptionKey, byteArray);
                
                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                byte[] data = input;

                csEncrypt.Write(data, 0, data.Length);
                csEncrypt.FlushFinalBlock();
                byte[] returndata = msEncrypt.ToArray();
                csEncrypt.Close();
                msEncrypt.Close();

                return returndata;
            }
            catch
            {
                return new byte[1];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ProcessStream(MemoryStream input, byte[] decryptionKey)
        {
            try
            {
                string key = (string)initVector;
                byte[] byteArray = new byte[key.Length];
                for (int i = byteArray.Count() - 1; i >= 0; i--)
                {
                    byteArray[i] = Convert.ToByte((int)key[i]);
                }

                RijndaelManaged rijndAlg = new RijndaelManaged();
                rijndAlg.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = rijndAlg.CreateDecryptor(decryptionKey, byteArray);

                MemoryStream msDecrypt = new MemoryStream();
                CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
                byte[] data = input.ToArray();

                csDecrypt.Write(data, 0, data.Length);
                csDecrypt.FlushFinalBlock();
                byte[] returndata = msDecrypt.ToArray();
                csDecrypt.Close();
                msDecrypt.Close();

                return returndata;
            }
            catch
            {
                return new byte[1];
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryStream DecryptToStream(MemoryStream input, bool useAlternateKey)
        {
            try
            {
                string key = (string)primaryKey;
                string iv = (string)initVector;
                if (useAlternateKey)
                {
                    key = (string)alternateKey;
                    iv = (string)alternateInitVector;
                }

                byte[] byteArray = new byte[key.Length];
                for (int i = 0; i < key.Length; i++)
                {
                    byteArray[i] = Convert.ToByte((int)key[i]);
                }

                byte[] ivArray = new byte[iv.Length];
                for (int i = 0; i < iv.Length; i++)
                {
                    ivArray[i] = Convert.ToByte((int)iv[i]);
                }

                RijndaelManaged rijndAlg = new RijndaelManaged();
                rijndAlg.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = rijndAlg.CreateDecryptor(byteArray, ivArray);

                MemoryStream msDecrypt = new MemoryStream();
                CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
                byte[] data = input.ToArray();

                csDecrypt.Write(data, 0, data.Length);
                csDecrypt.FlushFinalBlock();

                msDecrypt.Close();
                csDecrypt.Close();

                return new MemoryStream(msDecrypt.ToArray());
            }
            catch
            {
                return null;
            }
        }
    }
}
