using System;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        private object primaryKey;

        private object initVector;

        private object alternateKey;

        private object alternateInitVector;

        /// <summary>
        /// Static, so one cached value is shared by every instance.
        /// </summary>
        private static object cachedUuid;

        /// <summary>
        /// The key texts come from the string table; their entries follow part 001's
        /// CryptoHelper's, shifted as the rest of this part's table is.
        /// </summary>
        public Archive()
        {
            primaryKey = Strings.Lookup.Get(7042);
            initVector = Strings.Lookup.Get(7110);
            alternateKey = Strings.Lookup.Get(7146);
            alternateInitVector = Strings.Lookup.Get(7214);
        }

        public byte[] EncryptStream(MemoryStream input, bool useAlternateKey)
        {
            try
            {
                // The alternate key always goes with the alternate init vector. Any failure, such
                // as a key character above 255, gives the same single zero byte as
                // ProcessStreamWithKey.
                return ProcessStreamWithKey(input, ToKeyBytes((string)(useAlternateKey ? alternateKey : primaryKey)), useAlternateKey);
            }
            catch
            {
                return new byte[1];
            }
        }

        /// <summary>
        /// Encrypts with the given key and the part's init vector (the alternate one when asked);
        /// any failure gives a single zero byte, as the decrypting methods in Archive.cs do.
        /// </summary>
        public byte[] ProcessStreamWithKey(MemoryStream input, byte[] key, bool useAlternateInitVector)
        {
            try
            {
                byte[] ivBytes = ToKeyBytes((string)(useAlternateInitVector ? alternateInitVector : initVector));
                RijndaelManaged rijndAlg = new RijndaelManaged();
                // Key and init vector must have lengths the algorithm accepts, or CreateEncryptor
                // throws and the one-byte result is returned. A real result is a whole number of
                // blocks and so never one byte long.
                rijndAlg.Mode = CipherMode.CBC;
                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream(msEncrypt, rijndAlg.CreateEncryptor(key, ivBytes), CryptoStreamMode.Write);
                byte[] data = input.ToArray();
                csEncrypt.Write(data, 0, data.Length);
                // Writes the padded last block. Without it the output would lack that block. With
                // 16-byte blocks, 20 input bytes give 32 output bytes.
                csEncrypt.FlushFinalBlock();
                byte[] result = msEncrypt.ToArray();
                csEncrypt.Close();
                msEncrypt.Close();
                return result;
            }
            catch
            {
                return new byte[1];
            }
        }

        /// <summary>
        /// A key text's characters as bytes; a character above 255 throws.
        /// </summary>
        private static byte[] ToKeyBytes(string text)
        {
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                // Convert.ToByte(int) throws OverflowException above 255.
                bytes[i] = Convert.ToByte((int)text[i]);
            }
            return bytes;
        }

        /// <summary>
        /// The machine's hardware inventory, written out as a document.
        /// </summary>
        private byte[] GetInventoryBytes()
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            CollectInventory().WriteTo(writer);
            return stream.ToArray();
        }

        internal static object GetSections(object bridge) { return ((CallBridge)bridge).GetSections(); }

        internal static void AddRecord(object host, object record) { ((ChannelHost)host).Add((LicenseRecord)record); }

        internal static void WriteRecord(object record, object name, object value, object comment) { ((LicenseRecord)record).SetValue((string)name, (string)value, (string)comment); }

        /// <summary>
        /// Each byte as three decimal digits, so {20, 255} gives "020255": the form that
        /// DecodeDateCode reads back.
        /// </summary>
        internal static string ComputeIdentifierText(object bytes)
        {
            string text = "";
            foreach (byte value in (byte[])bytes)
            {
                // Each byte becomes three digits, so 7 gives "007" and the text is always three
                // times the byte count long.
                text += value.ToString("000");
            }
            return text;
        }

        /// <summary>
        /// The SHA-256 of the text's UTF-16 bytes, as three-digit groups.
        /// </summary>
        internal static string ComputeHashText(object text)
        {
            // The 32-byte digest gives 96 digits.
            return ComputeIdentifierText(SHA256.Create().ComputeHash(Encoding.Unicode.GetBytes((string)text)));
        }

        /// <summary>
        /// The first non-empty value of a management property over the class's instances; any
        /// failure gives an empty string.
        /// </summary>
        private static string ReadWmiText(string className, string propertyName)
        {
            try
            {
                foreach (ManagementObject managementObject in new ManagementClass(className).GetInstances())
                {
                    // An unknown property name throws, which is caught and gives an empty string.
                    object value = managementObject.Properties[propertyName].Value;
                    // Null and empty values are skipped, so the first non-empty instance in
                    // enumeration order wins.
                    if (value != null && value.ToString().Length != 0)
                    {
                        return value.ToString();
                    }
                }
            }
            catch
            {
            }
            return "";
        }

        private static string GetBiosSerial()
        {
            return ReadWmiText("Win32_BIOS", "SerialNumber");
        }

        /// <summary>
        /// Queried once per process.
        /// </summary>
        private static string GetCachedUuid()
        {
            if (cachedUuid == null)
            {
                // An empty result is cached too, so a failed query is not repeated.
                cachedUuid = ReadWmiText("Win32_ComputerSystemProduct", "UUID");
            }
            return (string)cachedUuid;
        }

        private static string GetBoardSerial()
        {
            return ReadWmiText("Win32_BaseBoard", "SerialNumber");
        }

        /// <summary>
        /// The first adapter's address from the native adapter list, or else from the management
        /// classes without its colons.
        /// </summary>
        private static string GetNetworkAdapterAddress()
        {
            string address = (string)ReadMacAddress();
            if (address.Length == 0)
            {
                // For example "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E".
                address = ReadWmiText("Win32_NetworkAdapterConfiguration", "MACAddress").Replace(":", "");
            }
            return address;
        }

        private static string GetDiskSerial()
        {
            return ReadWmiText("Win32_DiskDrive", "SerialNumber");
        }
    }
}
