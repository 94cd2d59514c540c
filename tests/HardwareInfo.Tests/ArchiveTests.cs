using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Xunit;

namespace HardwareInfo.Tests
{
  public class ArchiveTests
  {
    [Fact]
    public void CustomRsaTakesTheImportedKeysSize()
    {
      using (var rsa = new RSACryptoServiceProvider(2048)) {
        // The object is built empty; the imported 2048-bit key sets its size.
        var engine = new Archive.CustomRsa();
        engine.ImportParameters(rsa.ExportParameters(true));
        var data = new byte[] { 1, 2, 3 };
        Assert.Equal(data, engine.UnpadEncryptionBlock(engine.PadEncryptionBlock(data, false), false));
      }
    }

    [Fact]
    public void SectionsRefuseASecondRecordOfTheSameName()
    {
      var sections = new Archive.ChannelHost();
      sections.Add(new Archive.LicenseRecord("BIOS"));
      // The second Add throws with the table's text for that id and leaves a single record.
      Assert.Equal("14002", Assert.Throws<ArgumentException>(() => sections.Add(new Archive.LicenseRecord("BIOS"))).Message);
      Assert.Equal(1, sections.Count);
    }

    [Fact]
    public void DecryptToStreamGivesAReadableStream()
    {
      var archive = new Archive();
      // These private fields are set through reflection, and the same 16 characters are passed as
      // the key to EncryptBytes.
      foreach (var field in new[] { "primaryKey", "initVector" })
        typeof(Archive).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(archive, "0123456789abcdef");
      var plain = new byte[] { 1, 2, 3 };
      var decrypted = archive.DecryptToStream(new MemoryStream(archive.EncryptBytes(plain, System.Text.Encoding.ASCII.GetBytes("0123456789abcdef"))), false);
      var read = new byte[decrypted.Length];
      decrypted.Read(read, 0, read.Length);
      Assert.Equal(plain, read);
    }
  }
}
