/*
 * Applies the inspector's conversion actions to an MSBuild project in memory, grouped by kind in a
 * fixed order: property removals, property additions, reference removals, reference additions,
 * import removals, then import additions. Each group is filtered from the one sequence with
 * OfType, so the input is enumerated six times. Removals run before additions, so an old reference
 * to a component that is also added, such as Lanlafen.Orm, is gone before the new one is written.
 * Nothing here saves the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Build.Construction;
using Lanlafen.ProjectTool.Model.Actions;
using Microsoft.Build.Evaluation;
using Environment = Lanlafen.ProjectTool.Model.Environment;

namespace Lanlafen.ProjectTool.Services
{
  public class ActionExecutor
  {
    public Environment Environment { get; private set; }

    public void Execute(Project project, IEnumerable<ConversionAction> actions)
    {
      Execute(project, actions.OfType<RemovePropertyAction>());
      Execute(project, actions.OfType<AddPropertyAction>());
      Execute(project, actions.OfType<RemoveReferenceAction>());
      Execute(project, actions.OfType<AddReferenceAction>());
      Execute(project, actions.OfType<RemoveImportAction>());
      Execute(project, actions.OfType<AddImportAction>());
    }

    private void Execute(Project project, IEnumerable<RemovePropertyAction> actions)
    {
      foreach (var action in actions) {
        // GetProperty returns null for a name that is defined only under a false condition, which
        // RemoveProperty does not accept; such a definition has no effect and stays.
        var property = project.GetProperty(action.Name);
        if (property!=null)
          project.RemoveProperty(property);
      }
    }

    private void Execute(Project project, IEnumerable<AddPropertyAction> actions)
    {
      // Every new property goes into the first property group, which is created only when the
      // project has none.
      if (project.Xml.PropertyGroups.Count==0)
        project.Xml.AddPropertyGroup();
      foreach (var action in actions) {
        project.Xml.PropertyGroups.First().AddProperty(action.Name, action.Value);
      }
    }

    private void Execute(Project project, IEnumerable<RemoveReferenceAction> actions)
    {
      // References are indexed by evaluated Include text once, before any removal; the inspector
      // sets each removal's FullName to that exact text, so the lookup matches.
      var references = project
        .GetItems("Reference")
        .ToDictionary(
          r => r.EvaluatedInclude);
      foreach (var action in actions) {
        ProjectItem reference;
        if (references.TryGetValue(action.Component.FullName, out reference))
          project.RemoveItem(reference);
      }
    }

    private void Execute(Project project, IEnumerable<AddReferenceAction> actions)
    {
      if (project.Xml.ItemGroups.Count==0)
        project.Xml.AddItemGroup();
      // All added references go into the first item group, which may hold other item types; one is
      // created if the project has none.
      var itemGroup = project.Xml.ItemGroups.First();
      foreach (var action in actions) {
        var item = itemGroup
          .AddItem("Reference", action.Component.FullName);
        item.AddMetadata("SpecificVersion", "True");
        if (!string.IsNullOrEmpty(Environment.ProductDirectory)) {
          item.AddMetadata("HintPath", action.HintPath);
        }
      }
    }

    private void Execute(Project project, IEnumerable<RemoveImportAction> actions)
    {
      foreach (var action in actions) {
        // Imports are matched by the resolved path of the imported file, and the top-level element
        // that performs the import is removed from the XML.
        var import = project.Imports.FirstOrDefault(i => i.ImportedProject.FullPath==action.ProjectPath);
        var child = project.Xml.Children.FirstOrDefault(c => c==import.ImportingElement);
        if (child!=null)
          project.Xml.RemoveChild(child);
      }
    }

    private void Execute(Project project, IEnumerable<AddImportAction> actions)
    {
      foreach (var action in actions) {
        // The path is written as given; InspectImports makes it relative to the project file with
        // backslashes.
        project.Xml.AddImport(action.ProjectPath);
      }
    }

    public ActionExecutor(Environment environment)
    {
      Environment = environment;
    }
  }
}
