using System;
using System.IO;
using System.Linq;
using Lanlafen.Orm.Weaver;
using Mono.Cecil;

namespace WeaverRun
{
  /// <summary>
  /// Does the weaver's part for the license stage, and no more: reads the target assembly, builds
  /// the context, creates the stage and runs it, then prints the result and the logged messages.
  /// </summary>
  public static class Program
  {
    public static int Main(string[] args)
    {
      // args[0] is the target assembly; with no argument this throws before anything is read.
      var targetPath = Path.GetFullPath(args[0]);
      var resolver = new DefaultAssemblyResolver();
      // The target's own folder is searched so its references resolve while the module is read.
      resolver.AddSearchDirectory(Path.GetDirectoryName(targetPath));
      var module = ModuleDefinition.ReadModule(targetPath, new ReaderParameters {AssemblyResolver = resolver});
      var context = new ProcessorContext {
        ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory,
        TargetModule = module,
        AssemblyResolver = resolver,
        References = new ReferenceRegistry {OrmAssembly = module.AssemblyReferences.FirstOrDefault(r => r.Name == "Lanlafen.Orm")},
        // The persistent types are the target's classes that derive from the ORM's Entity or
        // Structure.
        PersistentTypes = module.Types
          .Where(t => t.BaseType != null && (t.BaseType.Name == "Entity" || t.BaseType.Name == "Structure"))
          .Select(t => new TypeInfo {Kind = t.BaseType.Name == "Entity" ? PersistentTypeKind.Entity : PersistentTypeKind.Structure})
          .ToList(),
        Logger = new MessageLogger()
      };
      // The weaver finds its stages in the plug-in assembly and creates them itself.
      var stageType = typeof (ProcessorStage).Assembly.GetType("WeaverLicensing.AssemblyValidationStage");
      // Passing true lets a non-public constructor be used.
      var stage = (ProcessorStage) Activator.CreateInstance(stageType, true);
      var result = stage.Execute(context);
      Console.WriteLine(result);
      foreach (var message in context.Logger.Messages)
        Console.WriteLine(message);
      // The exit code is 0 only for Success and 1 otherwise, so a calling script can test it.
      return result == ActionResult.Success ? 0 : 1;
    }
  }
}
