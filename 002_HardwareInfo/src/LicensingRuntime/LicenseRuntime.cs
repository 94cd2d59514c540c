using System;
using System.Collections;
using System.Globalization;
using System.IO;
using HardwareInfo;

namespace LicensingRuntime
{
	/// <summary>
	/// What the license manager asks of the protection runtime (HardwareInfo.Archive): the
	/// hardware id, the check of license bytes with the values of the license that passed it, and
	/// the evaluation state.
	/// </summary>
	internal static class LicenseRuntime
	{
		/// <summary>
		/// The runtime holds no evaluation length in this part, so the plainest one is kept here:
		/// the 30 days that LicenseLoader's own comments count with.
		/// </summary>
		private const int TrialDays = 30;

		/// <summary>
		/// The settings of the license bytes last handed over, when they passed the signature
		/// check; null otherwise.
		/// </summary>
		private static Archive.ArchiveBuilder license;

		private static bool validKey;

		/// <summary>
		/// The hardware id that the last checked license is bound to; empty when it failed.
		/// </summary>
		internal static string License_HardwareID
		{
			get { return license == null ? string.Empty : (string)license.Data; }
		}

		/// <summary>
		/// The key/value pairs of the last checked license, sorted by key; empty when it failed.
		/// </summary>
		internal static SortedList GetLicenseTable()
		{
			return license == null ? new SortedList() : new SortedList(license.Lookup);
		}

		internal static int GetTrialDays()
		{
			return TrialDays;
		}

		/// <summary>
		/// Days from the first run to the latest time the clock has shown on any run, so setting
		/// the clock back does not lower it. The first call on a machine starts the evaluation, so
		/// it gives 0 then.
		/// </summary>
		internal static int GetElapsedDays()
		{
			DateTime[] times = ReadEvaluation();
			return (times[1].Date - times[0].Date).Days;
		}

		/// <summary>
		/// The evaluation's day limit always applies: nothing in the runtime switches it off.
		/// </summary>
		internal static bool HasTrialStarted()
		{
			return true;
		}

		/// <summary>
		/// Whether the last checked license carries an expiry date (GetLastRunTime gives it).
		/// </summary>
		internal static bool IsLicenseExpired()
		{
			return license != null && license.IsActivated;
		}

		internal static DateTime GetLastRunTime()
		{
			return license == null ? DateTime.MinValue : license.ExpiryDate;
		}

		/// <summary>
		/// Hands license bytes to the runtime, which decrypts them and checks their signature
		/// against its embedded public key before it loads the license's settings.
		/// </summary>
		internal static void WipeBytes(object bytes)
		{
			Archive.ArchiveBuilder loaded = new Archive.ArchiveBuilder();
			try
			{
				validKey = loaded.ProcessBytes((byte[])bytes, true, GetKeyOwner());
			}
			catch
			{
				validKey = false;
			}
			license = validKey ? loaded : null;
		}

		/// <summary>
		/// Whether the license bytes last handed over passed the signature check.
		/// </summary>
		internal static bool HasValidKey()
		{
			return validKey;
		}

		internal static string ComputeHardwareId(bool first, bool second, bool third, bool fourth)
		{
			return Archive.ColorConverter.BuildPrimaryText(first, second, third, fourth);
		}

		/// <summary>
		/// Settings that hold only the runtime's embedded public key, read as LoadSettings reads a
		/// license's key record. The runtime keeps it as a string-table entry.
		/// </summary>
		private static Archive.ArchiveBuilder GetKeyOwner()
		{
			Archive.ArchiveBuilder owner = new Archive.ArchiveBuilder();
			Archive.ArchiveBuilder.SetEntryText(owner.ItemList, StringTable.StringTable.Get(7000));
			return owner;
		}

		/// <summary>
		/// The runtime keeps no evaluation state, so it is kept in the plainest place: a file in
		/// the user's local application data holding the first-run time and the latest time seen,
		/// as part 001's HostInfo keeps it. A missing file starts the evaluation now; a state that
		/// cannot be read or kept counts as an evaluation that is over.
		/// </summary>
		private static DateTime[] ReadEvaluation()
		{
			DateTime now = DateTime.UtcNow;
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HardwareInfo");
			string path = Path.Combine(folder, "evaluation");
			try
			{
				DateTime[] times = new DateTime[] { now, now };
				if (File.Exists(path))
				{
					string[] lines = File.ReadAllLines(path);
					times[0] = DateTime.Parse(lines[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
					times[1] = DateTime.Parse(lines[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
					if (times[1] < now)
					{
						times[1] = now;
					}
				}
				Directory.CreateDirectory(folder);
				File.WriteAllLines(path, new string[] { times[0].ToString("o", CultureInfo.InvariantCulture), times[1].ToString("o", CultureInfo.InvariantCulture) });
				return times;
			}
			catch
			{
				return new DateTime[] { now.AddDays(-(TrialDays + 1)), now };
			}
		}
	}
}
