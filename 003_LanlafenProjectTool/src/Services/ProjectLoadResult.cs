/*
 * Holds the outcome of loading a project file, or why loading failed.
 */
using Microsoft.Build.Evaluation;

namespace Lanlafen.ProjectTool.Services
{
  public class ProjectLoadResult
  {
    public Project Project { get; set; }

    public string Message { get; set; }

    public bool IsLoaded { get; set; }
  }
}
