using System;
using LicenseModels;

namespace ActivationService
{
    internal class ActivationRequest : LicenseRecord
    {
        public ActivationRequest(string license, DateTime latestVersionExpiryDate, string version, string hardwareId)
            : base(license, latestVersionExpiryDate, version, hardwareId)
        {
        }
    }
}
