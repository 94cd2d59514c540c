using System.Collections.Generic;
using System.Management;
using System.Security.Cryptography;

internal class Counters
{
    /// <summary>
    /// Static, so one map of edition names to their indexes is shared process-wide.
    /// </summary>
    internal static Dictionary<string, int> EditionIndexes;
}
