/*
 * Collects machine-identifying strings through WMI management queries, with every class and
 * property name taken from StringTable.StringLookup, and composes some of them into keys. Most
 * methods cache their result in a static field guarded by a loaded flag. The flag is set after the
 * first attempt whether it succeeded or not, so a failed query is never retried. QueryDeviceName
 * and QueryDriveModel have no cache and query again on every call. Errors inside the queries are
 * swallowed, and an empty result comes back as "".
 */
namespace Checksums
{
    using System;
    using System.Management;
    using System.Runtime.CompilerServices;

    internal sealed partial class CryptoHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QueryPrimarySerial()
        {
            if (!primarySerialLoaded)
            {
                string str = string.Empty;
                try
                {
                    if (AreStringsEqual(str, string.Empty))
                    {
                        ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(5018));
                        using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                ManagementObject current = (ManagementObject) enumerator.Current;
                                if (AreStringsEqual(str, string.Empty))
                                {
                                    try
                                    {
                                        // A null Value makes ToString throw
                                        // NullReferenceException. The empty catch below absorbs
                                        // it, and the scan moves on to the next instance.
                                        str = current.Properties[StringTable.StringLookup.GetString(5060)].Value.ToString();
                                        if (GetStringLength(str) != 0)
                                        {
                                            break;
                                        }
                                        // Resetting keeps the guard above open. For example,
                                        // instances yielding "" and then "X1" end with "X1", not
                                        // "".
                                        str = string.Empty;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                // The value is stored and the flag set even when nothing usable was found. A
                // machine without the property then gets "" for the rest of the process without a
                // second query.
                primarySerial = str;
                primarySerialLoaded = true;
            }
            if (AreStringsEqual(primarySerial, string.Empty))
            {
                primarySerial = "";
            }
            return (string) primarySerial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QuerySecondarySerial()
        {
            if (!secondarySerialLoaded)
            {
                try
                {
                    string str = string.Empty;
                    ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(5088));
                    using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            ManagementObject current = (ManagementObject) enumerator.Current;
                            // The stop test sits at the top of the loop, so after a hit the
                            // enumerator fetches one more instance before breaking. A value that
                            // Replace reduces to "" keeps the scan going.
                            if (!AreStringsEqual(str, string.Empty))
                            {
                                break;
                            }
                            try
                            {
                                if (current[StringTable.StringLookup.GetString(5158)] != null)
                                {
                                    // Unboxing a null or non-bool value throws. The catch below
                                    // treats that as "not this instance".
                                    if ((bool) current[StringTable.StringLookup.GetString(5180)])
                                    {
                                        if (current[StringTable.StringLookup.GetString(5202)] != null)
                                        {
                                            str = current[StringTable.StringLookup.GetString(5226)].ToString();
                                            str = str.Replace(StringTable.StringLookup.GetString(5250), "");
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Reached only if the whole query succeeds. If it throws, secondarySerial keeps
                    // its earlier value, and the flag below still stops any retry.
                    secondarySerial = str;
                }
                catch
                {
                }
                // Set after the try, so a query that throws still marks the value as loaded.
                secondarySerialLoaded = true;
            }
            if (AreStringsEqual(secondarySerial, string.Empty))
            {
                secondarySerial = "";
            }
            return (string) secondarySerial;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QueryDriveName()
        {
            if (!driveNameLoaded)
            {
                try
                {
                    // A non-empty value from ReadAdapterAddress takes precedence and is stored as
                    // is, without uppercasing. The management query runs only when it is empty.
                    string str = (string) ReadAdapterAddress();
                    if (GetStringLength(str) == 0)
                    {
                        str = string.Empty;
                        ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(5256));
                        using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                ManagementObject current = (ManagementObject) enumerator.Current;
                                if (!AreStringsEqual(str, string.Empty))
                                {
                                    break;
                                }
                                try
                                {
                                    if (current[StringTable.StringLookup.GetString(5326)] != null)
                                    {
                                        // The && chain short-circuits, so the later properties are
                                        // read only after the boolean test passes. An empty string
                                        // value fails the length test and does not end the scan.
                                        if ((bool) current[StringTable.StringLookup.GetString(5348)]
                                            && current[StringTable.StringLookup.GetString(5370)] != null
                                            && GetStringLength(current[StringTable.StringLookup.GetString(5394)].ToString()) > 0)
                                        {
                                            // Uppercasing comes before Replace, and string.Replace
                                            // compares ordinally. The removal therefore matches
                                            // against the uppercased text only.
                                            str = (string) StringToUpper(current[StringTable.StringLookup.GetString(5418)].ToString());
                                            str = str.Replace(StringTable.StringLookup.GetString(5442), "");
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // If the query throws, driveName keeps its earlier value, and the flag
                    // below still stops any retry.
                    driveName = str;
                }
                catch
                {
                }
                // Reached even when ReadAdapterAddress or the query throws, so neither is tried
                // again in this process.
                driveNameLoaded = true;
            }
            if (AreStringsEqual(driveName, string.Empty))
            {
                driveName = "";
            }
            return (string) driveName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ComposeCompositeKey()
        {
            if (!compositeKeyLoaded)
            {
                try
                {
                    // The order and the separator fix the text, so the same machine always yields
                    // the same key. A throw leaves compositeKey unchanged and is not retried.
                    compositeKey = ConcatThreeStrings(FetchPrimaryValue(), StringTable.StringLookup.GetString(5448), FetchSecondaryValue());
                }
                catch
                {
                }
                compositeKeyLoaded = true;
            }
            // If the Fetch calls threw on the first call, compositeKey keeps whatever it held
            // before. That value is returned from then on.
            if (AreStringsEqual(compositeKey, string.Empty))
            {
                compositeKey = "";
            }
            return (string) compositeKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string BuildKey()
        {
            if (!buildKeyLoaded)
            {
                try
                {
                    // The parts are filled in a fixed order. Any Fetch that throws aborts the
                    // whole assignment, so buildKey is never set to a partial key.
                    string[] parts = new string[5];
                    parts[0] = (string) FetchPrimaryValue();
                    parts[1] = StringTable.StringLookup.GetString(5454);
                    parts[2] = (string) FetchSecondaryValue();
                    parts[3] = StringTable.StringLookup.GetString(5460);
                    parts[4] = (string) FetchTertiaryValue();
                    buildKey = ConcatStringArray(parts);
                }
                catch
                {
                }
                // Set even after a failure, which leaves buildKey at its earlier value
                // permanently.
                buildKeyLoaded = true;
            }
            if (AreStringsEqual(buildKey, string.Empty))
            {
                buildKey = "";
            }
            return (string) buildKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string LoadCachedValue()
        {
            if (!cachedValueLoaded)
            {
                cachedValue = FetchQuaternaryValue();
                cachedValueLoaded = true;
            }
            return (string) cachedValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QueryDeviceName()
        {
            string str2;
            try
            {
                string str = string.Empty;
                ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(5466));
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ManagementObject current = (ManagementObject) enumerator.Current;
                        try
                        {
                            // Each instance is read inside its own try. A failing property read
                            // skips just that instance, while the outer catch covers failures of
                            // the class lookup or enumeration.
                            if (current.Properties[StringTable.StringLookup.GetString(5500)] != null)
                            {
                                if (current.Properties[StringTable.StringLookup.GetString(5518)].Value != null && AreStringsEqual(str, string.Empty))
                                {
                                    str = current.Properties[StringTable.StringLookup.GetString(5536)].Value.ToString();
                                    if (GetStringLength(str) != 0)
                                    {
                                        break;
                                    }
                                    // Cleared so the emptiness test above accepts a later
                                    // instance. The loop breaks only on non-empty text.
                                    str = string.Empty;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (AreStringsEqual(str, string.Empty))
                {
                    str = "";
                }
                str2 = str;
            }
            catch
            {
                // Any failure outside the per-instance catch, such as creating the class or
                // enumerating it, yields "" instead of an exception.
                str2 = "";
            }
            return str2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string LoadCachedLabel()
        {
            if (!cachedLabelLoaded)
            {
                cachedLabel = FetchQuinaryValue();
                cachedLabelLoaded = true;
            }
            return (string) cachedLabel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string QueryDriveModel()
        {
            string str2;
            try
            {
                string str = string.Empty;
                ManagementClass managementClass = new ManagementClass(StringTable.StringLookup.GetString(5554));
                using (ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementClass.GetInstances().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ManagementObject current = (ManagementObject) enumerator.Current;
                        try
                        {
                            if (AreStringsEqual(str, string.Empty))
                            {
                                // Both the property entry and its Value must be non-null before
                                // ToString is called. This avoids a NullReferenceException for
                                // instances lacking a value.
                                if (current.Properties[StringTable.StringLookup.GetString(5588)] != null
                                    && current.Properties[StringTable.StringLookup.GetString(5616)].Value != null)
                                {
                                    str = current.Properties[StringTable.StringLookup.GetString(5644)].Value.ToString();
                                    if (GetStringLength(str) != 0)
                                    {
                                        break;
                                    }
                                    // Cleared so the next instance can still qualify through the
                                    // emptiness check above.
                                    str = string.Empty;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (AreStringsEqual(str, string.Empty))
                {
                    str = "";
                }
                str2 = str;
            }
            catch
            {
                str2 = "";
            }
            return str2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string LoadCachedHash()
        {
            if (!cachedHashLoaded)
            {
                cachedHash = FetchSenaryValue();
                cachedHashLoaded = true;
            }
            return (string) cachedHash;
        }
    }
}
