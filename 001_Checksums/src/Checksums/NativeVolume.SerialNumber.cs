using System;
using System.Runtime.InteropServices;

namespace Checksums
{
    internal sealed partial class CryptoHelper
    {
        internal partial class NativeVolume
        {
            /// <summary>
            /// The serial number the first of physical drives 0 to 15 reports through a storage
            /// property query. Off Windows NT every pass asks the SMART driver instead. Failure or no
            /// serial gives the fixed text at the end.
            /// </summary>
            internal static string GetSerialNumber()
            {
                try
                {
                    // Drives 0 to 15 are tried in order and the first non-empty serial is
                    // returned, so the result depends on which drive the system numbers lowest.
                    for (int i = 0; i < 16; i++)
                    {
                        IntPtr device;
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            // A desired access of 0 opens the device for queries only, with no
                            // read or write rights, which is enough for the property query below.
                            device = CreateFile("\\\\.\\PhysicalDrive" + i, 0u, FileShareRead | FileShareWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
                        }
                        else
                        {
                            // Off Windows NT every pass opens this same path, so all 16 passes ask
                            // the same driver.
                            device = CreateFile("\\\\.\\SMARTVSD", 0u, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
                        }
                        // A failed open moves on to the next drive and does not end the search.
                        if (device.ToInt64() == InvalidHandleValue)
                        {
                            CloseHandle(device);
                            continue;
                        }
                        // An all-zero query asks for the standard device descriptor.
                        const int querySize = 12;
                        IntPtr query = Marshal.AllocHGlobal(querySize);
                        // The query is zeroed 4 bytes at a time, so querySize must stay a multiple
                        // of 4.
                        for (int offset = 0; offset < querySize; offset += 4)
                        {
                            Marshal.WriteInt32(query, offset, 0);
                        }
                        IntPtr descriptor = Marshal.AllocHGlobal(1024);
                        uint returned = 0u;
                        string serial = null;
                        if (DeviceIoControl(device, (uint)IoctlStorageQueryProperty, query, querySize, descriptor, 1024u, ref returned, IntPtr.Zero))
                        {
                            // The descriptor holds the serial's offset at byte 24; 0 means none.
                            int serialOffset = Marshal.ReadInt32(descriptor, 24);
                            if (serialOffset != 0)
                            {
                                // The serial is a zero-terminated ANSI string that starts
                                // serialOffset bytes into the descriptor. For example, an offset
                                // of 64 reads from descriptor + 64.
                                serial = Marshal.PtrToStringAnsi(new IntPtr(descriptor.ToInt64() + serialOffset));
                            }
                        }
                        Marshal.FreeHGlobal(descriptor);
                        Marshal.FreeHGlobal(query);
                        CloseHandle(device);
                        if (!string.IsNullOrEmpty(serial))
                        {
                            return serial;
                        }
                    }
                }
                catch
                {
                }
                // Reached when no drive yields a serial or when any exception is swallowed above,
                // so callers always get a string and never null.
                return "EXCEPTION-GETTING-VOLUM-SERIAL";
            }
        }

        /// <summary>
        /// The native adapter record GetAdaptersInfo fills; field order is the native layout.
        /// </summary>
        internal struct AdapterInfoRecord
        {
            public IntPtr Next;
            public int ComboIndex;
            /// <summary>
            /// The SizeConst values fix the inline array lengths of the native record. Changing one
            /// shifts every later field away from where GetAdaptersInfo writes it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string Description;
            /// <summary>
            /// Only the first AddressLength bytes of Address are meaningful. For example, 6 bytes
            /// are used for an Ethernet address.
            /// </summary>
            public uint AddressLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            public int Index;
            public uint Type;
            public uint DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public AddressText IpAddressList;
            public AddressText GatewayList;
            public AddressText DhcpServer;
            /// <summary>
            /// A bool field marshals by default as a 4-byte BOOL, which keeps the fields after it
            /// at their native offsets.
            /// </summary>
            public bool HaveWins;
            public AddressText PrimaryWinsServer;
            public AddressText SecondaryWinsServer;
            public int LeaseObtained;
            public int LeaseExpires;
        }

        /// <summary>
        /// One entry of a native address list. Next links to further entries, and each address and
        /// mask is held as inline text of up to 16 characters.
        /// </summary>
        internal struct AddressText
        {
            public IntPtr Next;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Mask;
            public int Context;
        }
    }
}
