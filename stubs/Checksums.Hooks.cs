// Stand-in for the obfuscator's start-up and per-instance hooks that part 001's protection runtime
// (Checksums.CryptoHelper and its nested classes) calls unqualified. No caller needs anything done,
// so they do nothing.
namespace Checksums
{
  internal sealed partial class CryptoHelper
  {
    internal static void RunStartupTask()
    {
    }

    internal static void InitializeInstance(object instance)
    {
    }
  }
}
