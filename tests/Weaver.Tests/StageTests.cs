using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lanlafen.Orm.Weaver;
using LicensingModels;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;
using TypeAttributes = Mono.Cecil.TypeAttributes;
using MethodAttributes = Mono.Cecil.MethodAttributes;
using TypeInfo = Lanlafen.Orm.Weaver.TypeInfo;

namespace Weaver.Tests
{
  public class StageTests
  {
    /// <summary>
    /// Computed from the real temp path when the type initializes, before TMPDIR is pointed into
    /// it.
    /// </summary>
    private static readonly string Work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// Vendor assemblies are recognised by this public key token, whatever their name.
    /// </summary>
    private static readonly byte[] VendorToken = {0x93, 0xa6, 0xc5, 0x3d, 0x77, 0xa5, 0x29, 0x6c};

    // The license stamp lives in the temp folder; this run keeps its own.
    [ModuleInitializer]
    internal static void UseOwnTempFolder()
    {
      Directory.CreateDirectory(Work);
      // Path.GetTempPath reads TMPDIR on Unix, so the weaver's stamp files land in this run's
      // folder.
      Environment.SetEnvironmentVariable("TMPDIR", Work);
    }

    // The ORM assembly carries its build info as an attribute named by the hidden string 456; its
    // date is read from the last three characters with the hidden format "306".
    private static AssemblyNameReference WriteOrm(string directory, string buildInfo)
    {
      var orm = AssemblyDefinition.CreateAssembly(new AssemblyNameDefinition("Lanlafen.Orm", new Version(1, 0)), "Lanlafen.Orm", ModuleKind.Dll);
      var module = orm.MainModule;
      var attributeType = new TypeDefinition("", "456", TypeAttributes.Public, module.ImportReference(typeof (Attribute)));
      var constructor = new MethodDefinition(".ctor", MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, module.TypeSystem.Void);
      constructor.Parameters.Add(new ParameterDefinition(module.TypeSystem.String));
      constructor.Body.GetILProcessor().Emit(OpCodes.Ret);
      attributeType.Methods.Add(constructor);
      module.Types.Add(attributeType);
      var attribute = new CustomAttribute(constructor);
      attribute.ConstructorArguments.Add(new CustomAttributeArgument(module.TypeSystem.String, buildInfo));
      orm.CustomAttributes.Add(attribute);
      orm.Write(Path.Combine(directory, "Lanlafen.Orm.dll"));
      return new AssemblyNameReference("Lanlafen.Orm", new Version(1, 0));
    }

    private static ModuleDefinition MakeTarget(int entities, params AssemblyNameReference[] references)
    {
      var name = new AssemblyNameDefinition("Model", new Version(1, 0));
      var module = AssemblyDefinition.CreateAssembly(name, "Model", ModuleKind.Dll).MainModule;
      foreach (var reference in references)
        module.AssemblyReferences.Add(reference);
      // Null when the ORM isn't referenced, which leaves the Entity base type without a scope.
      var orm = references.FirstOrDefault(r => r.Name == "Lanlafen.Orm");
      for (var i = 0; i < entities; i++)
        module.Types.Add(new TypeDefinition("Model", "Entity" + i, TypeAttributes.Public, new TypeReference("Lanlafen.Orm", "Entity", module, orm)));
      return module;
    }

    private static string WriteTarget(ModuleDefinition module)
    {
      // Each target gets its own folder, so an ORM written beside it never overwrites another
      // test's copy.
      var directory = Directory.CreateDirectory(Path.Combine(Work, Path.GetRandomFileName())).FullName;
      var path = Path.Combine(directory, "Model.dll");
      module.Assembly.Write(path);
      return path;
    }

    private static int RunWeaver(string target, out string output)
    {
      var writer = new StringWriter();
      var console = Console.Out;
      // Main reports its result on the console. The writer is restored in finally even when Main
      // throws.
      Console.SetOut(writer);
      try {
        return WeaverRun.Program.Main(new[] {target});
      }
      finally {
        Console.SetOut(console);
        output = writer.ToString();
      }
    }

    [Fact]
    public void StageChecksTheTrialLicenseAndSucceeds()
    {
      var target = MakeTarget(3, new AssemblyNameReference("Lanlafen.Orm", new Version(1, 0)));
      var path = WriteTarget(target);
      WriteOrm(Path.GetDirectoryName(path), "build 306");
      var stamp = Path.Combine(Work, "2018");
      // Deleting the stamp first means the assertion below only passes if this run created it.
      File.Delete(stamp);
      string output;
      Assert.Equal(0, RunWeaver(path, out output));
      Assert.Equal("Success", output.Trim());
      // The trial was valid but outdated, so it was checked with the service and stamped.
      Assert.True(File.Exists(stamp));
    }

    [Fact]
    public void VendorAssembliesSkipTheLicenseCheck()
    {
      // Neither target references the ORM, so a license check would throw on its subscription.
      string output;
      // This assembly carries the vendor token but is not the ORM, so only the vendor rule can let
      // it pass.
      var referencing = MakeTarget(0, new AssemblyNameReference("182", new Version(1, 0)) {PublicKeyToken = VendorToken});
      Assert.Equal(0, RunWeaver(WriteTarget(referencing), out output));
      Assert.Equal("Success", output.Trim());
      // No key of the vendor's is at hand to sign with, so its own assembly is checked in memory.
      var signed = MakeTarget(0);
      signed.Assembly.Name.PublicKeyToken = VendorToken;
      Assert.True((bool) Call("IsVendorAssembly", MakeContext(signed)));
      Assert.False((bool) Call("IsVendorAssembly", MakeContext(MakeTarget(0))));
    }

    [Fact]
    public void StageIsRefusedWhenTheEvaluationIsOver()
    {
      var home = Path.Combine(Work, Path.GetRandomFileName());
      // With HOME replaced and XDG_DATA_HOME removed, the data folder resolves to
      // HOME/.local/share. The evaluation file must sit there.
      var evaluation = Directory.CreateDirectory(Path.Combine(home, ".local", "share", "Checksums")).FullName;
      var firstRun = DateTime.UtcNow.AddDays(-40).ToString("o");
      // Both recorded runs lie 40 days back, beyond the evaluation period, so the weaver has to
      // refuse.
      File.WriteAllLines(Path.Combine(evaluation, "evaluation"), new[] {firstRun, firstRun});
      // A child process keeps the HOME change out of this test process.
      var start = new ProcessStartInfo("dotnet", typeof (WeaverRun.Program).Assembly.Location + " " + WriteTarget(MakeTarget(0))) {
        RedirectStandardError = true,
        RedirectStandardOutput = true
      };
      start.Environment["HOME"] = home;
      start.Environment.Remove("XDG_DATA_HOME");
      using (var process = Process.Start(start)) {
        // Standard error is read to the end before waiting, so a full pipe cannot stall the child.
        var error = process.StandardError.ReadToEnd();
        Assert.True(process.WaitForExit(60000));
        Assert.NotEqual(0, process.ExitCode);
        Assert.Contains("LicenseException", error);
      }
    }

    // The rules behind Execute, called as Execute calls them, with license states the stand-in
    // table can't produce through the loader.
    private static object Call(string rule, params object[] arguments)
    {
      var type = typeof (ProcessorStage).Assembly.GetType("WeaverLicensing.AssemblyValidationStage");
      // True allows the non-public constructor.
      var stage = Activator.CreateInstance(type, true);
      return type.GetMethod(rule, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stage, arguments);
    }

    private static ProcessorContext MakeContext(ModuleDefinition target, string ormDirectory = null, string buildInfo = null)
    {
      var resolver = new DefaultAssemblyResolver();
      AssemblyNameReference orm = null;
      if (ormDirectory != null) {
        // The ORM goes into the resolver's search path, so the stage can read its build info.
        orm = WriteOrm(ormDirectory, buildInfo);
        resolver.AddSearchDirectory(ormDirectory);
      }
      return new ProcessorContext {
        ApplicationDirectory = Work,
        TargetModule = target,
        AssemblyResolver = resolver,
        References = new ReferenceRegistry {OrmAssembly = orm},
        PersistentTypes = new List<TypeInfo>(),
        Logger = new MessageLogger()
      };
    }

    [Fact]
    public void InvalidLicenseFailsWithItsMessages()
    {
      var context = MakeContext(MakeTarget(0));
      var license = new LicenseInfo {IsValid = false, Messages = "signature"};
      Assert.False((bool) Call("CheckLicense", context, null, license));
      Assert.Equal(new[] {"ErrorLicenseIsInvalid: signature"}, context.Logger.Messages);
    }

    [Fact]
    public void SubscriptionMustCoverTheOrmBuildDate()
    {
      var directory = Directory.CreateDirectory(Path.Combine(Work, Path.GetRandomFileName())).FullName;
      // "306" parses to today; an unparsable date falls back to 2010-01-01.
      var today = MakeContext(MakeTarget(0), directory, "build 306");
      // An expiration equal to the build date passes and one day earlier fails, so the bound is
      // inclusive.
      Assert.True((bool) Call("CheckSubscription", today, new LicenseInfo {ExpirationDate = DateTime.UtcNow.Date}));
      Assert.False((bool) Call("CheckSubscription", today, new LicenseInfo {ExpirationDate = DateTime.UtcNow.Date.AddDays(-1)}));
      Assert.Equal(new[] {"ErrorSubscriptionExpired"}, today.Logger.Messages);
      // A separate folder keeps the first ORM file intact and gives this resolver only the
      // unparsable copy.
      var unparsable = MakeContext(MakeTarget(0), Directory.CreateDirectory(Path.Combine(directory, "old")).FullName, "build 999");
      Assert.True((bool) Call("CheckSubscription", unparsable, new LicenseInfo {ExpirationDate = new DateTime(2010, 1, 1)}));
    }

    [Fact]
    public void ExpiredLicenseCapsEntitiesAtTwenty()
    {
      var context = MakeContext(MakeTarget(0));
      // One instance repeated 20 times: only the Kind of each entry counts.
      context.PersistentTypes.AddRange(Enumerable.Repeat(new TypeInfo {Kind = PersistentTypeKind.Entity}, 20));
      // Structures are not counted, so 20 entities plus one structure still pass.
      context.PersistentTypes.Add(new TypeInfo {Kind = PersistentTypeKind.Structure});
      Assert.True((bool) Call("CheckEntityLimit", context));
      context.PersistentTypes.Add(new TypeInfo {Kind = PersistentTypeKind.Entity});
      // The 21st entity fails, so 20 is the highest allowed count.
      Assert.False((bool) Call("CheckEntityLimit", context));
      Assert.Equal(new[] {"ErrorEntityLimitIsExceeded"}, context.Logger.Messages);
    }

    [Fact]
    public void LicenseMayRequireAVendorReference()
    {
      var without = MakeContext(MakeTarget(0, new AssemblyNameReference("Other", new Version(1, 0))));
      Assert.False((bool) Call("HasRequiredReference", without));
      Assert.Equal(new[] {"ErrorLicenseIsInvalid: 330"}, without.Logger.Messages);
      var with = MakeContext(MakeTarget(0, new AssemblyNameReference("Other", new Version(1, 0)) {PublicKeyToken = VendorToken}));
      Assert.True((bool) Call("HasRequiredReference", with));
    }
  }
}
