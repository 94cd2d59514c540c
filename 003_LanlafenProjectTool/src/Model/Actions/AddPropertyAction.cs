/*
 * Requests adding a property with the given name and value to the project.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class AddPropertyAction : ConversionAction
  {
    public string Name { get; set; }

    public string Value { get; set; }

    public AddPropertyAction(string name, string value)
    {
      Name = name;
      Value = value;
    }
  }
}
