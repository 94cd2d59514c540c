namespace Lanlafen.ProjectTool.Model
{
  /// <summary>
  /// A domain-model project is woven and gets the targets import; any other project only skips
  /// the weaver.
  /// </summary>
  public enum ProjectKind
  {
    /// <summary>
    /// Listed first, so it is the value a new view model's Kind starts with.
    /// </summary>
    DomainModel,
    Other
  }
}
