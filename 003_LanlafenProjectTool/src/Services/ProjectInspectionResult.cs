/*
 * Pairs a project with the conversion actions found for it; the list starts empty and the
 * inspector appends to it in check order.
 */
using System.Collections.Generic;
using Lanlafen.ProjectTool.Model.Actions;
using Microsoft.Build.Evaluation;

namespace Lanlafen.ProjectTool.Services
{
  public class ProjectInspectionResult
  {
    public Project Project { get; private set; }

    public List<ConversionAction> Actions { get; private set; }

    public ProjectInspectionResult(Project project)
    {
      Project = project;
      Actions = new List<ConversionAction>();
    }
  }
}
