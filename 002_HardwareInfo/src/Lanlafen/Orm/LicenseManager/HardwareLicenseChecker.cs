/*
 * Reports the current hardware id, paired with the loaded license when LoadLicense returns one and
 * alone when it returns null, so a missing license still yields a LicenseInfoResult.
 */
using AssemblyResources;
using Execution;
using LicenseModels;
using Licensing;
using Results;

namespace Lanlafen.Orm.LicenseManager
{
  internal class HardwareLicenseChecker : AssemblyResourceLocatorBase
  {
    public override OperationResult Verify(LicenseRequestHandler handler)
    {
      var licenseManager = licenseLoader;
      var hardwareId = (string) licenseManager.hardwareId;
      var license = licenseManager.LoadLicense();

      if (license == null)
        return new LicenseInfoResult(hardwareId);

      return new LicenseInfoResult(hardwareId, license);
    }
  }
}
