/*
 * Examines a loaded MSBuild project and returns, without changing it, the conversion actions that
 * ActionExecutor later applies. Inspect runs four checks in order: the DontImportPostSharp
 * property, the SkipPostSharp property, assembly references and the targets import, appending
 * every check's actions to one result. The project kind decides whether SkipPostSharp is added or
 * removed and whether the targets import is added. Environment supplies the product directory and
 * version used for hint paths, the import path and the added reference.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Build.Construction;
using Lanlafen.ProjectTool.Model;
using Lanlafen.ProjectTool.Model.Actions;
using Microsoft.Build.Evaluation;
using Environment = Lanlafen.ProjectTool.Model.Environment;

namespace Lanlafen.ProjectTool.Services
{
  public class ProjectInspector
  {
    private const string DontImportPostSharpPropertyName = "DontImportPostSharp";
    private const string SkipPostSharpPropertyName = "SkipPostSharp";

    /// <summary>
    /// Components are matched by simple name only; Lanlafen.Orm is in both lists, so an existing
    /// reference to it is replaced by one at the product version.
    /// </summary>
    private readonly List<Component> componentsToRemove;
    private readonly List<Component> componentsToAdd;

    public Environment Environment { get; private set; }

    public ProjectInspectionResult Inspect(Project project, ProjectKind kind = ProjectKind.DomainModel)
    {
      var result = new ProjectInspectionResult(project);
      result.Actions.AddRange(InspectDontImportPostSharpProperties(project, kind));
      result.Actions.AddRange(InspectSkipPostSharpProperties(project, kind));
      result.Actions.AddRange(InspectReferences(project, kind));
      result.Actions.AddRange(InspectImports(project, kind));
      return result;
    }

    #region Helpers

    private IEnumerable<ConversionAction> InspectDontImportPostSharpProperties(Project project, ProjectKind kind)
    {
      // Names are compared lower-cased across every property group, conditional ones included, so
      // any existing definition, whatever its casing or condition, suppresses the addition.
      var propertyName = DontImportPostSharpPropertyName.ToLower();
      foreach (var propertyGroup in project.Xml.PropertyGroups) {
        foreach (var property in propertyGroup.Properties) {
          if (property.Name.ToLower()==propertyName) {
            yield break;
          }
        }
      }
      yield return new AddPropertyAction(DontImportPostSharpPropertyName, "True");
    }

    private IEnumerable<ConversionAction> InspectSkipPostSharpProperties(Project project, ProjectKind kind)
    {
      var propertyName = SkipPostSharpPropertyName.ToLower();
      // Projects that are not domain models get SkipPostSharp=True unless it is already defined;
      // domain-model projects get one removal if it is defined anywhere.
      if (kind!=ProjectKind.DomainModel) {
        foreach (var propertyGroup in project.Xml.PropertyGroups) {
          foreach (var property in propertyGroup.Properties) {
            if (property.Name.ToLower()==propertyName) {
              yield break;
            }
          }
        }
        yield return new AddPropertyAction(SkipPostSharpPropertyName, "True");
      }
      else {
        foreach (var propertyGroup in project.Xml.PropertyGroups) {
          foreach (var property in propertyGroup.Properties) {
            if (property.Name.ToLower()==propertyName) {
              yield return new RemovePropertyAction(SkipPostSharpPropertyName);
              yield break;
            }
          }
        }
      }
    }

    private IEnumerable<ConversionAction> InspectReferences(Project project, ProjectKind kind)
    {
      var actions = new List<ConversionAction>();
      var references = project.GetItems("Reference");
      foreach (var reference in references) {
        // AssemblyName parses the Include text, so a bare "Lanlafen.Core" and a full strong name
        // both yield the simple name compared below.
        var assemblyName = new AssemblyName(reference.EvaluatedInclude);
        if (componentsToRemove.Any(c => c.Name==assemblyName.Name)) {
          // FullName is set to the exact Include text so the executor's lookup by evaluated
          // Include finds this item.
          var component = new Component(assemblyName.Name) {
            Version = assemblyName.Version,
            FullName = reference.EvaluatedInclude
          };
          actions.Add(new RemoveReferenceAction(component));
        }
      }
      // Only a TargetFrameworkVersion of exactly "v3.5" selects the Net35 folder; any other value,
      // empty included, uses Net40.
      var libDirectory = @"Lib\Net40\";
      var targetFrameworkVersion = project.GetPropertyValue("TargetFrameworkVersion");
      if (targetFrameworkVersion=="v3.5")
        libDirectory = @"Lib\Net35\";
      foreach (var component in componentsToAdd) {
        var action = new AddReferenceAction(component)
          {
            SpecificVersion = true,
          };
        if (!string.IsNullOrEmpty(Environment.ProductDirectory)) {
          // Example: project C:\Work\App\App.csproj and product directory C:\Tools\Prod give the
          // hint path ..\..\Tools\Prod\Lib\Net40\Lanlafen.Orm.dll.
          var root = new System.Uri(project.FullPath);
          var componentFullPath = Path.Combine(Environment.ProductDirectory, libDirectory + component.Name + ".dll");
          var path = root.MakeRelativeUri(new System.Uri(componentFullPath));
          // Uri produces escaped text with forward slashes; project files expect plain text with
          // backslashes.
          action.HintPath = System.Uri.UnescapeDataString(path.ToString()).Replace('/', '\\');
        }
        actions.Add(action);
      }
      return actions;
    }

    private IEnumerable<ConversionAction> InspectImports(Project project, ProjectKind kind)
    {
      var actions = new List<ConversionAction>();
      foreach (var import in project.Imports) {
        // Any import whose resolved path contains the targets file name, compared
        // case-sensitively, is removed, whatever directory it came from.
        if (import.ImportedProject.FullPath.Contains(Environment.TargetsFileName)) {
          actions.Add(new RemoveImportAction() {
            ProjectPath = import.ImportedProject.FullPath
          });
        }
      }
      // Only domain-model projects get a new import, and only when both the product directory and
      // the project path are known.
      if (kind!=ProjectKind.DomainModel)
        return actions;
      if (string.IsNullOrEmpty(Environment.ProductDirectory))
        return actions;
      if (string.IsNullOrEmpty(project.FullPath))
        return actions;

      var root = new System.Uri(project.FullPath);
      var targetsFilePath = Path.Combine(Environment.ProductDirectory, Environment.TargetsFileName);
      // The import path is made relative to the project file, as hint paths are, e.g.
      // ..\..\Tools\Prod\ followed by the targets file name.
      var importPath = root.MakeRelativeUri(new System.Uri(targetsFilePath));
      actions.Add(new AddImportAction() {
        ProjectPath = System.Uri.UnescapeDataString(importPath.ToString()).Replace('/', '\\')
      });
      return actions;
    }

    #endregion

    public ProjectInspector(Environment environment)
    {
      Environment = environment;
      // Removal entries carry only a name; version and token stay unset because InspectReferences
      // compares Name alone.
      componentsToRemove = new List<Component> {
        new Component("PostSharp"),
        new Component("Lanlafen.Core.Aspects"),
        new Component("Lanlafen.Integrity"),
        new Component("Lanlafen.Modelling"),
        new Component("Lanlafen.Indexing"),
        new Component("Lanlafen.Sql"),
        new Component("Lanlafen.Sql.All"),
        new Component("Lanlafen.Storage"),
        new Component("Lanlafen.Storage.All"),
        new Component("Lanlafen.Storage.Model"),
        new Component("Lanlafen.Storage.Rse"),
        new Component("Lanlafen.Core"),
        new Component("Lanlafen.Aspects"),
        new Component("Lanlafen.Orm")
      };
      componentsToAdd = new List<Component> {
        new Component("Lanlafen.Orm") {
          // The added reference takes the tool's own assembly version from Environment, so its
          // full name carries that version.
          Version = environment.ProductVersion,
          PublicKeyToken = "93a6c53d77a5296c"
        }
      };
    }
  }
}
