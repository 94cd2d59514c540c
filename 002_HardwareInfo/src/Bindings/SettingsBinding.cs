using Results;

namespace Bindings
{
    /// <summary>
    /// The license text a request brought back, or the error that stopped it.
    /// </summary>
    internal class SettingsBinding : OperationResult
    {
        private readonly string licenseText;

        public string GetLicenseText()
        {
            return licenseText;
        }

        public SettingsBinding(string licenseText)
        {
            this.licenseText = licenseText;
        }

        /// <summary>
        /// The license text is kept even when an error is given, so a result can hold both.
        /// </summary>
        public SettingsBinding(string licenseText, string error)
            : base(error)
        {
            this.licenseText = licenseText;
        }
    }
}
