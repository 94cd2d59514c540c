/*
 * Activates a hardware-locked license on top of an already installed license file. Verify requires
 * that file and optionally loads and checks the extra information given to the constructor. It
 * then builds ActivationArgs from the license text, the hardware id and any extra information, and
 * passes them to DataSerializer.Activate. The returned key goes to ValidateContent, which parses
 * it together with the license file and saves it as the hardware license only when the result is
 * not expired. PackageHardwareLicenseChecker reuses ValidateContent.
 */
using AssemblyResources;
using ActivationService;
using Execution;
using Licensing;
using Results;
using Sessions;
using Utilities;
using Lanlafen.Orm.LicenseManager.Properties;

namespace Lanlafen.Orm.LicenseManager
{
  internal class ExtraInfoLicenseChecker : AssemblyResourceLocatorBase
  {
    private string extraInfo;

    public override OperationResult Verify(LicenseRequestHandler handler)
    {
      var licenseManager = licenseLoader;
      var licenseText = licenseManager.ReadLicenseFile();

      if (licenseText == null)
        return new SessionState(Resources.ErrLicenseFileIsNotFoundInstalLicenseBeforeHardwareLockActivation);

      var hardwareId = (string) licenseManager.hardwareId;

      // Null or empty extra information skips both load checks and selects the two-argument
      // ActivationArgs below.
      if (!string.IsNullOrEmpty(extraInfo)) {
        string text;
        if (!SafeFileLoader.TryLoadText(extraInfo, out text))
          return new SessionState(string.Format(Resources.ErrUnableToFindFheFileX, extraInfo.Trim('@')));

        if (!SafeFileLoader.TryLoadConfiguration(text))
          return new SessionState(Resources.ErrTheFormatOfExtraInformationIsIncorrect);
      }

      var args = string.IsNullOrEmpty(extraInfo)
        ? new ActivationArgs(licenseText, hardwareId)
        : new ActivationArgs(licenseText, hardwareId, extraInfo);

      var outcome = DataSerializer.Activate(args);

      if (outcome.HasError)
        return new SessionState(outcome.ErrorText);

      return ValidateContent(outcome.GetKey());
    }

    protected OperationResult ValidateContent(string content)
    {
      var licenseManager = licenseLoader;
      var licenseText = licenseManager.ReadLicenseFile();
      var license = licenseManager.ParseLicense(licenseText, content);

      if (!license.NotExpired)
        return new SessionState((string) license.Metadata);

      licenseManager.SaveHardwareLicense(content);
      return (OperationResult) OperationResult.SuccessValue;
    }

    public ExtraInfoLicenseChecker(string extraInfo = null)
    {
      this.extraInfo = extraInfo;
    }
  }
}
