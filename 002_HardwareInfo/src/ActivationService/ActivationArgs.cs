using LicenseModels;

namespace ActivationService
{
    internal class ActivationArgs : LicenseRequest
    {
        public ActivationArgs(string license, string hardwareId, string extraInfo = null)
            : base(license, hardwareId, extraInfo)
        {
        }
    }
}
