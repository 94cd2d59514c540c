namespace ActivationService
{
  public abstract class ActivationResponseBase
  {
    public string ErrorText { get; private set; }

    protected ActivationResponseBase(string errorText)
    {
      ErrorText = errorText;
    }
  }
}
