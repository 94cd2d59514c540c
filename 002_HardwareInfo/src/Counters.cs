using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;

internal class Counters
{
    /// <summary>
    /// Static, so one set of counts, keyed by string, is shared process-wide.
    /// </summary>
    internal static Dictionary<string, int> Counts;
}
