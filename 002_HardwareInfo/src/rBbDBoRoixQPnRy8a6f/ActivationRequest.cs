using System;
using LicenseModels;

namespace rBbDBoRoixQPnRy8a6f
{
    internal class ActivationRequest : LicenseRecord
    {
        public ActivationRequest(string license, DateTime latestVersionExpiryDate, string version, string hardwareId)
            : base(license, latestVersionExpiryDate, version, hardwareId)
        {
        }
    }
}
