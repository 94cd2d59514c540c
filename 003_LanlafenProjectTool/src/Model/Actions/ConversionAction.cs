/*
 * Common base that lets all kinds of conversion action share one list.
 */
namespace Lanlafen.ProjectTool.Model.Actions
{
  public class ConversionAction
  {
  }
}
