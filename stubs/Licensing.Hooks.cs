// Stand-in for the obfuscator's per-instance hooks in part 001's licensing classes: each class
// hands itself over once it is built. Nothing here needs the instance, so the hooks do nothing.
namespace LicenseGate
{
  public sealed partial class LicenseLoader
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }
}

namespace MessageBoxDialog
{
  internal partial class ProgressForm
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }
}

namespace WeaverLicensing
{
  internal sealed partial class AssemblyValidationStage
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }
}

namespace Lanlafen.Orm.Licensing.Service
{
  internal partial class CheckLicenseRequest
  {
    internal static void PrepareInstance(object instance)
    {
    }
  }

  internal partial class CheckLicenseResponse
  {
    internal static void PrepareInstance(object instance)
    {
    }
  }

  internal partial class CheckLicenseRequestBody
  {
    internal static void PrepareInstance(object instance)
    {
    }
  }

  internal partial class CheckLicenseResponseBody
  {
    internal static void PrepareInstance(object instance)
    {
    }
  }

  internal partial class GetHardwareLicenseExtendedResponseBody
  {
    internal static void PrepareInstance(object instance)
    {
    }
  }

  internal partial class HardwareLicenseInfo
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }

  internal partial class ValidationResult
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }

  internal partial class GetHardwareLicenseRequest
  {
    internal static void InitializeInstance(object instance)
    {
    }
  }
}
