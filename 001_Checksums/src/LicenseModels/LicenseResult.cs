namespace LicenseModels
{
    /// <summary>
    /// A hardware license fetched from the service, or the error that stopped it.
    /// </summary>
    public class LicenseResult
    {
        private readonly string hardwareLicense;

        public string ErrorText { get; private set; }

        public bool HasError
        {
            get { return !string.IsNullOrEmpty(ErrorText); }
        }

        public string GetKey()
        {
            return hardwareLicense;
        }

        public LicenseResult(string hardwareLicense, string errorText)
        {
            this.hardwareLicense = hardwareLicense;
            ErrorText = errorText;
        }
    }
}
