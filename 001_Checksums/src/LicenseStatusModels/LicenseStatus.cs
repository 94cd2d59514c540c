namespace LicenseStatusModels
{
    /// <summary>
    /// The service's answer to a license check; IsValid is null when the service was not reached.
    /// </summary>
    public sealed class LicenseStatus
    {
        public bool? IsValid { get; private set; }

        public string LatestVersion { get; private set; }

        public string ErrorText { get; private set; }

        public LicenseStatus(bool? isValid, string latestVersion, string errorText)
        {
            IsValid = isValid;
            LatestVersion = latestVersion;
            ErrorText = errorText;
        }
    }
}
