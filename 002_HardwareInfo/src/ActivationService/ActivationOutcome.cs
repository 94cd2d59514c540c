using LicenseModels;

namespace ActivationService
{
    internal class ActivationOutcome : LicenseResult
    {
        public ActivationOutcome(string hardwareLicense, string errorText)
            : base(hardwareLicense, errorText)
        {
        }
    }
}
