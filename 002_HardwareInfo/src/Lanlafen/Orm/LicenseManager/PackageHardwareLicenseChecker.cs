/*
 * Installs a hardware license key read from a file instead of activating one online. Verify
 * requires both the installed license file and the key file. It reads the key file whole and
 * rejects text longer than 2000 characters as not a hardware license. Anything shorter goes to the
 * inherited ValidateContent, which parses it against the license file and saves it.
 */
using System.IO;
using Execution;
using Licensing;
using Results;
using Sessions;
using Lanlafen.Orm.LicenseManager.Properties;

namespace Lanlafen.Orm.LicenseManager
{
  internal class PackageHardwareLicenseChecker : ExtraInfoLicenseChecker
  {
    private string fileName;

    public override OperationResult Verify(LicenseRequestHandler handler)
    {
      var licenseManager = licenseLoader;
      var licenseText = licenseManager.ReadLicenseFile();

      if (licenseText == null)
        return new SessionState(Resources.ErrLicenseFileIsNotFoundInstalLicenseBeforeHardwareLockActivation);

      if (!File.Exists(fileName))
        return new SessionState(string.Format(Resources.ErrUnableToFindFheFileX, fileName));

      var info = ReadFileText();

      // Text of exactly 2000 characters still passes here, while the company checker would also
      // accept that length.
      if (info.Length > 2000)
        return new SessionState(string.Format(Resources.LooksLikeNotHardwareLicense, licenseManager.hardwareId));

      return ValidateContent(info);
    }

    private string ReadFileText()
    {
      using (var stream = File.OpenRead(fileName))
      using (var reader = new StreamReader(stream)) {
        return reader.ReadToEnd();
      }
    }
  }
}
