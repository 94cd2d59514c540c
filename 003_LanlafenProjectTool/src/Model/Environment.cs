using System.IO;
using System.Reflection;

namespace Lanlafen.ProjectTool.Model
{
  /// <summary>
  /// Holds product version, install directory and targets location used when planning and applying
  /// actions.
  /// </summary>
  public class Environment
  {
    private const string TargetsFilePathTemplate = @"$(MSBuildExtensionsPath)\DataObjects.Net\v{0}\{1}";
    public const string TargetsFileName = "DataObjects.Net.targets";

    public string TargetsFilePath { get; set; }

    public System.Version ProductVersion { get; set; }

    public string ProductDirectory { get; set; }

    public Environment()
    {
      // The product version is the running tool's own assembly version.
      ProductVersion = Assembly.GetExecutingAssembly().GetName().Version;
      // The tool runs from the product's install directory, which holds Lib\ and the targets file.
      ProductDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }
  }
}
