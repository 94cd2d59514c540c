// Stand-in for the weaver host (Lanlafen.Orm.Weaver), the product's build-time program that
// creates the license stage and runs it on the assembly it processes. Only the members the stage
// calls are here; Mono.Cecil is the real package.
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace Lanlafen.Orm.Weaver
{
  public enum ActionResult
  {
    Success,
    Failure
  }

  public enum MessageCode
  {
    ErrorLicenseIsInvalid,
    ErrorSubscriptionExpired,
    ErrorEntityLimitIsExceeded
  }

  public enum PersistentTypeKind
  {
    Entity,
    Structure
  }

  public class TypeInfo
  {
    public PersistentTypeKind Kind { get; set; }
  }

  public abstract class ProcessorStage
  {
    public abstract ActionResult Execute(ProcessorContext context);
  }

  /// <summary>
  /// Keeps what the stages log, in order.
  /// </summary>
  public class MessageLogger
  {
    public readonly List<string> Messages = new List<string>();

    public void Write(MessageCode code, string text = null)
    {
      Messages.Add(text == null ? code.ToString() : code + ": " + text);
    }
  }

  public class ReferenceRegistry
  {
    public AssemblyNameReference OrmAssembly { get; set; }
  }

  public class ProcessorContext
  {
    public string ApplicationDirectory { get; set; }
    public ModuleDefinition TargetModule { get; set; }
    public IAssemblyResolver AssemblyResolver { get; set; }
    public ReferenceRegistry References { get; set; }
    public List<TypeInfo> PersistentTypes { get; set; }
    public MessageLogger Logger { get; set; }
  }

  public static class WellKnown
  {
    public const string LanlafenPublicKeyToken = "93a6c53d77a5296c";
  }

  public static class Extensions
  {
    public static string GetPublicKeyTokenText(this AssemblyNameReference reference)
    {
      return BitConverter.ToString(reference.PublicKeyToken ?? new byte[0]).Replace("-", "").ToLowerInvariant();
    }

    public static bool HasReferenceTo(this ModuleDefinition module, string assemblyName, string publicKeyToken)
    {
      return module.AssemblyReferences.Any(r => r.Name == assemblyName && r.GetPublicKeyTokenText() == publicKeyToken);
    }
  }
}
