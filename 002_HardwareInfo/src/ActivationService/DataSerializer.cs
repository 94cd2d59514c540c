using HardwareLicensing;
using LicenseModels;
using LicenseStatusModels;

namespace ActivationService
{
    /// <summary>
    /// Calls the licensing service through part 001's client and hands its answers back as this
    /// part's result types.
    /// </summary>
    internal static class DataSerializer
    {
        public static ActivationOutcome Activate(object args)
        {
            // Only the key and the error text reach the outcome, in that constructor order.
            LicenseResult result = LicenseServiceHelper.FetchHardwareLicense(args);
            return new ActivationOutcome(result.GetKey(), result.ErrorText);
        }

        public static ActivationResult CheckActivation(object request)
        {
            // The result carries the status's validity, latest version and error text, in that
            // order.
            LicenseStatus status = LicenseServiceHelper.ValidateLicense(request);
            return new ActivationResult(status.IsValid, status.LatestVersion, status.ErrorText);
        }
    }
}
