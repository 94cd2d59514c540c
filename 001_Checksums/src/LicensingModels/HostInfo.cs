using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Checksums;

namespace LicensingModels
{
    /// <summary>
    /// The protection runtime as LicenseGate.LicenseLoader asks it: the hardware id, license bytes
    /// and their signature check, the license's key/value table and the evaluation values.
    /// </summary>
    internal static class HostInfo
    {
        /// <summary>
        /// The runtime holds no trial length, so the facade gives a fixed one.
        /// </summary>
        private const int TrialDays = 30;

        /// <summary>
        /// The runtime names no key for the hardware id a license was issued for, so the facade
        /// reads it from the license's table under this plain key.
        /// </summary>
        private const string HardwareIdKey = "HardwareID";

        private static readonly object sync = new object();

        /// <summary>
        /// The bridge of the last license bytes that passed the signature check, or an empty one.
        /// </summary>
        private static CryptoHelper.CallBridge license = new CryptoHelper.CallBridge();

        private static bool signatureValid;

        private static bool evaluationLoaded;

        private static DateTime firstRun;

        private static DateTime lastRun;

        /// <summary>
        /// The key/value entries of the last license that passed the signature check; empty
        /// otherwise.
        /// </summary>
        internal static SortedList GetLicenseValues()
        {
            return license.LicenseValues;
        }

        /// <summary>
        /// Hands license bytes to the runtime: CallBridge decrypts them, checks the signed
        /// section with its verifier and takes the values of the signed payload.
        /// </summary>
        internal static void LoadSignature(object bytes)
        {
            CryptoHelper.CallBridge bridge = new CryptoHelper.CallBridge();
            CryptoHelper.AlgorithmHolder key = new CryptoHelper.AlgorithmHolder();
            bridge.EncryptionKey = key;
            bridge.ProcessBytesSafely((byte[])bytes, true, bridge);
            lock (sync)
            {
                // Every failed step replaces the bridge's key holder, so the check passed only
                // when the run completed with the holder handed in.
                signatureValid = bridge.IsCompressed && bridge.EncryptionKey == key;
                license = signatureValid ? bridge : new CryptoHelper.CallBridge();
            }
        }

        internal static bool IsSignatureValid()
        {
            return signatureValid;
        }

        /// <summary>
        /// The hardware id the last verified license was issued for; empty when there is none.
        /// </summary>
        internal static string License_HardwareID
        {
            get { return (string)license.LicenseValues[HardwareIdKey] ?? string.Empty; }
        }

        /// <summary>
        /// This machine's hardware id from the runtime's MD5 ID builder.
        /// </summary>
        internal static object BuildProductId(bool first, bool second, bool third, bool fourth)
        {
            return CryptoHelper.BuildMd5HexDigest(first, second, third, fourth);
        }

        /// <summary>
        /// The length of the evaluation period in days.
        /// </summary>
        internal static int GetCurrentDay()
        {
            LoadEvaluation();
            return TrialDays;
        }

        /// <summary>
        /// Days from the first run to the latest time the host clock has shown; 0 on the first
        /// day. Setting the clock back does not lower it.
        /// </summary>
        internal static int GetCurrentYear()
        {
            LoadEvaluation();
            return (lastRun.Date - firstRun.Date).Days;
        }

        /// <summary>
        /// The trial-day limit always applies.
        /// </summary>
        internal static bool CheckFlag()
        {
            LoadEvaluation();
            return true;
        }

        /// <summary>
        /// A last-run time is always reported once the evaluation state is loaded.
        /// </summary>
        internal static bool IsClockValid()
        {
            LoadEvaluation();
            return true;
        }

        /// <summary>
        /// The latest time (UTC) the host clock has shown on any run.
        /// </summary>
        internal static DateTime GetHostDate()
        {
            LoadEvaluation();
            return lastRun;
        }

        /// <summary>
        /// The runtime keeps no evaluation state, so the facade keeps it in the plainest place: a
        /// file in the user's local application data holding the first-run time and the latest
        /// time the clock has shown. A missing file starts the evaluation now; a file that cannot
        /// be read or kept counts as an evaluation that is over. The file is read once per process and
        /// written again when the day changes.
        /// </summary>
        private static void LoadEvaluation()
        {
            lock (sync)
            {
                DateTime now = DateTime.UtcNow;
                string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Checksums"), "evaluation");
                if (!evaluationLoaded)
                {
                    evaluationLoaded = true;
                    firstRun = now;
                    lastRun = now;
                    if (File.Exists(path))
                    {
                        try
                        {
                            string[] lines = File.ReadAllLines(path);
                            firstRun = DateTime.Parse(lines[0], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                            lastRun = DateTime.Parse(lines[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                        }
                        catch
                        {
                            firstRun = now.AddDays(-(TrialDays + 1));
                        }
                    }
                }
                else if (now.Date <= lastRun.Date)
                {
                    if (now > lastRun)
                    {
                        lastRun = now;
                    }
                    return;
                }
                if (now > lastRun)
                {
                    lastRun = now;
                }
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllLines(path, new string[] { firstRun.ToString("o", CultureInfo.InvariantCulture), lastRun.ToString("o", CultureInfo.InvariantCulture) });
                }
                catch
                {
                    firstRun = now.AddDays(-(TrialDays + 1));
                }
            }
        }
    }
}
