using System;
using System.IO;
using LicenseDefinitions = LicenseLevels;

namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        internal sealed partial class ArchiveBuilder
        {
            /// <summary>
            /// Fills the settings from one record taken from the bridge. Each setting has its own
            /// try, so a bad value falls back to that setting's default and leaves the others
            /// alone. Most flags default to false; IsAnimated, IsOffline, IsBordered and IsInvalid
            /// default to true. Level and MaxUsers default to 1, GraceDays to 5, and TrialLimit to
            /// Trial_Days.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void LoadSettings(CallBridge bridge)
            {
                LicenseRecord record = (LicenseRecord) ReadChannelValue(GetStateValue(bridge), Strings.Lookup.Get(33530));

                try
                {
                    // When the value is missing or empty, IsActivated keeps its previous value.
                    // Only a throw forces it to false.
                    if (ReadConfigValue(record, Strings.Lookup.Get(33566)) != null && GetTextLength(ReadConfigValue(record, Strings.Lookup.Get(33608))) > 0)
                        IsActivated = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(33650)));
                }
                catch { IsActivated = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(33692)) != null)
                    {
                        // The parts are cut at fixed positions: characters 0-3 give the year, 4-5
                        // the month and 6-7 the day, so "20240315" yields 15 March 2024. A text
                        // that is too short, or a date that is not valid, leaves ExpiryDate
                        // unchanged.
                        string year = (string) SubstringRange(ReadConfigValue(record, Strings.Lookup.Get(33752)), 0, 4);
                        string month = (string) SubstringRange(ReadConfigValue(record, Strings.Lookup.Get(33812)), 4, 2);
                        string day = (string) SubstringRange(ReadConfigValue(record, Strings.Lookup.Get(33872)), 6, 2);
                        ExpiryDate = new DateTime(ParseInt(year), ParseInt(month), ParseInt(day));
                    }
                }
                catch { }

                // This call has no try, so a throw here ends the method and every later setting
                // keeps its previous value.
                SetEntryText(ItemList, ReadConfigValue(record, Strings.Lookup.Get(33932)));

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(33954)) != null)
                        PYX81Exiv6 = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34004)));
                    else
                        PYX81Exiv6 = false;
                }
                catch { PYX81Exiv6 = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34054)) != null)
                        IsHovered = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34092)));
                    else
                        IsHovered = false;
                }
                catch { IsHovered = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34130)) != null)
                        IsAnimated = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34168)));
                    else
                        IsAnimated = true;
                }
                catch { IsAnimated = true; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34206)) != null)
                        IsOffline = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34248)));
                    else
                        IsOffline = true;
                }
                catch { IsOffline = true; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34290)) != null)
                        IsBordered = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34328)));
                    else
                        IsBordered = true;
                }
                catch { IsBordered = true; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34366)) != null)
                        IsDemo = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34420)));
                    else
                        IsDemo = false;
                }
                catch { IsDemo = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34474)) != null)
                        TrialLimit = (LicenseDefinitions.TrialLimits) ParseEnum(GetTypeFromHandle(typeof(LicenseDefinitions.TrialLimits).TypeHandle), ReadConfigValue(record, Strings.Lookup.Get(34524)));
                    else
                        TrialLimit = LicenseDefinitions.TrialLimits.Trial_Days;
                }
                catch { TrialLimit = LicenseDefinitions.TrialLimits.Trial_Days; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34574)) != null)
                        Level = ParseInt(ReadConfigValue(record, Strings.Lookup.Get(34624)));
                    else
                        Level = 1;
                }
                catch { Level = 1; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34674)) != null)
                        IsSigned = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34736)));
                    else
                        IsSigned = false;
                }
                catch { IsSigned = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34798)) != null)
                        IsInvalid = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(34870)));
                    else
                        IsInvalid = true;
                }
                catch { IsInvalid = true; }

                // This step must come after IsInvalid is read. It has no try, so a bad Base64 text
                // throws out of the method and the settings after it are not read.
                if (IsInvalid)
                    KeyBytes = new ActivationBuilder().GetKeyBytes();
                else
                    KeyBytes = FromBase64Text(ReadConfigValue(record, Strings.Lookup.Get(34942)));

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(34990)) != null)
                        IsEnterprise = ParseBool(ReadConfigValue(record, Strings.Lookup.Get(35070)));
                    else
                        IsEnterprise = false;
                }
                catch { IsEnterprise = false; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(35150)) != null)
                        MaxUsers = ParseInt(ReadConfigValue(record, Strings.Lookup.Get(35198)));
                    else
                        MaxUsers = 1;
                }
                catch { MaxUsers = 1; }

                try
                {
                    if (ReadConfigValue(record, Strings.Lookup.Get(35246)) != null)
                        GraceDays = ParseInt(ReadConfigValue(record, Strings.Lookup.Get(35304)));
                    else
                        GraceDays = 5;
                }
                catch { GraceDays = 5; }

                try { Data = ReadConfigValue(record, Strings.Lookup.Get(35362)); } catch { Data = ""; }

                try
                {
                    // Archive is cleared first, so a missing value or a failed parse leaves it
                    // null rather than holding an old stream.
                    Archive = null;
                    if (ReadConfigValue(record, Strings.Lookup.Get(35406)) != null)
                    {
                        string text = (string) ReadConfigValue(record, Strings.Lookup.Get(35446));
                        // The text is read as three-digit decimal groups, as in DecodeDateCode.
                        // Trailing characters are ignored, and a group above 255 throws.
                        byte[] bytes = new byte[GetTextLength(text) / 3];
                        for (int i = 0; i < bytes.Length; i++)
                        {
                            string part = (string) SubstringRange(text, i * 3, 3);
                            bytes[i] = ParseByte(part);
                        }
                        MemoryStream stream = new MemoryStream();
                        WriteStreamBytes(stream, bytes, 0, bytes.Length);
                        // The stream is rewound so the CallBridge reads from the first byte.
                        SetStreamPosition(stream, 0L);
                        Archive = new CallBridge(stream);
                    }
                }
                catch { }

                try
                {
                    // Lookup is cleared first, so a throw part way through leaves only the pairs
                    // added before it. The items alternate key and value, and halving the count
                    // drops an odd last item.
                    ClearHashtable(Lookup);
                    string pairs = (string) ReadConfigValue(record, Strings.Lookup.Get(35486));
                    string[] items = (string[]) SplitText(pairs, new char[] { '|' });
                    for (int i = 0; i < items.Length / 2; i++)
                    {
                        // Each key and value gets two replacements in this order, and the second
                        // works on the output of the first.
                        AddHashEntry(Lookup,
                            ReplaceText(ReplaceText(items[i * 2], Strings.Lookup.Get(35544), Strings.Lookup.Get(35560)), Strings.Lookup.Get(35566), Strings.Lookup.Get(35582)),
                            ReplaceText(ReplaceText(items[i * 2 + 1], Strings.Lookup.Get(35588), Strings.Lookup.Get(35604)), Strings.Lookup.Get(35610), Strings.Lookup.Get(35626)));
                    }
                }
                catch { }
            }
        }
    }
}
