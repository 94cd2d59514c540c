// Stand-in for the obfuscator's string tables of part 002. They hand back, for id N, the text of
// N's decimal digits, the same on every call; no original text is kept or decoded here.
using System.Globalization;

namespace StringTable
{
  internal static class StringTable
  {
    internal static string Get(int id)
    {
      return id.ToString(CultureInfo.InvariantCulture);
    }

    internal static string GetString(int id)
    {
      return Get(id);
    }
  }
}

// Reached as Strings.Lookup from inside HardwareInfo; a global Strings namespace would clash with
// LicenseForm's Strings alias.
namespace HardwareInfo.Strings
{
  internal static class Lookup
  {
    internal static string Get(int id)
    {
      return StringTable.StringTable.Get(id);
    }

    internal static string GetString(int id)
    {
      return StringTable.StringTable.Get(id);
    }
  }
}
