namespace LicenseModels
{
    /// <summary>
    /// What every request to the licensing service carries: the license text and the hardware id.
    /// </summary>
    public abstract class LicenseDataBase
    {
        private readonly string license;
        private readonly string hardwareId;

        public string GetLicense()
        {
            return license;
        }

        public string GetHardwareId()
        {
            return hardwareId;
        }

        protected LicenseDataBase(string license, string hardwareId)
        {
            this.license = license;
            this.hardwareId = hardwareId;
        }
    }
}
