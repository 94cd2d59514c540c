/*
 * Builds a hardware inventory from WMI and converts byte data to and from several text forms.
 * CollectInventory queries Win32_BIOS, Win32_BaseBoard and Win32_Processor in that order and adds
 * one LicenseRecord per class to the sections of a new CallBridge. ReadWmiValue reads only the
 * processor id. The remaining helpers turn byte arrays into hex or decimal digit strings, or pass
 * them through a MemoryStream to ForwardStreamTransform or ForwardStreamTransformAlt with a new
 * Archive instance. A WMI failure never escapes these readers; it yields an empty string or a
 * missing record.
 */
using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadWmiValue()
        {
            // Any failure, such as WMI being unavailable, ends in the outer catch and returns an
            // empty string, so callers never see an exception from here.
            try
            {
                string processorId = string.Empty;
                ManagementClass mgmtClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection managementObjCollection = mgmtClass.GetInstances();
                foreach (ManagementObject managementObject in managementObjCollection)
                {
                    // A bad instance is skipped by the empty catch, and the loop moves on to the
                    // next processor.
                    try
                    {
                        if (processorId == string.Empty)
                        {
                            if (managementObject.Properties["ProcessorId"] != null)
                            {
                                if (managementObject.Properties["ProcessorId"].Value != null)
                                {
                                    processorId = managementObject.Properties["ProcessorId"].Value.ToString();
                                    // Stop at the first processor that reports an id
                                    if (processorId.Length != 0)
                                    {
                                        break;
                                    }
                                    // A processor that reports an empty id leaves processorId
                                    // empty, so the next instance is still tried; with no usable
                                    // id the method returns an empty string.
                                    processorId = string.Empty;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (processorId == string.Empty)
                {
                    processorId = "";
                }
                return processorId;
            }
            catch
            {
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static CallBridge CollectInventory()
        {
            // The three blocks below share only the inventory and the collection variable, which
            // each block reassigns before use.
            CallBridge inventory = new CallBridge();
            {
                ManagementObjectCollection managementObjCollection = null;

                // Get BIOS information
                try
                {
                    // Each WMI class has its own try, so a failure in the BIOS query does not stop
                    // the baseboard or processor queries. An exception partway through a record
                    // drops that whole record, because it is raised before AddRecord runs.
                    ManagementClass mgmtClass = new ManagementClass("Win32_BIOS");
                    managementObjCollection = mgmtClass.GetInstances();
                    foreach (ManagementObject managementObject in managementObjCollection)
                    {
                        LicenseRecord record = new LicenseRecord("BIOS");
                        // A null property value is written as an empty string, so the record still
                        // gets its key and every BIOS record has the same three keys.
                        if (managementObject.Properties["SMBIOSBIOSVersion"].Value != null)
                        {
                            WriteRecord(record, "SMBIOSBIOSVersion", managementObject.Properties["SMBIOSBIOSVersion"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "SMBIOSBIOSVersion", "", "");
                        }
                        if (managementObject.Properties["ReleaseDate"].Value != null)
                        {
                            WriteRecord(record, "ReleaseDate", managementObject.Properties["ReleaseDate"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "ReleaseDate", "", "");
                        }
                        if (managementObject.Properties["SerialNumber"].Value != null)
                        {
                            WriteRecord(record, "SerialNumber", managementObject.Properties["SerialNumber"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "SerialNumber", "", "");
                        }
                        AddRecord(GetSections(inventory), record);

                        // Only the first instance is recorded; any further BIOS objects are
                        // ignored.
                        break;
                    }
                }
                catch
                {
                }

                // Get motherboard serial number
                try
                {
                    ManagementClass mgmtClass = new ManagementClass("Win32_BaseBoard");
                    managementObjCollection = mgmtClass.GetInstances();
                    foreach (ManagementObject managementObject in managementObjCollection)
                    {
                        LicenseRecord record = new LicenseRecord("BaseBoard");
                        if (managementObject.Properties["SerialNumber"].Value != null)
                        {
                            WriteRecord(record, "SerialNumber", managementObject.Properties["SerialNumber"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "SerialNumber", "", "");
                        }
                        AddRecord(GetSections(inventory), record);

                        // As with the BIOS, only the first baseboard is recorded.
                        break;
                    }
                }
                catch
                {
                }

                // Get processor information
                try
                {
                    ManagementClass mgmtClass = new ManagementClass("Win32_Processor");
                    managementObjCollection = mgmtClass.GetInstances();
                    foreach (ManagementObject managementObject in managementObjCollection)
                    {
                        LicenseRecord record = new LicenseRecord("Processor");
                        // Only the first processor's id, core count and socket are recorded, even
                        // on machines with several processors.
                        if (managementObject.Properties["ProcessorId"].Value != null)
                        {
                            WriteRecord(record, "ProcessorId", managementObject.Properties["ProcessorId"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "ProcessorId", "", "");
                        }
                        if (managementObject.Properties["NumberOfCores"].Value != null)
                        {
                            WriteRecord(record, "NumberOfCores", managementObject.Properties["NumberOfCores"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "NumberOfCores", "", "");
                        }
                        if (managementObject.Properties["SocketDesignation"].Value != null)
                        {
                            WriteRecord(record, "SocketDesignation", managementObject.Properties["SocketDesignation"].Value.ToString(), "");
                        }
                        else
                        {
                            WriteRecord(record, "SocketDesignation", "", "");
                        }
                        AddRecord(GetSections(inventory), record);

                        break;
                    }
                }
                catch
                {
                }
            }
            return inventory;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHexDigest()
        {
            byte[] abyte = null;
            string Id = "";
            abyte = GetInventoryBytes();
            // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF" and the
            // result is always twice the byte count; an empty array gives "".
            for (int i = 0; i < abyte.Length; i++)
            {
                Id = Id + abyte[i].ToString("X2");
            }
            return Id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncodeDateCode(DateTime dt)
        {
            byte[] bytes_token = new byte[4];
            // The year is split into two bytes of two decimal digits each: 2024 gives 20 and 24. A
            // year below 1000 has fewer than four digits and makes Substring throw.
            bytes_token[0] = Convert.ToByte(dt.Year.ToString().Substring(0, 2));
            bytes_token[1] = Convert.ToByte(dt.Year.ToString().Substring(2, 2));
            bytes_token[2] = Convert.ToByte(dt.Month);
            bytes_token[3] = Convert.ToByte(dt.Day);
            // For 15 March 2024 the bytes are 20, 24, 3, 15, and the Base64 text is "FBgDDw==".
            return Convert.ToBase64String(bytes_token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime DecodeDateCode(object dt)
        {
            // The input is read as groups of exactly three decimal digits, one per byte;
            // characters after the last full group are ignored. A group above 255, or one that is
            // not numeric, makes Convert.ToByte throw.
            byte[] bytes_token = new byte[Convert.ToString(dt).Length / 3];
            int x = 0;
            Archive archive = new Archive();
            MemoryStream ms = new MemoryStream();
            for (x = 0; x < Convert.ToString(dt).Length / 3; x++)
            {
                // For "020024003015" the groups 020, 024, 003 and 015 become the bytes 20, 24, 3
                // and 15.
                bytes_token[x] = Convert.ToByte(Convert.ToString(dt).Substring(x * 3, 3));
            }
            ms.Write(bytes_token, 0, bytes_token.Length);
            // The stream is rewound so that ForwardStreamTransform reads from the first byte.
            ms.Position = 0;
            bytes_token = (byte[])ForwardStreamTransform(archive, ms, true);
            // The year comes from joining the first two result bytes as decimal text: 20 and 24
            // give "2024". The third byte is the month and the fourth is the day.
            return new DateTime(Convert.ToInt32(bytes_token[0] + "" + bytes_token[1]), bytes_token[2], bytes_token[3]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToDigitString(object bytes_data)
        {
            byte[] bytes = (byte[])bytes_data;
            string data = "";
            for (int x = 0; x < bytes.Length; x++)
            {
                // Each byte is appended in decimal with no padding or separator, so {20, 24, 3}
                // gives "20243".
                data += bytes[x] + "";
            }
            return data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string EncryptAndEncode(object bytes_data)
        {
            byte[] bytes = (byte[])bytes_data;
            MemoryStream ms = new MemoryStream();
            ms.Write(bytes, 0, bytes.Length);
            // The stream is rewound before being handed on, so the transform sees all of the
            // written bytes.
            ms.Position = 0;
            Archive archive = new Archive();
            return (string)ComputeIdentifierTextOf(ForwardStreamTransformAlt(archive, ms, true));
        }
    }
}
