/*
 * Loads a project file from disk into an MSBuild Project and reports either the project or a
 * failure message. Load first checks the file exists, then TryLoadProject reads it, drops every
 * line mentioning the product targets file so that import isn't evaluated, parses the remaining
 * text from memory and assigns the original path to the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Build.Evaluation;
using Microsoft.Build.Exceptions;
using Environment = Lanlafen.ProjectTool.Model.Environment;

namespace Lanlafen.ProjectTool.Services
{
  public class ProjectLoader
  {
    public Environment Environment { get; private set; }

    public ProjectLoadResult Load(string path)
    {
      var result = new ProjectLoadResult();

      // A missing file returns IsLoaded false with a message and no Project.
      if (!File.Exists(path)) {
        result.Message = "Project file is not found";
        return result;
      }

      Exception exception;
      var project = TryLoadProject(path, out exception);
      if (project!=null) {
        result.Project = project;
        result.IsLoaded = true;
        return result;
      }
      if (exception!=null)
        result.Message = exception.Message;
      return result;
    }

    private static Project TryLoadProject(string path, out Exception ex)
    {
      ex = null;
      var lines = File.ReadAllLines(path);
      // Filtering works on whole lines: any line containing the file name is dropped, whatever
      // else it holds, and the rest are rejoined with newlines.
      var xml = string.Join(System.Environment.NewLine, lines.Where(l => !l.Contains(Environment.TargetsFileName)).ToArray());
      try {
        var reader = XmlReader.Create(new StringReader(xml));
        // A project loaded earlier from the same file is unloaded, as two can't share a path.
        foreach (var loaded in ProjectCollection.GlobalProjectCollection.GetLoadedProjects(path).ToList())
          ProjectCollection.GlobalProjectCollection.UnloadProject(loaded);
        var project = new Project(reader) {
          FullPath = path
        };
        return project;
      }
      catch (InvalidProjectFileException e) {
        ex = e;
        return null;
      }
    }

    public ProjectLoader(Environment environment)
    {
      Environment = environment;
    }
  }
}
