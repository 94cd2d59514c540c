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

    public ActivationResult(bool? isValid, string message, string userKey)
      : base(userKey)
    {
      IsValid = isValid;
      // The message argument is stored as LatestVersion; the result keeps no separate message
      // text.
      LatestVersion = message;
    }
  }
}
