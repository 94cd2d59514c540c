/*
 * Requests adding a reference to Component, with an optional hint path and specific-version flag.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class AddReferenceAction : ConversionAction
  {
    public Component Component { get; set; }

    public string HintPath { get; set; }

    public bool SpecificVersion { get; set; }

    public AddReferenceAction(Component component)
    {
      Component = component;
    }
  }
}
