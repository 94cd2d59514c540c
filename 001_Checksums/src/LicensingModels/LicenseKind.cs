namespace LicensingModels
{
    /// <summary>
    /// The kinds LicenseLoader parses from a license, in the order of its name table; Standard is
    /// the fallback for an unknown name.
    /// </summary>
    public enum LicenseKind
    {
        Trial,
        Basic,
        Professional,
        Standard,
        Ultimate,
        Expired,
        Hardware,
        LicenseKeyAndEulaAvailable
    }
}
