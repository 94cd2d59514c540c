using dKsfuZGklC0nTpvly2;

namespace EHL6APRwHBE4334fWm0
{
    internal class ActivationArgs : LicenseRequest
    {
        public ActivationArgs(string license, string hardwareId, string extraInfo = null)
            : base(license, hardwareId, extraInfo)
        {
        }
    }
}
