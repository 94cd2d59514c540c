namespace Lanlafen.Orm.LicenseManager
{
  /// <summary>
  /// Switch names (without the leading '/') and the command names the command switch takes.
  /// </summary>
  internal static class CommandLineKeySet
  {
    /// <summary>
    /// These values are the switch text typed on the command line, so renaming one changes what
    /// must be typed.
    /// </summary>
    public const string Commandkey = "command";
    public const string CompanyIdentifierkey = "companyId";
    public const string FeaturesToActivateKey = "features";
    public const string PathToLicenceFileKey = "path";
    public const string PayloadKey = "payload";
    public const string PartnerIdentifierKey = "partnerId";

    /// <summary>
    /// These are the values the command switch accepts.
    /// </summary>
    internal static class CommandsValueKeySet
    {
      public const string ActivationRequestCommand = "activationRequest";
      public const string ActivateCommand = "activate";
      public const string ActivateTrialCommand = "activateTrial";
      public const string ResetLicenseCommand = "resetLicense";
    }
  }
}
