/*
 * Loads, checks and stores license state for the running machine. The constructor works out a
 * license directory, a temp timestamp file, the assembly file version and a hardware id.
 * LoadLicense reads the main license file, then tries each hardware key file in that directory
 * until one validates. ParseLicense fills a LicenseInfo in two passes: FillLicense uses either the
 * trial figures from the runtime or the signed license fields, and ValidateLicense then checks the
 * hardware binding. IsClockTampered and TouchTempFile share the timestamp file to detect clock
 * changes between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DictionaryExtensions;
using Editions;

namespace Licensing
{
	public sealed partial class LicenseLoader
	{
		/// <summary>
		/// Set once in the constructor: the configured directory if it exists, else a folder under
		/// common application data. Every read, write, search and delete in this class resolves
		/// paths against it.
		/// </summary>
		private readonly object licenseDirectory;

		/// <summary>
		/// Path of an empty file in the user's temp folder. Only its last-write time matters;
		/// TouchTempFile refreshes it and IsClockTampered compares it to the clock.
		/// </summary>
		private readonly object timestampFile;

		/// <summary>
		/// Computed once in the constructor. It is compared with the runtime's current hardware id
		/// and appears in the names and search patterns of hardware key files.
		/// </summary>
		public readonly object hardwareId;

		public readonly object appVersion;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ReadLicenseFile()
		{
			// The directory is created here so that the later Directory.GetFiles call in
			// LoadLicense, which throws on a missing directory, can run.
			if (!DirectoryExists(licenseDirectory))
			{
				CreateDirectory(licenseDirectory);
			}
			string path = (string)CombinePath(licenseDirectory, StringTable.StringTable.Get(5936));
			if (!FileExists(path))
			{
				// A missing file yields null, which FillLicense treats as blank and sends down the
				// trial branch.
				return null;
			}
			return (string)ReadAllText(path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseInfo ParseLicense(string licenseText, string keyText)
		{
			// The order matters because ValidateLicense reads RequiresHardwareLicense, which
			// depends on the state that FillLicense leaves behind.
			LicenseInfo license = new LicenseInfo();
			FillLicense(license, licenseText);
			ValidateLicense(license, keyText);
			return license;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillLicense(LicenseInfo license, string licenseText)
		{
			if (IsBlank(licenseText))
			{
				// With no license text, trial figures stand in for signed fields, so Payload,
				// Edition and ExpiresOn are still always set.
				ApplyTrial(license);
				return;
			}
			ReadLicenseFields(license, licenseText);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadLicenseFields(LicenseInfo license, string licenseText)
		{
			// Verification failure does not stop field reading: each value falls back to a
			// default, and the result is kept only in SignatureVerified.
			bool verified = VerifySignature(license, licenseText, StringTable.StringTable.Get(5986));
			Dictionary<string, string> values = GetLicenseValues();
			string payload = DictionaryHelper.GetValueOrFallback<string, string>(values, StringTable.StringTable.Get(6004), StringTable.StringTable.Get(6032));
			string expiration = DictionaryHelper.GetValueOrFallback<string, string>(values, StringTable.StringTable.Get(6042), StringTable.StringTable.Get(6086));
			// Invariant culture together with AssumeUniversal and AdjustToUniversal makes an
			// unzoned date read as UTC and return with Kind Utc. Text that is not a date throws
			// FormatException out of ParseLicense.
			DateTime expiresOn = ParseDate(expiration, GetInvariantFormat(), DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
			string editionName = DictionaryHelper.GetValueOrFallback<string, string>(values, StringTable.StringTable.Get(6110), StringTable.StringTable.Get(6138));
			LicenseEdition edition = ToEdition(editionName);
			license.Payload = payload;
			license.Edition = edition;
			license.ExpiresOn = expiresOn;
			license.SignatureVerified = verified;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static LicenseEdition ParseEdition(object value)
		{
			string name = (string)value;
			// A null name and an unknown name both map to Professional, as does an index outside 0
			// to 7.
			if (name == null)
			{
				return LicenseEdition.Professional;
			}
			// The name-to-index table is built on the first call and kept in shared static state,
			// so later calls only do a lookup.
			if (Counters.EditionIndexes == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(8);
				dictionary.Add(StringTable.StringTable.Get(6166), 0);
				dictionary.Add(StringTable.StringTable.Get(6180), 1);
				dictionary.Add(StringTable.StringTable.Get(6194), 2);
				dictionary.Add(StringTable.StringTable.Get(6214), 3);
				dictionary.Add(StringTable.StringTable.Get(6242), 4);
				dictionary.Add(StringTable.StringTable.Get(6262), 5);
				dictionary.Add(StringTable.StringTable.Get(6284), 6);
				dictionary.Add(StringTable.StringTable.Get(6304), 7);
				Counters.EditionIndexes = dictionary;
			}
			int index;
			if (!Counters.EditionIndexes.TryGetValue(name, out index))
			{
				return LicenseEdition.Professional;
			}
			switch (index)
			{
			case 0:
				return LicenseEdition.Trial;
			case 1:
				return LicenseEdition.Basic;
			case 2:
				return LicenseEdition.Standard;
			case 3:
				return LicenseEdition.Professional;
			case 4:
				return LicenseEdition.Ultimate;
			case 5:
				return LicenseEdition.Community;
			case 6:
				return LicenseEdition.Hardware;
			case 7:
				return LicenseEdition.OemUltimate;
			}
			return LicenseEdition.Professional;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyTrial(LicenseInfo license)
		{
			int trialDays = GetTrialDays();
			int elapsedDays = GetElapsedDays();
			DateTime now = GetUtcNow();
			// The trial ends at midnight UTC of the day after its last day. For example, with 30
			// trial days and 10 elapsed, 21 days are added to now, and .Date then truncates to
			// that day's start.
			DateTime expires = now.AddDays((double)(trialDays - elapsedDays + 1));
			DateTime expiresOn = expires.Date;
			bool withinTrial = true;
			// Before the trial has started, the trial always counts as valid. After it starts, it
			// stays valid while elapsed days do not exceed trial days, so 30 of 30 is still valid
			// and 31 is not.
			if (HasTrialStarted())
			{
				withinTrial = trialDays >= elapsedDays;
			}
			bool clockValid = true;
			if (IsLicenseExpired())
			{
				// The last-run date must be on or after today's date. The check runs only when the
				// runtime reports expiry.
				DateTime lastRun = GetLastRunTime().ToUniversalTime();
				clockValid = IsOnOrAfter(lastRun.Date, GetUtcNow().Date);
			}
			license.Payload = StringTable.StringTable.Get(6330);
			license.Edition = LicenseEdition.Trial;
			// These two fields carry the trial day counts rather than seat or device numbers.
			license.LicensedSeats = trialDays;
			license.MaxDevices = elapsedDays;
			license.ExpiresOn = expiresOn;
			// The trial result is reported through SignatureVerified, so a caller sees the same
			// flag for a signed license and for a trial.
			license.SignatureVerified = withinTrial && clockValid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateLicense(LicenseInfo license, string keyText)
		{
			// A license that needs no hardware binding passes both checks outright, and no key
			// file is read.
			if (!NeedsHardwareBinding(license))
			{
				license.IsHardwareBound = true;
				license.NotExpired = true;
				return;
			}
			bool hasKey = !IsBlank(keyText);
			bool matches = false;
			if (hasKey && VerifySignature(license, keyText, StringTable.StringTable.Get(6340)))
			{
				string currentId = (string)GetHardwareId();
				// The stored id comes from the constructor, and the current id is read from the
				// runtime after the key is processed.
				bool sameMachine = AreEqual(currentId, hardwareId);
				string message = (string)FormatString(StringTable.StringTable.Get(6360), hardwareId, currentId);
				// An error is appended only when the ids differ. The message holds both ids so a
				// mismatch can be diagnosed from Metadata.
				AppendLicenseError(license, sameMachine, message);
				if (sameMachine)
				{
					matches = true;
				}
			}
			// IsHardwareBound means only that some key text was present. NotExpired is true only
			// when the key verified and the ids matched.
			license.IsHardwareBound = hasKey;
			license.NotExpired = matches;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseInfo LoadLicense()
		{
			// This call also creates the license directory, which GetLicenseFiles needs before it
			// searches.
			string licenseText = ReadLicenseFile();
			string[] files = GetLicenseFiles();
			if (files.Length == 0)
			{
				// Without key files, a null key leads ValidateLicense to report NotExpired false
				// whenever binding is required.
				return ParseLicense(licenseText, null);
			}
			LicenseInfo license = null;
			for (int index = 0; index < files.Length; index++)
			{
				string keyText = (string)ReadAllText(files[index]);
				license = ParseLicense(licenseText, keyText);
				// The first key file that validates wins. If none does, the result parsed with the
				// last file is returned, along with its accumulated error messages.
				if (license.NotExpired)
				{
					return license;
				}
			}
			return license;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveLicense(string content)
		{
			string path = (string)CombinePath(licenseDirectory, StringTable.StringTable.Get(6466));
			WriteTextFile(path, content);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SaveHardwareLicense(string content)
		{
			// The file name is built from the hardware id, so each machine writes its own key file
			// beside the others.
			string path = (string)CombinePath(licenseDirectory, FormatString(StringTable.StringTable.Get(6516), hardwareId, StringTable.StringTable.Get(6534)));
			WriteTextFile(path, content);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DeleteLicenseFiles()
		{
			// The search throws if the license directory has not been created yet by
			// ReadLicenseFile.
			string[] files = GetLicenseFiles();
			for (int index = 0; index < files.Length; index++)
			{
				DeleteFile(files[index]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsClockTampered()
		{
			try
			{
				// An unset or missing file gives the file system's placeholder time of 1601, which
				// is more than a day in the past and so also returns true.
				DateTime lastWrite = GetLastWriteTimeUtc(timestampFile);
				DateTime now = GetUtcNow();
				if (IsAfter(lastWrite, now))
				{
					return true;
				}
				// A gap of more than one day also counts. For example, a last write at 10:00 and a
				// current time at 11:00 the next day is 25 hours, which returns true.
				return IsAfter(now, AddTimeSpan(lastWrite, ToTimeSpanFromDays(1.0)));
			}
			catch
			{
				// Any failure reading the timestamp is treated as tampering.
				return true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TouchTempFile()
		{
			try
			{
				// FileMode.Create truncates or creates the file and so updates its last-write
				// time. Errors are ignored, and the next IsClockTampered then reports true.
				DisposeStream(new FileStream((string)timestampFile, FileMode.Create, FileAccess.Write, FileShare.Write));
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] GetLicenseFiles()
		{
			// Results from the first pattern come before those from the second, which fixes the
			// order in which LoadLicense tries key files.
			return Enumerable.Concat<string>(FindLicenseFiles(StringTable.StringTable.Get(6546)), FindLicenseFiles(StringTable.StringTable.Get(6558))).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEnumerable<string> FindLicenseFiles(string pattern)
		{
			// The hardware id is put into the search pattern, so only this machine's key files
			// match.
			return Directory.GetFiles((string)licenseDirectory, string.Format(StringTable.StringTable.Get(6568), hardwareId, pattern));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Dictionary<string, string> GetLicenseValues()
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// The runtime table is read by index into a new dictionary. A repeated key makes
			// Dictionary.Add throw, and a null key or value fails on ToString.
			for (int i = 0; i < LicensingRuntime.LicenseRuntime.GetLicenseTable().Count; i++)
			{
				string key = LicensingRuntime.LicenseRuntime.GetLicenseTable().GetKey(i).ToString();
				string value = LicensingRuntime.LicenseRuntime.GetLicenseTable().GetByIndex(i).ToString();
				dictionary.Add(key, value);
			}
			return dictionary;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddLicenseError(object target, bool succeeded, object message)
		{
			if (succeeded)
			{
				return;
			}
			LicenseInfo license = (LicenseInfo)target;
			// Messages build up one per line: the first replaces a null or empty Metadata, and
			// later ones are joined with a newline.
			if (!IsBlank(license.Metadata))
			{
				license.Metadata = (string)ConcatStrings(license.Metadata, GetNewLine());
			}
			else
			{
				license.Metadata = string.Empty;
			}
			license.Metadata = (string)ConcatStrings(license.Metadata, message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetAssemblyFileVersion()
		{
			// First throws InvalidOperationException if the assembly has no
			// AssemblyFileVersionAttribute.
			AssemblyFileVersionAttribute assemblyFileVersionAttribute = Enumerable.First<AssemblyFileVersionAttribute>(Enumerable.Cast<AssemblyFileVersionAttribute>((IEnumerable)GetCustomAttributes(GetExecutingAssembly(), GetTypeFromHandle(typeof(AssemblyFileVersionAttribute).TypeHandle), false)));
			return (string)GetFileVersion(assemblyFileVersionAttribute);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool VerifySignature(LicenseInfo license, string text, string name)
		{
			byte[] keyBytes;
			try
			{
				// Null text makes Trim throw, and text that is not Base64 makes decoding throw.
				// Both land in the catch and are logged under the given name.
				keyBytes = (byte[])DecodeBase64(TrimText(text));
			}
			catch
			{
				AppendLicenseError(license, false, FormatMessage(StringTable.StringTable.Get(6586), name));
				return false;
			}
			WipeBytes(keyBytes);
			bool valid = HasValidKey();
			// The Base64 decoding only screens the format; the outcome comes from the runtime's
			// HasValidKey. A failure appends a message naming the checked text.
			AppendLicenseError(license, valid, FormatMessage(StringTable.StringTable.Get(6662), name));
			return valid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCommonDataDirectory()
		{
			return (string)CombinePath(GetSpecialFolder(Environment.SpecialFolder.CommonApplicationData), StringTable.StringTable.Get(6742));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string FindConfiguredDirectory(object baseDirectory)
		{
			// The relative segment is resolved to an absolute path first, so relative base
			// directories depend on the current directory.
			string fullPath = (string)GetFullPath(CombinePath(baseDirectory, StringTable.StringTable.Get(6776)));
			string path = (string)CombinePath(fullPath, StringTable.StringTable.Get(6784));
			if (DirectoryExists(path))
			{
				return path;
			}
			// Null lets the constructor fall back to the common data directory.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseLoader(string baseDirectory)
		{
			// Runtime bootstrap and registration come first, because the later runtime calls that
			// compute the hardware id depend on it.
			Initialize();
			RegisterInstance(this);
			timestampFile = CombinePath(GetTempDirectory(), StringTable.StringTable.Get(6804));
			appVersion = GetAppVersion();
			// Only the first two of the four hardware sources are enabled for this id.
			hardwareId = ComputeHardwareId(true, true, false, false);
			licenseDirectory = ResolveConfiguredDirectory(baseDirectory) ?? GetDefaultDirectory();
			// With null text and a null key, parsing takes the trial branch and runs validation
			// with no key.
			ParseLicense(null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object path)
		{
			return Directory.Exists((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDirectory(object path)
		{
			return Directory.CreateDirectory((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombinePath(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object path)
		{
			return File.Exists((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadAllText(object path)
		{
			return File.ReadAllText((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsBlank(object value)
		{
			// A non-string argument throws InvalidCastException, and null or empty counts as
			// blank.
			return string.IsNullOrEmpty((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvariantFormat()
		{
			return DateTimeFormatInfo.InvariantInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime ParseDate(object value, object provider, DateTimeStyles styles)
		{
			return DateTime.Parse((string)value, (IFormatProvider)provider, styles);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LicenseEdition ToEdition(object value)
		{
			return ParseEdition(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetTrialDays()
		{
			return LicensingRuntime.LicenseRuntime.GetTrialDays();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetElapsedDays()
		{
			return LicensingRuntime.LicenseRuntime.GetElapsedDays();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetUtcNow()
		{
			return DateTime.UtcNow;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool HasTrialStarted()
		{
			return LicensingRuntime.LicenseRuntime.HasTrialStarted();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsLicenseExpired()
		{
			return LicensingRuntime.LicenseRuntime.IsLicenseExpired();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetLastRunTime()
		{
			return LicensingRuntime.LicenseRuntime.GetLastRunTime();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsOnOrAfter(DateTime first, DateTime second)
		{
			return first >= second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool NeedsHardwareBinding(object license)
		{
			return ((LicenseInfo)license).RequiresHardwareLicense;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetHardwareId()
		{
			return LicensingRuntime.LicenseRuntime.License_HardwareID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object first, object second)
		{
			// This is ordinal string equality, so two nulls are equal and casing differences are
			// not.
			return (string)first == (string)second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatString(object format, object first, object second)
		{
			// A null format string makes string.Format throw ArgumentNullException.
			return string.Format((string)format, first, second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AppendLicenseError(object license, bool succeeded, object message)
		{
			AddLicenseError(license, succeeded, message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteTextFile(object path, object content)
		{
			// WriteAllText overwrites an existing file and throws if the license directory does
			// not exist.
			File.WriteAllText((string)path, (string)content);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DeleteFile(object path)
		{
			File.Delete((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetLastWriteTimeUtc(object path)
		{
			return File.GetLastWriteTimeUtc((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAfter(DateTime first, DateTime second)
		{
			return first > second;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static TimeSpan ToTimeSpanFromDays(double days)
		{
			return TimeSpan.FromDays(days);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime AddTimeSpan(DateTime time, TimeSpan span)
		{
			return time + span;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeStream(object stream)
		{
			((Stream)stream).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNewLine()
		{
			return Environment.NewLine;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExecutingAssembly()
		{
			return Assembly.GetExecutingAssembly();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCustomAttributes(object assembly, Type attributeType, bool inherit)
		{
			return ((Assembly)assembly).GetCustomAttributes(attributeType, inherit);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFileVersion(object attribute)
		{
			return ((AssemblyFileVersionAttribute)attribute).Version;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimText(object text)
		{
			// A null argument throws NullReferenceException, which VerifySignature relies on its
			// catch to absorb.
			return ((string)text).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object DecodeBase64(object text)
		{
			// Convert.FromBase64String throws FormatException for invalid length or characters.
			return Convert.FromBase64String((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FormatMessage(object format, object argument)
		{
			return string.Format((string)format, argument);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WipeBytes(object bytes)
		{
			LicensingRuntime.LicenseRuntime.WipeBytes(bytes);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool HasValidKey()
		{
			return LicensingRuntime.LicenseRuntime.HasValidKey();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSpecialFolder(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFullPath(object path)
		{
			// GetFullPath resolves relative paths against the process's current directory.
			return Path.GetFullPath((string)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
			Bootstrap.Bootstrapper.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTempDirectory()
		{
			return Path.GetTempPath();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAppVersion()
		{
			return GetAssemblyFileVersion();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeHardwareId(bool first, bool second, bool third, bool fourth)
		{
			return LicensingRuntime.LicenseRuntime.ComputeHardwareId(first, second, third, fourth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveConfiguredDirectory(object baseDirectory)
		{
			// The result is null when the configured directory is absent, which drives the
			// null-coalescing fallback in the constructor.
			return FindConfiguredDirectory(baseDirectory);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultDirectory()
		{
			return GetCommonDataDirectory();
		}
	}
}
