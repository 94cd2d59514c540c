/*
 * Installs a company license read from a file whose path the constructor's delegate supplies anew
 * on each Verify call. Verify checks that the file exists, reads it whole and sends text of 2000
 * or more characters to ValidateLicense. ValidateLicense parses that text with no hardware key and
 * saves it only once its signature is verified. Each failure returns a SessionState carrying a
 * resource message.
 */
using System;
using System.IO;
using AssemblyResources;
using Execution;
using Licensing;
using Results;
using Sessions;
using Lanlafen.Orm.LicenseManager.Properties;

namespace Lanlafen.Orm.LicenseManager
{
  internal class CompanyLicenseChecker : AssemblyResourceLocatorBase
  {
    private string value;
    private readonly Func<string> pathProvider;

    public override OperationResult Verify(LicenseRequestHandler handler)
    {
      var fileName = pathProvider.Invoke();

      if (!File.Exists(fileName))
        return new SessionState(string.Format(Resources.ErrUnableToFindFheFileX, fileName));

      var info = ReadFileText(fileName);

      // Exactly 2000 characters counts as a company license, and shorter text is rejected.
      if (info.Length >= 2000)
        return ValidateLicense(info);

      return new SessionState(Resources.LooksLikeNotCompanyLicense);
    }

    private string ReadFileText(string fileName)
    {
      using (var stream = File.OpenRead(fileName))
      using (var reader = new StreamReader(stream)) {
        return reader.ReadToEnd();
      }
    }

    private OperationResult ValidateLicense(string content)
    {
      var licenseManager = licenseLoader;
      var license = licenseManager.ParseLicense(content, null);

      if (!license.SignatureVerified)
        return new SessionState((string) license.Metadata);

      licenseManager.SaveLicense(content);
      return (OperationResult) OperationResult.SuccessValue;
    }

    private string GetValue()
    {
      return value;
    }

    public CompanyLicenseChecker(Func<string> fileNameProvider)
    {
      pathProvider = fileNameProvider;
    }
  }
}
