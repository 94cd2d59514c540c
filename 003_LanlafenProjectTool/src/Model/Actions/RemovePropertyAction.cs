/*
 * Requests removing the project property with the given name.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class RemovePropertyAction: ConversionAction
  {
    public string Name { get; set; }

    public RemovePropertyAction(string name)
    {
      Name = name;
    }
  }
}
