/*
 * Loads, checks and saves the product's license state. The constructor validates the type through
 * LicenseManager, runs the bootstrapper, then sets the stamp file path in the temp folder, the
 * version, the product id and the license directory. FindLicense reads the license text from a
 * fixed file in that directory, then passes it with each activation file found by two search
 * patterns to LoadLicense, stopping at the first result that is activated. LoadLicense fills a new
 * LicenseInfo in two stages: ReadLicenseData parses signed license values or applies trial terms,
 * and CheckActivation then decides activation from expiry and the hardware id. Signature checks,
 * license values and trial counts come from HostInfo, and failed checks add text to
 * LicenseInfo.Messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using LicensingModels;
using System.Runtime.CompilerServices;
using System.Globalization;
using StringTable;
using App.Startup;


namespace LicenseGate
{
        [LicenseProvider(typeof(LicenseProviders.LicenseProvider))]
        public sealed partial class LicenseLoader
        {
            /// <summary>
            /// Lazily built map from kind names to LicenseKind values. It is filled on the first
            /// ParseLicenseKind call that has a non-null name, and because it is static every
            /// instance shares it.
            /// </summary>
            private static Dictionary<string, int> licenseKinds;

            /// <summary>
            /// Directory that holds the license and activation files. The constructor sets it once,
            /// to the resolved base directory or, when none exists, the default directory, and the
            /// file helpers cast it back to string.
            /// </summary>
            private readonly object licenseDirectory;
            /// <summary>
            /// Stamp file in the temp folder. IsLicenseOutdated compares its UTC write time with
            /// now, and CreateLicenseFile truncates it to renew that time.
            /// </summary>
            private readonly object stampFilePath;
            /// <summary>
            /// Built by HostInfo.BuildProductId. It names activation files through the search
            /// pattern and SaveProductLicense, and CheckActivation compares it with the hardware
            /// id.
            /// </summary>
            public readonly object ProductId;
            /// <summary>
            /// File version text of the executing assembly, read from its
            /// AssemblyFileVersionAttribute during construction.
            /// </summary>
            public readonly object Version;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ReadLicenseText()
            {
                // Reading also ensures the directory exists, so later saves into it can succeed.
                if (!DirectoryExists(licenseDirectory))
                {
                    CreateDirectory(licenseDirectory);
                }

                string path = (string)CombinePaths(licenseDirectory, StringLookup.GetString(1150));
                // A missing file gives null, which ReadLicenseData treats as empty text, so trial
                // terms are applied instead of parsing.
                if (FileExists(path))
                {
                    return (string)ReadAllText(path);
                }

                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LicenseInfo LoadLicense(string licenseText, string activationText)
            {
                // CheckActivation calls IsExpired on the object that ReadLicenseData has just
                // filled, so the data stage must run first.
                LicenseInfo licenseInfo = new LicenseInfo();
                ReadLicenseData(licenseInfo, licenseText);
                CheckActivation(licenseInfo, activationText);
                return licenseInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ReadLicenseData(LicenseInfo licenseInfo, string text)
            {
                // Null and empty text both count as no license and lead to trial terms.
                if (!IsEmptyText(text))
                {
                    ParseLicense(licenseInfo, text);
                }
                else
                {
                    ApplyTrial(licenseInfo);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ParseLicense(LicenseInfo licenseInfo, string text)
            {
                // The signature result becomes IsValid, but parsing continues even when the check
                // fails. A failed check also adds a message. The fields below are read from
                // HostInfo's license values, not from the text itself.
                bool flag = VerifySignature(licenseInfo, text, StringLookup.GetString(1200));
                Dictionary<string, string> dictionary = ReadHostValues();
                // Each lookup falls back to a default string from the string table when its key is
                // absent.
                string licensedTo = DictionaryHelper.GetValueOrDefault<string, string>(dictionary, StringLookup.GetString(1218), StringLookup.GetString(1246));
                string dateText = DictionaryHelper.GetValueOrDefault<string, string>(dictionary, StringLookup.GetString(1256), StringLookup.GetString(1300));
                // The date is parsed with invariant formatting and treated as UTC when it has no
                // zone. DateTime.Parse throws FormatException on text it cannot read, and nothing
                // here catches it.
                DateTime expirationDate = ParseDate(dateText, GetInvariantFormat(), DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                string kindText = DictionaryHelper.GetValueOrDefault<string, string>(dictionary, StringLookup.GetString(1324), StringLookup.GetString(1352));
                // A null or unknown kind name maps to Standard.
                LicenseKind kind = ToLicenseKind(kindText);

                // The four fields are assigned only after every lookup and parse succeeds. An
                // exception above leaves the LicenseInfo holding only what the signature check
                // added.
                licenseInfo.LicensedTo = licensedTo;
                licenseInfo.Kind = kind;
                licenseInfo.ExpirationDate = expirationDate;
                licenseInfo.IsValid = flag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static LicenseKind ParseLicenseKind(object o)
            {
                string text = (string)o;
                // A null name returns Standard before the table is built.
                if (text == null)
                {
                    return LicenseKind.Standard;
                }

                if (licenseKinds == null)
                {
                    // Eight names map to the values 0 through 7, which are cast straight to
                    // LicenseKind. Dictionary.Add throws ArgumentException if two entries resolve
                    // to the same name.
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
                    dictionary.Add(StringLookup.GetString(1380), 0);
                    dictionary.Add(StringLookup.GetString(1394), 1);
                    dictionary.Add(StringLookup.GetString(1408), 2);
                    dictionary.Add(StringLookup.GetString(1428), 3);
                    dictionary.Add(StringLookup.GetString(1456), 4);
                    dictionary.Add(StringLookup.GetString(1476), 5);
                    dictionary.Add(StringLookup.GetString(1498), 6);
                    dictionary.Add(StringLookup.GetString(1518), 7);
                    licenseKinds = dictionary;
                }

                int value;
                // The default comparer is ordinal and case-sensitive, so a name that differs only
                // in case falls back to Standard.
                if (licenseKinds.TryGetValue(text, out value))
                {
                    return (LicenseKind)value;
                }

                return LicenseKind.Standard;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void ApplyTrial(LicenseInfo licenseInfo)
            {
                // Both counts come from HostInfo, under the local names shown here.
                int trialDays = GetCurrentDay();
                int daysUsed = GetCurrentYear();
                DateTime now = GetUtcNow();
                // The expiry is now plus the count difference plus one day, cut to midnight.
                // Example: trialDays 30 and daysUsed 10 at 15:00 UTC give now plus 21 days,
                // truncated to 00:00 of that date.
                DateTime expirationDate = now.AddDays(trialDays - daysUsed + 1).Date;

                bool withinTrial = true;
                // The day limit applies only when the host flag is set; otherwise withinTrial
                // stays true whatever the counts. With 30 and 31 it becomes false.
                if (CheckHostFlag())
                {
                    withinTrial = trialDays >= daysUsed;
                }

                bool clockValid = true;
                // When this check is enabled, the host date converted to UTC must fall on or after
                // today's UTC date. An earlier host date marks the trial invalid.
                if (IsClockValid())
                {
                    DateTime universalTime = GetHostDate().ToUniversalTime();
                    clockValid = IsOnOrAfter(universalTime.Date, GetUtcNow().Date);
                }

                // IsValid needs both the day check and the clock check to pass.
                licenseInfo.LicensedTo = StringLookup.GetString(1544);
                licenseInfo.Kind = LicenseKind.Trial;
                licenseInfo.TrialDays = trialDays;
                licenseInfo.DaysUsed = daysUsed;
                licenseInfo.ExpirationDate = expirationDate;
                licenseInfo.IsValid = withinTrial && clockValid;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private void CheckActivation(LicenseInfo licenseInfo, string text)
            {
                // A license that is not expired counts as activated without any activation text.
                // Only expired licenses reach the checks below.
                if (!IsExpired(licenseInfo))
                {
                    licenseInfo.HasActivation = true;
                    licenseInfo.IsActivated = true;
                    return;
                }

                // HasActivation reports only that some text was supplied, whether or not it
                // verifies.
                bool hasActivation = !IsEmptyText(text);
                bool activated = false;
                // VerifySignature records its own failure message. If the signature passes, the
                // hardware id must equal ProductId under ordinal, case-sensitive comparison.
                if (hasActivation && VerifySignature(licenseInfo, text, StringLookup.GetString(1554)))
                {
                    string hardwareId = (string)GetHardwareId();
                    bool matches = AreEqual(hardwareId, ProductId);
                    // The message carries both ids. It is kept only when they differ, because
                    // AppendMessage ignores successes.
                    string message = (string)FormatText(StringLookup.GetString(1574), ProductId, hardwareId);
                    AppendToLicense(licenseInfo, matches, message);
                    if (matches)
                    {
                        activated = true;
                    }
                }

                licenseInfo.HasActivation = hasActivation;
                licenseInfo.IsActivated = activated;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LicenseInfo FindLicense()
            {
                // The same license text is reused for every activation file, so each attempt
                // parses it again.
                string licenseText = ReadLicenseText();
                string[] array = GetLicenseFiles();
                // With no activation files, the license is loaded with null activation text.
                if (array.Length == 0)
                {
                    return LoadLicense(licenseText, null);
                }

                LicenseInfo licenseInfo = null;
                // Returns the first activated result. If none activates, the result for the last
                // file is returned, holding only that file's messages, because each LoadLicense
                // starts a new LicenseInfo.
                for (int num = 0; num < array.Length; num++)
                {
                    string activationText = (string)ReadAllText(array[num]);
                    licenseInfo = LoadLicense(licenseText, activationText);
                    if (licenseInfo.IsActivated)
                    {
                        return licenseInfo;
                    }
                }

                return licenseInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SaveLicense(string text)
            {
                // Creates or overwrites the fixed-name file. The directory must already exist, as
                // ReadLicenseText ensures; otherwise File.WriteAllText throws.
                string path = (string)CombinePaths(licenseDirectory, StringLookup.GetString(1680));
                WriteAllText(path, text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SaveProductLicense(string text)
            {
                // The file name is formatted from ProductId and a fixed suffix, so each product id
                // writes its own file.
                string path = (string)CombinePaths(licenseDirectory, FormatText(StringLookup.GetString(1730), ProductId, StringLookup.GetString(1748)));
                WriteAllText(path, text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void DeleteLicenseFiles()
            {
                // An exception from File.Delete, such as for a locked file, stops the loop and
                // leaves the later files in place.
                string[] array = GetLicenseFiles();
                for (int num = 0; num < array.Length; num++)
                {
                    DeleteFile(array[num]);
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsLicenseOutdated()
            {
                try
                {
                    // The stamp is outdated when its UTC write time lies in the future or more
                    // than one day in the past. Example: written at 08:00 UTC, it stays current
                    // until 08:00 the next day.
                    DateTime dateTime = GetLastWriteTime(stampFilePath);
                    DateTime now = GetUtcNow();
                    return IsAfter(dateTime, now) || IsAfter(now, AddSpan(dateTime, DaysToSpan(1.0)));
                }
                catch
                {
                    // Any failure while reading counts as outdated. For a missing file,
                    // File.GetLastWriteTimeUtc returns a placeholder far in the past rather than
                    // throwing, and the one-day test reports that as outdated.
                    return true;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CreateLicenseFile()
            {
                try
                {
                    // FileMode.Create truncates an existing file, which refreshes its write time
                    // for IsLicenseOutdated. The stream is disposed at once, and any failure is
                    // ignored.
                    DisposeStream(new FileStream((string)stampFilePath, FileMode.Create, FileAccess.Write, FileShare.Write));
                }
                catch (Exception)
                {
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private string[] GetLicenseFiles()
            {
                // Matches of the first pattern come before matches of the second, which sets the
                // order FindLicense tries them in. A file matched by both appears twice.
                return FindFiles(StringLookup.GetString(1760)).Concat(FindFiles(StringLookup.GetString(1772))).ToArray();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private IEnumerable<string> FindFiles(string text)
            {
                // The pattern is formatted with ProductId and the given text. Directory.GetFiles
                // throws if the directory does not exist.
                return Directory.GetFiles((string)licenseDirectory, string.Format(StringLookup.GetString(1782), ProductId, text));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private Dictionary<string, string> ReadHostValues()
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                // GetLicenseValues is called again for the count, each key and each value. Both
                // keys and values are converted to strings, and Dictionary.Add throws on a
                // duplicate key.
                for (int i = 0; i < HostInfo.GetLicenseValues().Count; i++)
                {
                    string key = HostInfo.GetLicenseValues().GetKey(i).ToString();
                    string value = HostInfo.GetLicenseValues().GetByIndex(i).ToString();
                    dictionary.Add(key, value);
                }

                return dictionary;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static void AppendMessage(object o, bool flag, object text)
            {
                // Successes leave Messages untouched, so it collects only failure messages.
                if (flag)
                {
                    return;
                }

                LicenseInfo licenseInfo = (LicenseInfo)o;
                // Existing messages get a newline before the new text. Null or empty becomes
                // empty, so the first message starts without a leading newline.
                if (!IsEmptyText(licenseInfo.Messages))
                {
                    licenseInfo.Messages = (string)ConcatText(licenseInfo.Messages, GetNewLine());
                }
                else
                {
                    licenseInfo.Messages = string.Empty;
                }

                licenseInfo.Messages = (string)ConcatText(licenseInfo.Messages, text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static string ReadFileVersion()
            {
                // First throws InvalidOperationException if the executing assembly has no
                // AssemblyFileVersionAttribute.
                AssemblyFileVersionAttribute assemblyFileVersionAttribute = ((IEnumerable)GetAttributes(GetExecutingAssembly(), GetTypeFromHandle(typeof(AssemblyFileVersionAttribute).TypeHandle), false)).Cast<AssemblyFileVersionAttribute>().First();
                return (string)GetFileVersion(assemblyFileVersionAttribute);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private bool VerifySignature(LicenseInfo licenseInfo, string text, string text2)
            {
                byte[] array;
                try
                {
                    // Whitespace is trimmed before decoding. Null text or invalid Base64 throws
                    // here, which adds a failure message naming the third argument and returns
                    // false.
                    array = (byte[])DecodeBase64(TrimText(text));
                }
                catch
                {
                    AppendToLicense(licenseInfo, false, FormatMessage(StringLookup.GetString(1800), text2));
                    return false;
                }

                // The decoded bytes go to HostInfo.LoadSignature, and the verdict comes from
                // HostInfo.IsSignatureValid. The message is kept only when that verdict is false.
                ClearBytes(array);
                bool flag = IsSignatureValid();
                AppendToLicense(licenseInfo, flag, FormatMessage(StringLookup.GetString(1876), text2));
                return flag;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static string BuildDefaultDirectory()
            {
                // The default directory is a fixed subfolder of the machine-wide application data
                // folder.
                return (string)CombinePaths(GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringLookup.GetString(1956));
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private static string FindBaseDirectory(object obj)
            {
                // Combines the given path with a fixed relative part and makes it absolute, then
                // returns a fixed subfolder only if that subfolder exists. Otherwise it returns
                // null, so the constructor uses the default.
                string fullPath = (string)GetFullPath(CombinePaths(obj, StringLookup.GetString(1990)));
                string text = (string)CombinePaths(fullPath, StringLookup.GetString(1998));
                if (DirectoryExists(text))
                {
                    return text;
                }

                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LicenseLoader(string text)
            {
                // LicenseManager.Validate throws LicenseException when the provider named in the
                // class attribute grants no license, so construction stops before any field is
                // set.
                ValidateLicenseType(GetTypeOf(typeof(LicenseLoader).TypeHandle));
                RunBootstrapper();
                InitializeInstance(this);
                stampFilePath = CombinePaths(GetTempPath(), StringLookup.GetString(2018));
                Version = GetVersionText();
                // ProductId is set before licenseDirectory and the closing LoadLicense, since file
                // naming and activation checks read it.
                ProductId = BuildProductId(true, true, false, false);
                // Falls back to the default directory when FindBaseDirectory finds no existing
                // subfolder.
                licenseDirectory = ResolveBaseDirectory(text) ?? GetDefaultDirectory();
                // With null texts this runs the trial path and then the activation check; the
                // result is not kept.
                LoadLicense(null, null);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool DirectoryExists(object o)
            {
                return Directory.Exists((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CreateDirectory(object o)
            {
                return Directory.CreateDirectory((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object CombinePaths(object o, object o2)
            {
                return Path.Combine((string)o, (string)o2);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool FileExists(object o)
            {
                return File.Exists((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ReadAllText(object o)
            {
                return File.ReadAllText((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsEmptyText(object o)
            {
                // Null and empty both count as empty. A non-string argument throws
                // InvalidCastException.
                return string.IsNullOrEmpty((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetInvariantFormat()
            {
                return DateTimeFormatInfo.InvariantInfo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static DateTime ParseDate(object o, object o2, DateTimeStyles styles)
            {
                return DateTime.Parse((string)o, (IFormatProvider)o2, styles);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static LicenseKind ToLicenseKind(object o)
            {
                return ParseLicenseKind(o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetCurrentDay()
            {
                return HostInfo.GetCurrentDay();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetCurrentYear()
            {
                return HostInfo.GetCurrentYear();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static DateTime GetUtcNow()
            {
                return DateTime.UtcNow;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool CheckHostFlag()
            {
                return HostInfo.CheckFlag();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsClockValid()
            {
                return HostInfo.IsClockValid();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static DateTime GetHostDate()
            {
                return HostInfo.GetHostDate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsOnOrAfter(DateTime dateTime, DateTime dateTime2)
            {
                // Compares ticks only and ignores DateTimeKind, so callers pass both sides in UTC.
                return dateTime >= dateTime2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsExpired(object o)
            {
                return ((LicenseInfo)o).IsExpired();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetHardwareId()
            {
                return HostInfo.License_HardwareID;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AreEqual(object o, object o2)
            {
                // Ordinal, case-sensitive string equality; two nulls count as equal.
                return (string)o == (string)o2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FormatText(object arg, object objectValue, object obj)
            {
                // The two values fill placeholders {0} and {1}. A format string with a higher
                // index throws FormatException.
                return string.Format((string)arg, objectValue, obj);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void AppendToLicense(object o, bool flag, object text)
            {
                AppendMessage(o, flag, text);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void WriteAllText(object o, object o2)
            {
                File.WriteAllText((string)o, (string)o2);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DeleteFile(object o)
            {
                File.Delete((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static DateTime GetLastWriteTime(object o)
            {
                // Returns UTC, so the result is comparable with GetUtcNow in IsLicenseOutdated.
                return File.GetLastWriteTimeUtc((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsAfter(DateTime dateTime, DateTime dateTime2)
            {
                // Strict comparison: equal times do not count as after.
                return dateTime > dateTime2;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static TimeSpan DaysToSpan(double value)
            {
                return TimeSpan.FromDays(value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static DateTime AddSpan(DateTime dateTime, TimeSpan timeSpan)
            {
                // Throws ArgumentOutOfRangeException if the sum passes DateTime.MaxValue.
                return dateTime + timeSpan;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void DisposeStream(object o)
            {
                ((Stream)o).Dispose();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetNewLine()
            {
                return Environment.NewLine;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ConcatText(object o, object o2)
            {
                // string.Concat treats a null argument as empty.
                return string.Concat((string)o, (string)o2);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetExecutingAssembly()
            {
                return Assembly.GetExecutingAssembly();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Type GetTypeFromHandle(RuntimeTypeHandle runtimeTypeHandle)
            {
                return Type.GetTypeFromHandle(runtimeTypeHandle);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetAttributes(object o, Type type, bool flag)
            {
                return ((Assembly)o).GetCustomAttributes(type, flag);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetFileVersion(object o)
            {
                return ((AssemblyFileVersionAttribute)o).Version;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object TrimText(object o)
            {
                // Null input throws NullReferenceException, which VerifySignature catches.
                return ((string)o).Trim();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object DecodeBase64(object o)
            {
                // Throws FormatException on text that is not valid Base64.
                return Convert.FromBase64String((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object FormatMessage(object o, object arg)
            {
                return string.Format((string)o, arg);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ClearBytes(object o)
            {
                HostInfo.LoadSignature(o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool IsSignatureValid()
            {
                return HostInfo.IsSignatureValid();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetFolderPath(Environment.SpecialFolder specialFolder)
            {
                return Environment.GetFolderPath(specialFolder);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetFullPath(object o)
            {
                return Path.GetFullPath((string)o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Type GetTypeOf(RuntimeTypeHandle runtimeTypeHandle)
            {
                return Type.GetTypeFromHandle(runtimeTypeHandle);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void ValidateLicenseType(Type type)
            {
                LicenseManager.Validate(type);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void RunBootstrapper()
            {
                Bootstrapper.Initialize();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetTempPath()
            {
                return Path.GetTempPath();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetVersionText()
            {
                return ReadFileVersion();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object BuildProductId(bool flag, bool flag2, bool flag3, bool flag4)
            {
                // Passes the four flags through unchanged; the constructor supplies true, true,
                // false, false.
                return HostInfo.BuildProductId(flag, flag2, flag3, flag4);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ResolveBaseDirectory(object o)
            {
                return FindBaseDirectory(o);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetDefaultDirectory()
            {
                return BuildDefaultDirectory();
            }

        }

}
