/*
 * Holds a hardware id and an optional parsed license as an operation result. It flattens both into
 * the dictionary built by the base ToDictionary, using keys taken from the string table.
 */
using System.Collections.Generic;
using Licensing;
using Results;

namespace LicenseModels
{
    internal class LicenseInfoResult : OperationResult
    {
        private LicenseInfo licenseData;

        public string HardwareId { get; private set; }

        public LicenseInfo GetLicenseData()
        {
            return licenseData;
        }

        private void SetLicenseData(LicenseInfo value)
        {
            licenseData = value;
        }

        public override Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> values = base.ToDictionary();
            // Dictionary.Add throws if the base dictionary already holds the same key.
            values.Add(StringTable.StringTable.Get(568), HardwareId);
            // License fields are added only when a license was supplied, so without one the
            // dictionary carries just the base entries and the hardware id.
            if (GetLicenseData() != null)
            {
                values.Add(StringTable.StringTable.Get(592), GetLicenseData().Payload);
                values.Add(StringTable.StringTable.Get(612), GetLicenseData().Edition.ToString());
                // Edition is exported twice, once by name and once as its integer value.
                values.Add(StringTable.StringTable.Get(638), (int)GetLicenseData().Edition);
                values.Add(StringTable.StringTable.Get(672), GetLicenseData().ExpiresOn);
                values.Add(StringTable.StringTable.Get(692), GetLicenseData().IsHardwareBound);
                values.Add(StringTable.StringTable.Get(732), GetLicenseData().NotExpired);
                values.Add(StringTable.StringTable.Get(772), GetLicenseData().IsValid);
                values.Add(StringTable.StringTable.Get(804), GetLicenseData().RequiresHardwareLicense);
            }
            return values;
        }

        public LicenseInfoResult(string hardwareId, LicenseInfo licenseData = null)
        {
            HardwareId = hardwareId;
            SetLicenseData(licenseData);
        }
    }
}
