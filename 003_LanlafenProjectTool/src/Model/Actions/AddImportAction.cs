/*
 * Requests adding an import of the project file at ProjectPath.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class AddImportAction: ConversionAction
  {
    public string ProjectPath { get; set; }
  }
}
