using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace HardwareInfo.Tests
{
  // HardwareInfo.exe runs under mono with switches; the test is its caller, the pipe server that
  // reads the answer. Keys are the stand-in string table's: "534" HasError, "554" Error.
  // The child gets its own HOME, so its evaluation state is the test's. Its license directory
  // falls back to the common application data folder (the configured one is looked up under the
  // exe's file path), where nothing here installs a license.
  public class CommandLineTests : IDisposable
  {
    /// <summary>
    /// The pipe name is read from the built assembly, so the test and the child agree on it.
    /// </summary>
    static readonly string PipeName = (string) typeof(Forms.LicenseForm).Assembly.GetType("LicenseConfiguration.LicenseConstants+PipeConfiguration").GetField("PipeName").GetValue(null);

    /// <summary>
    /// Each test gets a fresh HOME, which Dispose deletes with its contents.
    /// </summary>
    readonly string home = Path.Combine(Path.GetTempPath(), "hwinfo-" + Guid.NewGuid().ToString("N"));

    public CommandLineTests()
    {
      Directory.CreateDirectory(home);
    }

    public void Dispose()
    {
      Directory.Delete(home, true);
    }

    Dictionary<string, object> Run(params string[] args)
    {
      var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HardwareInfo.exe");
      // The server exists before the child starts, so the child's connect finds it; only one
      // instance is allowed.
      using (var server = new NamedPipeServerStream(PipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous)) {
        // Every argument is quoted so that paths with spaces stay one argument.
        var info = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\""))) { UseShellExecute = false };
        info.EnvironmentVariables["HOME"] = home;
        // Without XDG_DATA_HOME, the child's data folder falls back to .local/share under the new
        // HOME.
        info.EnvironmentVariables.Remove("XDG_DATA_HOME");
        using (var child = Process.Start(info)) {
          try {
            // The child writes one object and closes the pipe.
            var buffer = new MemoryStream();
            var timeout = TimeSpan.FromSeconds(10);
            // Each wait is capped at ten seconds, so a silent child fails the test instead of
            // blocking it.
            Assert.True(server.WaitForConnectionAsync().Wait(timeout) && server.CopyToAsync(buffer).Wait(timeout), "no answer on the pipe");
            buffer.Position = 0;
            var answer = (Dictionary<string, object>) new BinaryFormatter().Deserialize(buffer);
            // Errors come back in the answer; the process is still expected to exit with 0.
            Assert.True(child.WaitForExit(10000), "the child did not exit");
            Assert.Equal(0, child.ExitCode);
            return answer;
          } finally {
            // This kills a child that is still running after a failed assertion.
            if (!child.HasExited)
              child.Kill();
          }
        }
      }
    }

    void AssertError(string expectedStart, string[] args)
    {
      var answer = Run(args);
      // A missing key throws here, and a value that is not a boxed true fails the check.
      Assert.Equal(true, answer["534"]);
      Assert.StartsWith(expectedStart, (string) answer["554"]);
    }

    [Fact]
    public void ActivationRequestAnswersHardwareIdAndTrialLicense()
    {
      // An evaluation started 10 days ago: the trial expires 30 - 10 + 1 days from today.
      var folder = Directory.CreateDirectory(Path.Combine(home, ".local", "share", "HardwareInfo")).FullName;
      var now = DateTime.UtcNow;
      // The first line is the start, ten days back; the second is now, both in round-trip format.
      File.WriteAllLines(Path.Combine(folder, "evaluation"), new[] { now.AddDays(-10).ToString("o", CultureInfo.InvariantCulture), now.ToString("o", CultureInfo.InvariantCulture) });

      var answer = Run("/command:activationRequest");

      Assert.Equal(false, answer["534"]);
      Assert.False(string.IsNullOrEmpty((string) answer["568"]));
      Assert.Equal("6330", answer["592"]);
      Assert.Equal("Trial", answer["612"]);
      Assert.Equal(0, answer["638"]);
      // 30 - 10 + 1 = 21 days after today's UTC date.
      Assert.Equal(now.Date.AddDays(21), answer["672"]);
      // No hardware key is installed: not bound, so not unexpired and not valid; a trial needs one.
      Assert.Equal(new object[] { false, false, false, true }, new[] { "692", "732", "772", "804" }.Select(k => answer[k]));
    }

    [Theory]
    [InlineData("Looks like this is not a company license.", "/command:activate", "/path:{home}/1999")]
    // A long file goes on to be parsed: the expiry falls back to the stand-in text "6086", which is
    // no date, so the handler answers the exception before any signature outcome.
    [InlineData("System.FormatException: String was not recognized as a valid DateTime.", "/command:activate", "/path:{home}/2000")]
    [InlineData("Unable to find the file {home}/missing.", "/command:activate", "/path:{home}/missing")]
    [InlineData("Path to the file with the license key is not defined.", "/command:activate")]
    public void ActivateCompanyLicense(string expectedStart, params string[] args)
    {
      // The files hold 1999 and 2000 'A's and are named by their length; only the longer one gets
      // past the length check.
      foreach (var length in new[] { 1999, 2000 })
        File.WriteAllText(Path.Combine(home, length.ToString()), new string('A', length));
      // {home} is replaced in both the expectation and the arguments, since messages quote the
      // path.
      AssertError(expectedStart.Replace("{home}", home), args.Select(a => a.Replace("{home}", home)).ToArray());
    }

    [Theory]
    // No license file installed: the hardware lock can't be activated.
    [InlineData("License file is not found. Install the license before hardware lock activation.", "/command:activateTrial")]
    // With a company id the licensing service is asked; its address is hidden, so the client
    // answers its own error.
    [InlineData("Invalid URI: The format of the URI could not be determined.", "/command:activateTrial", "/companyId:acme")]
    public void ActivateTrial(string expectedStart, params string[] args)
    {
      AssertError(expectedStart, args);
    }

    [Theory]
    [InlineData("Partner identifier is not defined.", "/command:resetLicense")]
    [InlineData("Partner identifier has incorrect format.", "/command:resetLicense", "/partnerId:not-a-guid")]
    // A good id reaches the partner-license request, whose hidden address fails to parse.
    [InlineData("System.UriFormatException: Invalid URI", "/command:resetLicense", "/partnerId:3f2504e0-4f89-11d3-9a0c-0305e82c3301")]
    public void ResetLicense(string expectedStart, params string[] args)
    {
      AssertError(expectedStart, args);
    }

    [Theory]
    [InlineData("Unexpected argument bogus.", "/command:activationRequest", "/bogus:1")]
    [InlineData("Command name is not defined.", "/path:x", "command:activationRequest")]
    [InlineData("Command nope is not supported.", "/command:nope")]
    public void WrongArguments(string expectedStart, params string[] args)
    {
      AssertError(expectedStart, args);
    }
  }
}
