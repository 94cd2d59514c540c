using ActivationService;
using Execution;
using Results;
using Sessions;

namespace Lanlafen.Orm.LicenseManager
{
  /// <summary>
  /// Asks the service for this machine's hardware license on behalf of a company, with no licence
  /// file installed; the partner identifier, when given, goes as extra info. The answer is checked
  /// and saved as in the parent.
  /// </summary>
  internal class TrialLicenseChecker : ExtraInfoLicenseChecker
  {
    private readonly string companyIdentifier;
    private readonly string partnerIdentifier;

    public override OperationResult Verify(LicenseRequestHandler handler)
    {
      // The cast requires the loader's hardwareId to hold a string. partnerIdentifier may be null.
      var args = new ActivationArgs(companyIdentifier, (string) licenseLoader.hardwareId, partnerIdentifier);
      var outcome = DataSerializer.Activate(args);

      // On an error the service's text becomes the result, and nothing is validated or saved.
      if (outcome.HasError)
        return new SessionState(outcome.ErrorText);

      return ValidateContent(outcome.GetKey());
    }

    /// <summary>
    /// Without a partner identifier, the request carries no partner value.
    /// </summary>
    public TrialLicenseChecker(string companyIdentifier, string partnerIdentifier = null)
    {
      this.companyIdentifier = companyIdentifier;
      this.partnerIdentifier = partnerIdentifier;
    }
  }
}
