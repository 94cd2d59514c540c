/*
 * Requests removing the reference whose Include equals the component's full name.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class RemoveReferenceAction: ConversionAction
  {
    public Component Component { get; set; }

    public RemoveReferenceAction(Component component)
    {
      Component = component;
    }
  }
}
