using System;

namespace LicensingModels
{
    /// <summary>
    /// The license state that LicenseLoader fills in.
    /// </summary>
    public sealed class LicenseInfo
    {
        public string LicensedTo;
        public LicenseKind Kind;
        public DateTime ExpirationDate;
        public bool IsValid;
        public int TrialDays;
        public int DaysUsed;
        public bool HasActivation;
        public bool IsActivated;
        public string Messages;

        public bool IsExpired()
        {
            return ExpirationDate < DateTime.UtcNow;
        }
    }
}
