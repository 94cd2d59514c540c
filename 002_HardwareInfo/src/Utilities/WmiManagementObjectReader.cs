using System.Management;

namespace Utilities
{
    internal static class WmiManagementObjectReader
    {
        /// <summary>
        /// The BIOS serial number of this machine, or null when WMI reports none or fails (as it
        /// does off Windows), as the runtime's own WMI reads swallow a failing query.
        /// </summary>
        public static string SerialNumber
        {
            get
            {
                try
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS"))
                    {
                        foreach (ManagementBaseObject item in searcher.Get())
                            return (string) item["SerialNumber"];
                    }
                }
                catch
                {
                }
                return null;
            }
        }
    }
}
