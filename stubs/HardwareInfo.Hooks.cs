// Stand-in for the obfuscator's per-instance hooks in part 002's protection runtime
// (HardwareInfo.Archive): each class hands itself over once it is built. Nothing here needs the
// instance, so the hooks do nothing.
namespace HardwareInfo
{
  internal sealed partial class Archive
  {
    internal partial class DeviceInterop
    {
      internal static void InitializeInstance(object instance)
      {
      }
    }

    internal sealed partial class ActivationBuilder
    {
      internal static void InitializeInstance(object instance)
      {
      }
    }

    internal partial class ChannelHost
    {
      internal static void InitializeBase(object instance)
      {
      }
    }

    internal partial class AttributeWriter
    {
      internal static void InitializeBase(object instance)
      {
      }
    }
  }
}
