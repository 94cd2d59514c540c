using System;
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
        var engine = new Archive.CustomRsa();
        engine.ImportParameters(rsa.ExportParameters(true));
        var data = new byte[] { 1, 2, 3 };
        Assert.Equal(data, engine.UnpadEncryptionBlock(engine.PadEncryptionBlock(data, false), false));
      }
    }
  }
}
