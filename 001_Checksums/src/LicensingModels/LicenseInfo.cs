using System;

namespace LicensingModels
{
    /// <summary>
    /// The license state that LicenseLoader fills in. The weaver's stage reads some members under
    /// their obfuscated names, which stand for the plain ones.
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

        public LicenseKind hplto1Q6ox
        {
            get { return Kind; }
        }

        public DateTime DqMt1OqiBp
        {
            get { return ExpirationDate; }
        }

        public object iRet2ujKrX
        {
            get { return Messages; }
        }

        public bool Q47tDrA0Yu
        {
            get { return IsActivated; }
            set { IsActivated = value; }
        }

        public bool IsExpired()
        {
            return ExpirationDate < DateTime.UtcNow;
        }
    }
}
