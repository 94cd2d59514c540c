using YF0bLFlggJekFKXxx1;

namespace ActivationService
{
    internal class ActivationOutcome : LicenseResult
    {
        public string XYqa18tQyU()
        {
            return GetKey();
        }

        public ActivationOutcome(string hardwareLicense, string errorText)
            : base(hardwareLicense, errorText)
        {
        }
    }
}
