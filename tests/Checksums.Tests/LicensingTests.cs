using System;
using System.IO;
using System.Windows.Forms;
using HardwareLicensing;
using Lanlafen.Orm.Weaver;
using LicenseGate;
using LicenseModels;
using LicensingModels;
using MessageBoxDialog;
using WeaverLicensing;
using Xunit;

namespace Checksums.Tests
{
  public class LicensingTests
  {
    // The loader keeps its files in <dir>\1990\1998 when that folder exists; the names come from
    // the stand-in string table.
    private static string MakeLicenseDirectory(out LicenseLoader loader)
    {
      // Each test gets a random folder under temp, so runs never share license files.
      var root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      var directory = Directory.CreateDirectory(Path.Combine(root, "1990", "1998")).FullName;
      // The loader gets the root, not the 1990\1998 folder that holds its files.
      loader = new LicenseLoader(root);
      return directory;
    }

    [Fact]
    public void LoaderFindsTheTrialAndActsOnItsFiles()
    {
      LicenseLoader loader;
      var directory = MakeLicenseDirectory(out loader);
      Assert.Equal(HostInfo.BuildProductId(true, true, false, false), loader.ProductId);

      var license = loader.FindLicense();
      Assert.Equal(LicenseKind.Trial, license.Kind);
      Assert.Equal("1544", license.LicensedTo);
      Assert.Equal(HostInfo.GetCurrentDay(), license.TrialDays);
      Assert.Equal(HostInfo.GetCurrentYear(), license.DaysUsed);
      // The expiry is today plus the days left plus one; for example, 30 trial days with 10 used
      // give 21 days ahead.
      Assert.Equal(DateTime.UtcNow.AddDays(license.TrialDays - license.DaysUsed + 1).Date, license.ExpirationDate);
      Assert.True(license.IsValid);
      Assert.True(license.IsActivated);

      // Each save writes to a fixed file name from the string table, and reading it back checks
      // the content.
      loader.SaveLicense("company");
      Assert.Equal("company", File.ReadAllText(Path.Combine(directory, "1680")));
      loader.SaveProductLicense("hardware");
      Assert.Equal("hardware", File.ReadAllText(Path.Combine(directory, "1730")));
      // The file is made by hand so the delete has something to remove.
      File.WriteAllText(Path.Combine(directory, "1782"), "activation");
      loader.DeleteLicenseFiles();
      Assert.False(File.Exists(Path.Combine(directory, "1782")));
    }

    [Fact]
    public void StampTellsWhetherTheLicenseIsOutdated()
    {
      LicenseLoader loader;
      MakeLicenseDirectory(out loader);
      // The stamp sits directly in the shared temp folder, so it is deleted first to start from no
      // stamp.
      var stamp = Path.Combine(Path.GetTempPath(), "2018");
      File.Delete(stamp);
      Assert.True(loader.IsLicenseOutdated());
      loader.CreateLicenseFile();
      Assert.False(loader.IsLicenseOutdated());
      // A stamp older than a day counts as outdated.
      File.SetLastWriteTimeUtc(stamp, DateTime.UtcNow.AddDays(-1.5));
      Assert.True(loader.IsLicenseOutdated());
      // A stamp dated in the future counts as outdated too, not as fresh.
      File.SetLastWriteTimeUtc(stamp, DateTime.UtcNow.AddHours(1));
      Assert.True(loader.IsLicenseOutdated());
    }

    [Fact]
    public void UnverifiableLicenseTextStopsTheLoad()
    {
      LicenseLoader loader;
      var directory = MakeLicenseDirectory(out loader);
      // This text is valid Base64 but is no signed license.
      File.WriteAllText(Path.Combine(directory, "1150"), Convert.ToBase64String(new byte[64]));
      // Nothing verifies, so the license table is empty and its date falls back to the
      // placeholder "1300", which DateTime.Parse refuses.
      Assert.Throws<FormatException>(() => loader.FindLicense());
      Assert.False(HostInfo.IsSignatureValid());
      // Text that is not Base64 fails while decoding, before any other check.
      Assert.Throws<FormatException>(() => loader.LoadLicense("not base64", null));
    }

    [Fact]
    public void ClientCallsReturnTheClientsError()
    {
      // The service's address is a hidden string, so the client can't be made and says why.
      var hardware = LicenseServiceHelper.FetchHardwareLicense(new LicenseRequest("license", "id", "extra"));
      Assert.True(hardware.HasError);
      // An errored answer gives an empty key rather than null.
      Assert.Equal(string.Empty, hardware.GetKey());
      var status = LicenseServiceHelper.ValidateLicense(new LicenseRecord("license", DateTime.UtcNow, "1.0", "id"));
      // With a client error, IsValid stays null and the error text is filled in.
      Assert.Null(status.IsValid);
      Assert.False(string.IsNullOrEmpty(status.ErrorText));
    }

    [Fact]
    public void NonInteractiveStageRunSucceedsAtOnce()
    {
      // Mono's Environment.UserInteractive is always false, as on a build server: no context
      // member is touched.
      Assert.Equal(ActionResult.Success, new AssemblyValidationStage().Execute(new ProcessorContext()));
    }

    [Fact]
    public void CipherEngineTakesTheImportedKeysSize()
    {
      using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider(2048)) {
        // The engine is built empty and takes its size from the imported 2048-bit key.
        var engine = new CryptoHelper.CipherEngine();
        engine.ImportParameters(rsa.ExportParameters(true));
        Assert.True(engine.CheckKeyConsistency());
        var data = new byte[] { 1, 2, 3 };
        // Padding and then unpadding with the same flag must give back the three bytes unchanged.
        Assert.Equal(data, engine.RemoveEncryptionPadding(engine.PadForEncryption(data, false), false));
      }
    }

    [Fact]
    public void StreamEncryptionGivesAReadableStreamThatDecrypts()
    {
      var helper = new CryptoHelper();
      // The key and IV are private fields, set through reflection to 16 ASCII characters.
      foreach (var field in new[] { "primaryKey", "primaryIv" })
        typeof(CryptoHelper).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(helper, "0123456789abcdef");
      var plain = new byte[] { 1, 2, 3 };
      // The ciphertext is read once from position 0, so the returned stream must start there.
      var encrypted = helper.EncryptToStream(new MemoryStream(plain), false);
      var cipher = new byte[encrypted.Length];
      encrypted.Read(cipher, 0, cipher.Length);
      Assert.Equal(plain, helper.CipherStreamToBytes(new MemoryStream(cipher), false));
    }

    [Fact]
    public void QuotedValueKeepsItsCommentMarker()
    {
      // A semicolon inside quotes belongs to the value; the one after the quotes starts the
      // comment.
      using (var reader = new CryptoHelper.ChunkReader(new StringReader("key = \"a;b\" ; note"))) {
        Assert.True(reader.ReadEntry());
        Assert.Equal("key", reader.Name);
        Assert.Equal("a;b", reader.Value);
        Assert.Equal("note", reader.Comment);
      }
    }

    [Fact]
    public void ProgressWindowOpens()
    {
      using (var form = new ProgressForm()) {
        form.Show();
        // Pending messages are handled so that Visible and the bar reflect the Show call.
        Application.DoEvents();
        Assert.True(form.Visible);
        Assert.Equal(65, form.progressBar1.Value);
        Assert.Equal("39906", form.Text);
      }
    }
  }
}
