/*
 * Requests removing the import whose resolved file path equals ProjectPath.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class RemoveImportAction: ConversionAction
  {
    public string ProjectPath { get; set; }
  }
}
