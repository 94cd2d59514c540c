// Stand-in for the protector's license gate, the one class that both parts name on their
// protected types (LicenseManager.Validate runs it). It grants a license only while the part's
// protection runtime reports license bytes that passed its signature check, or an evaluation
// period that is not over; otherwise it refuses. It makes no key and knows no way around.
using System;
using System.ComponentModel;

namespace LicenseProviders
{
  internal class LicenseProvider : System.ComponentModel.LicenseProvider
  {
    public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
    {
      if (IsLicensed() || IsWithinEvaluation())
        return new GrantedLicense(type.FullName);
      if (allowExceptions)
        throw new LicenseException(type, instance);
      return null;
    }

#if HARDWAREINFO
    private static bool IsLicensed()
    {
      return LicensingRuntime.LicenseRuntime.HasValidKey();
    }

    private static bool IsWithinEvaluation()
    {
      return LicensingRuntime.LicenseRuntime.GetElapsedDays() <= LicensingRuntime.LicenseRuntime.GetTrialDays();
    }
#else
    private static bool IsLicensed()
    {
      return LicensingModels.HostInfo.IsSignatureValid();
    }

    private static bool IsWithinEvaluation()
    {
      return LicensingModels.HostInfo.GetCurrentYear() <= LicensingModels.HostInfo.GetCurrentDay();
    }
#endif

    private sealed class GrantedLicense : License
    {
      private readonly string key;

      public GrantedLicense(string key)
      {
        this.key = key;
      }

      public override string LicenseKey
      {
        get { return key; }
      }

      public override void Dispose()
      {
      }
    }
  }
}
