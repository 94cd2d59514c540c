// Stand-in for the obfuscator's start-up hook, called first by the protected classes of both
// parts. Nothing here needs setting up, so it does nothing.
namespace App.Startup
{
  internal static class Bootstrapper
  {
    internal static void Initialize()
    {
    }
  }
}

namespace Bootstrap
{
  internal static class Bootstrapper
  {
    internal static void Initialize()
    {
    }
  }
}
