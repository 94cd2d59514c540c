// Stand-in for the obfuscator's per-instance hooks in part 002's classes: each class hands itself
// over once it is built. Nothing here needs the instance, so the hooks do nothing.
namespace Licensing
{
  public sealed partial class LicenseLoader
  {
    internal static void RegisterInstance(object instance)
    {
    }
  }
}

namespace PartnerLicensing
{
  public abstract partial class LicenseRequestBase
  {
    internal static void RegisterInstance(object instance)
    {
    }
  }
}

namespace LicenseConfiguration
{
  internal static partial class LicenseConstants
  {
    internal partial class PipeConfiguration
    {
      internal static void RegisterInstance(object instance)
      {
      }
    }
  }
}

namespace App.InputDialogs
{
  public partial class InputDialog
  {
    internal static void PrepareForm(object instance)
    {
    }
  }
}
