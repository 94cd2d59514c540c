using dKsfuZGklC0nTpvly2;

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
