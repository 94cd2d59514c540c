// Stand-in for the obfuscator's string table of part 001. It hands back, for id N, the text of
// N's decimal digits, the same on every call; no original text is kept or decoded here.
using System.Globalization;

namespace StringTable
{
  internal static class StringLookup
  {
    internal static string GetString(int id)
    {
      return id.ToString(CultureInfo.InvariantCulture);
    }
  }
}
