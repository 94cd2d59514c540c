namespace ActivationService
{
  public sealed class ActivationResult :
    ActivationResponseBase
  {
    private bool? isValid;
    private string latestVersion;

    public bool? IsValid {
      get { return isValid; }
      private set { isValid = value; }
    }

    public string LatestVersion {
      get { return latestVersion; }
      private set { latestVersion = value; }
    }

    public ActivationResult(bool? isValid, string latestVersion, string errorText)
      : base(errorText)
    {
      IsValid = isValid;
      LatestVersion = latestVersion;
    }
  }
}
