using System.Management;

namespace yHBjUsIiULlPjx7juP
{
    internal static class WmiManagementObjectReader
    {
        /// <summary>
        /// The BIOS serial number of this machine, or null when WMI reports none.
        /// </summary>
        public static string SerialNumber
        {
            get
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS"))
                {
                    foreach (ManagementBaseObject item in searcher.Get())
                        return (string) item["SerialNumber"];
                }
                return null;
            }
        }
    }
}
