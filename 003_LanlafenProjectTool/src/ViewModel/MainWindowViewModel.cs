using System;
using System.Windows;
using System.Windows.Input;
using Lanlafen.ProjectTool.Model;
using Lanlafen.ProjectTool.Services;
using Environment = Lanlafen.ProjectTool.Model.Environment;

namespace Lanlafen.ProjectTool.ViewModel
{
  /// <summary>
  /// Joins the window to the loader, inspector and executor, which share one environment.
  /// </summary>
  public class MainWindowViewModel
  {
    private readonly ProjectLoader loader;
    private readonly ProjectInspector inspector;
    private readonly ActionExecutor executor;

    public Environment Environment { get; private set; }

    public string ProjectPath { get; set; }

    public ProjectKind Kind { get; set; }

    /// <summary>
    /// Enum.GetValues returns the members in value order, so DomainModel comes first.
    /// </summary>
    public Array Kinds
    {
      get { return Enum.GetValues(typeof (ProjectKind)); }
    }

    public ICommand ConvertCommand { get; private set; }

    /// <summary>
    /// Loads, inspects, executes the actions and saves the project file in place.
    /// </summary>
    private void Convert(object parameter)
    {
      var loadResult = loader.Load(ProjectPath);
      if (!loadResult.IsLoaded) {
        MessageBox.Show(loadResult.Message);
        return;
      }
      // This is reached only after a successful load; a failed load shows its message and leaves
      // the file untouched.
      var inspectionResult = inspector.Inspect(loadResult.Project, Kind);
      executor.Execute(inspectionResult.Project, inspectionResult.Actions);
      // The file is saved even when the inspection produced no actions.
      inspectionResult.Project.Save();
    }

    public MainWindowViewModel()
    {
      // The environment is made first so the same instance can be handed to all three services.
      Environment = new Environment();
      loader = new ProjectLoader(Environment);
      inspector = new ProjectInspector(Environment);
      executor = new ActionExecutor(Environment);
      ConvertCommand = new RelayCommand(Convert);
    }
  }
}
