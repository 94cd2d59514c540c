/*
 * Builds a report of machine details from WMI queries and converts dates and byte arrays to and
 * from text. BuildInventoryReport runs three independent queries, reads only the first instance
 * returned by each, and adds one ReportSection per query to a ReportDocument. GetFirstWmiValue
 * scans the instances of one class for the first non-empty property value. PackDateToString packs
 * a date into four bytes before converting them to text, and UnpackDate reverses this by parsing
 * three-character groups, decrypting them and rebuilding the date. Each encrypt or decrypt path
 * creates a new CryptoHelper and passes it a MemoryStream rewound to the start.
 */
namespace Checksums
{
    using System;
    using System.IO;

    internal sealed partial class CryptoHelper
    {
        /// <summary>
        /// Walks the instances of one WMI class and returns the first non-empty value it finds. An
        /// instance counts only when two looked-up properties are non-null, and then a third
        /// property is read. It returns an empty string when there are no instances, when no
        /// instance qualifies, or when creating or querying the class throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static string GetFirstWmiValue()
        {
            try
            {
                string strCPUInfo = string.Empty;

                System.Management.ManagementClass myMc = new System.Management.ManagementClass(StringTable.StringLookup.GetString(5672));

                System.Management.ManagementObjectCollection moc = myMc.GetInstances();

                foreach (System.Management.ManagementObject mo in moc)
                {
                    // A failure on one instance, such as a null third property, is swallowed so
                    // that the scan moves on to the next instance.
                    try
                    {
                        if (strCPUInfo == string.Empty)
                        {
                            if (mo[StringTable.StringLookup.GetString(5706)] != null && mo[StringTable.StringLookup.GetString(5734)] != null)
                            {
                                strCPUInfo = mo[StringTable.StringLookup.GetString(5762)].ToString();
                                if (strCPUInfo.Length != 0)
                                {
                                    break;
                                }
                                // An empty value is put back to string.Empty so that the guard
                                // above still matches on the next instance.
                                strCPUInfo = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                return strCPUInfo;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Fills a new ReportDocument with up to three sections, one per WMI class. Each query has
        /// its own try block, so a failure in one keeps any sections already added and still runs
        /// the next query. A class with no instances adds no section. Within a section, a missing
        /// property is still written, with an empty value, so each section always carries the same
        /// keys.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ReportDocument BuildInventoryReport()
        {
            ReportDocument checkhwid = new ReportDocument();
            System.Management.ManagementObjectCollection searcher;
            System.Management.ManagementClass cmObj;

            try
            {
                cmObj = new System.Management.ManagementClass(StringTable.StringLookup.GetString(5790));
                searcher = cmObj.GetInstances();

                foreach (System.Management.ManagementObject wmi_HD in searcher)
                {
                    ReportSection hdw = new ReportSection(StringTable.StringLookup.GetString(5814));
                    if (wmi_HD[StringTable.StringLookup.GetString(5826)] != null)
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(5854), wmi_HD[StringTable.StringLookup.GetString(5882)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(5910), "", "");
                    }
                    if (wmi_HD[StringTable.StringLookup.GetString(5938)] != null)
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(5956), wmi_HD[StringTable.StringLookup.GetString(5974)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(5992), "", "");
                    }
                    if (wmi_HD[StringTable.StringLookup.GetString(6010)] != null)
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(6048), wmi_HD[StringTable.StringLookup.GetString(6086)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(hdw, StringTable.StringLookup.GetString(6124), "", "");
                    }
                    // The break keeps only the first instance, so each query adds at most one
                    // section.
                    AddSection(GetSections(checkhwid), hdw);
                    break;
                }
            }
            catch
            {
                
            }

            // The second query fills its section with a single value.
            try
            {
                cmObj = new System.Management.ManagementClass(StringTable.StringLookup.GetString(6162));
                searcher = cmObj.GetInstances();

                foreach (System.Management.ManagementObject wmi_HD in searcher)
                {
                    ReportSection wmihd = new ReportSection(StringTable.StringLookup.GetString(6196));
                    if (wmi_HD[StringTable.StringLookup.GetString(6210)] != null)
                    {
                        SetSectionValue(wmihd, StringTable.StringLookup.GetString(6238), wmi_HD[StringTable.StringLookup.GetString(6266)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(wmihd, StringTable.StringLookup.GetString(6294), "", "");
                    }
                    AddSection(GetSections(checkhwid), wmihd);
                    break;
                }
            }
            catch
            {
            }

            // The third query is built like the first and sets three values.
            try
            {
                cmObj = new System.Management.ManagementClass(StringTable.StringLookup.GetString(6322));
                searcher = cmObj.GetInstances();

                foreach (System.Management.ManagementObject o in searcher)
                {
                    ReportSection desckhd = new ReportSection(StringTable.StringLookup.GetString(6356));

                    if (o[StringTable.StringLookup.GetString(6378)] != null)
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6406), o[StringTable.StringLookup.GetString(6434)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6462), "", "");
                    }

                    if (o[StringTable.StringLookup.GetString(6490)] != null)
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6502), o[StringTable.StringLookup.GetString(6514)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6526), "", "");
                    }

                    if (o[StringTable.StringLookup.GetString(6538)] != null)
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6564), o[StringTable.StringLookup.GetString(6590)].ToString(), "");
                    }
                    else
                    {
                        SetSectionValue(desckhd, StringTable.StringLookup.GetString(6616), "", "");
                    }
                    AddSection(GetSections(checkhwid), desckhd);
                    break;
                }
                
            }
            catch
            {
                
            }
            // The document is returned even when every query failed, and it then has no sections.
            return checkhwid;
        }

        #region "gethardwarecode"
        /// <summary>
        /// Formats each byte from GetHardwareCode with the looked-up format string and joins the
        /// results in byte order. An empty array gives an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ToHexString()
        {
            byte[] bytes = GetHardwareCode();
            string result = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                result = result + bytes[i].ToString(StringTable.StringLookup.GetString(6642));
            }
            return result;
        }
        #endregion
        #region "dt to byte"
        /// <summary>
        /// Packs a date into four bytes and passes them to ConvertBytesToText. The year is split
        /// into two bytes taken from its formatted text, and month and day use one byte each.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string PackDateToString(System.DateTime dt)
        {
            byte[] dtByte = new byte[4];

            // Substring(0, 2) and Substring(2, 2) need the formatted year to be at least four
            // characters long. Each two-character piece must parse as a number from 0 to 255, or
            // Convert.ToByte throws.
            dtByte[0] = Convert.ToByte(dt.Year.ToString(StringTable.StringLookup.GetString(6650)).Substring(0, 2));
            dtByte[1] = Convert.ToByte(dt.Year.ToString(StringTable.StringLookup.GetString(6658)).Substring(2, 2));
            // Month (1 to 12) and day (1 to 31) always fit in a byte.
            dtByte[2] = Convert.ToByte(dt.Month);
            dtByte[3] = Convert.ToByte(dt.Day);

            return (string)ConvertBytesToText(dtByte);
        }
        #endregion
        #region "byte to dt"
        /// <summary>
        /// Reverses PackDateToString by reading the text as fixed three-character decimal byte
        /// values, decrypting them, and rebuilding the date from the first four decrypted bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.DateTime UnpackDate(object str)
        {
            string text = (string)str;
            // Characters beyond the last full group of three are ignored. For example, a
            // 7-character text yields 2 bytes.
            byte[] bytes = new byte[text.Length / 3];
            for (int i = 0; i < text.Length / 3; i++)
            {
                // Each group is parsed as a decimal byte. For example, "012" becomes 12 and "255"
                // becomes 255, while "256" or a non-digit group throws.
                bytes[i] = Convert.ToByte(text.Substring(i * 3, 3));
            }

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ms.Write(bytes, 0, bytes.Length);
            // The stream is rewound after writing so that decryption reads from the first byte.
            ms.Position = 0;

            CryptoHelper myAes = new CryptoHelper();

            bytes = (byte[])DecryptMemoryStream(myAes, ms, true);

            // The year comes from concatenating the formatted texts of bytes 0 and 1 and parsing
            // the result. Fewer than four decrypted bytes, or a year, month or day that is out of
            // range, makes this line throw.
            System.DateTime dt = new System.DateTime(Convert.ToInt32((bytes[0].ToString(StringTable.StringLookup.GetString(6666)) + bytes[1].ToString(StringTable.StringLookup.GetString(6674)))), Convert.ToInt32(bytes[2]), Convert.ToInt32(bytes[3]));

            return dt;
        }
        #endregion
        #region "byte[] to String"
        /// <summary>
        /// byte[] to String
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string BytesToString(object byteInfo)
        {
            // The argument is read as an Array for its length and as a byte[] for its elements, so
            // anything other than a byte array throws InvalidCastException. An empty array returns
            // an empty string.
            string str=  "";

            for (int i = 0; i < ((System.Array)byteInfo).Length; i++)
            {
                str = (str + ((byte[])byteInfo)[i].ToString(StringTable.StringLookup.GetString(6682)));   
            }
            return     str;
        }

        /// <summary>
        /// Encrypts the given byte array with a new CryptoHelper and returns the encrypted bytes
        /// converted to text by BytesToText.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string EncryptToText(object strInfo)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            ms.Write((byte[])strInfo, 0, ((System.Array)strInfo).Length);
            // The stream is rewound after writing so that EncryptMemoryStream reads the whole
            // input from the start.
            ms.Position = 0;

            CryptoHelper myAes = new CryptoHelper();
            
            return     (string)BytesToText(EncryptMemoryStream(myAes, ms, true));
        }
        #endregion
    }
}
