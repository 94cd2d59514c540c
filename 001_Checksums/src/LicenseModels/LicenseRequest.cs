using System;

namespace LicenseModels
{
    /// <summary>
    /// A request for a hardware license; the extra info, when given, selects the extended call.
    /// </summary>
    public class LicenseRequest : LicenseDataBase
    {
        private readonly string extraInfo;

        public string GetExtraInfo()
        {
            return extraInfo;
        }

        // The service's name field is given the machine's name; no caller hands another.
        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        public LicenseRequest(string license, string hardwareId, string extraInfo = null)
            : base(license, hardwareId)
        {
            this.extraInfo = extraInfo;
        }
    }
}
