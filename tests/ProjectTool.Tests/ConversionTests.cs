using System.IO;
using System.Runtime.CompilerServices;
using Lanlafen.ProjectTool.Model;
using Lanlafen.ProjectTool.Services;
using Microsoft.Build.Locator;
using Xunit;
using Environment = Lanlafen.ProjectTool.Model.Environment;

namespace Lanlafen.ProjectTool.Tests
{
  public class ConversionTests
  {
    /// <summary>
    /// Runs before any test in the module, so MSBuild is registered before the first
    /// Microsoft.Build type is loaded. Registering after that point fails.
    /// </summary>
    [ModuleInitializer]
    internal static void FindMSBuild()
    {
      MSBuildLocator.RegisterDefaults();
    }

    /// <summary>
    /// The other tests make their inputs with Replace on this text, so the exact SkipPostSharp
    /// element is part of their setup.
    /// </summary>
    private static readonly string OldProject = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Project ToolsVersion=""4.0"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup>
    <AssemblyName>Model</AssemblyName>
    <SkipPostSharp>True</SkipPostSharp>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include=""PostSharp, Version=1.5.0.0, Culture=neutral, PublicKeyToken=b13fd38b8f9c99d7"" />
    <Reference Include=""Lanlafen.Storage"" />
    <Reference Include=""System"" />
  </ItemGroup>
  <Import Project=""$(MSBuildExtensionsPath)\Lanlafen\" + Environment.TargetsFileName + @""" />
</Project>";

    private static string WriteProject(string text)
    {
      // Each call gets a new random name, so tests never share a project file.
      var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csproj");
      File.WriteAllText(path, text);
      return path;
    }

    // The services are called in the order MainWindowViewModel's command calls them.
    private static string Convert(string path, ProjectKind kind, Environment environment = null)
    {
      environment = environment ?? new Environment();
      var loadResult = new ProjectLoader(environment).Load(path);
      Assert.True(loadResult.IsLoaded, loadResult.Message);
      // The targets import must already be gone after loading. Where it shows up in the result,
      // the later steps wrote it again.
      Assert.DoesNotContain(Environment.TargetsFileName, loadResult.Project.Xml.RawXml);
      var inspectionResult = new ProjectInspector(environment).Inspect(loadResult.Project, kind);
      new ActionExecutor(environment).Execute(inspectionResult.Project, inspectionResult.Actions);
      // Save writes back to the same path, so the text read next is the converted project.
      inspectionResult.Project.Save();
      return File.ReadAllText(path);
    }

    [Fact]
    public void DomainModelProjectIsConverted()
    {
      var text = Convert(WriteProject(OldProject), ProjectKind.DomainModel);
      Assert.Contains("<DontImportPostSharp>True</DontImportPostSharp>", text);
      Assert.DoesNotContain("SkipPostSharp", text);
      Assert.DoesNotContain("PostSharp, Version", text);
      Assert.DoesNotContain("\"Lanlafen.Storage\"", text);
      Assert.Contains("<Reference Include=\"System\" />", text);
      Assert.Contains("Lanlafen.Orm, Version=", text);
      Assert.Contains("PublicKeyToken=93a6c53d77a5296c", text);
      Assert.Contains("<SpecificVersion>True</SpecificVersion>", text);
      Assert.Matches("<HintPath>.*Lanlafen.Orm.dll</HintPath>", text);
      // The import has to be the last element before the closing Project tag.
      Assert.Matches("<Import Project=\".*" + Environment.TargetsFileName + "\" />\\s*</Project>", text);
    }

    [Fact]
    public void PathsWithASpaceAreWrittenPlainAndTheProjectOpensAgain()
    {
      // A product folder with a space checks that paths are written as plain text and stay
      // loadable.
      var environment = new Environment { ProductDirectory = Path.Combine(Path.GetTempPath(), "Program Files") };
      var path = WriteProject(OldProject);
      var text = Convert(path, ProjectKind.DomainModel, environment);
      Assert.Contains(@"Program Files\Lib\Net40\Lanlafen.Orm.dll</HintPath>", text);
      Assert.Contains(@"Program Files\" + Environment.TargetsFileName + "\" />", text);
      Assert.True(new ProjectLoader(environment).Load(path).IsLoaded);
    }

    [Fact]
    public void SkipPostSharpUnderAFalseConditionDoesNotStopTheConversion()
    {
      // Nothing sets Configuration to Release, so the condition is false and the property doesn't
      // block conversion.
      var text = Convert(WriteProject(OldProject.Replace("<SkipPostSharp>", "<SkipPostSharp Condition=\"'$(Configuration)'=='Release'\">")), ProjectKind.DomainModel);
      Assert.Contains("Lanlafen.Orm, Version=", text);
    }

    [Fact]
    public void OtherProjectSkipsPostSharp()
    {
      // With the property removed first, the True value in the result can only come from the
      // conversion.
      var text = Convert(WriteProject(OldProject.Replace("<SkipPostSharp>True</SkipPostSharp>", "")), ProjectKind.Other);
      Assert.Contains("<SkipPostSharp>True</SkipPostSharp>", text);
      Assert.Contains("<DontImportPostSharp>True</DontImportPostSharp>", text);
      Assert.Contains("Lanlafen.Orm, Version=", text);
      Assert.DoesNotContain("<Import", text);
    }

    [Fact]
    public void MissingOrInvalidProjectIsReported()
    {
      var loader = new ProjectLoader(new Environment());
      var missing = loader.Load(Path.Combine(Path.GetTempPath(), "missing.csproj"));
      Assert.False(missing.IsLoaded);
      Assert.Equal("Project file is not found", missing.Message);
      // An unclosed element makes the file unreadable; the loader must report this instead of
      // throwing.
      var invalid = loader.Load(WriteProject("<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><Target>"));
      Assert.False(invalid.IsLoaded);
      Assert.Null(invalid.Project);
      Assert.False(string.IsNullOrEmpty(invalid.Message));
    }
  }
}
